using System;
using System.Collections.Generic;
using System.Linq;
using SAL;
using SPACommon;
using SPACommon.Objects;
using SPAInternal.Objects;

namespace SPAInternal
{
    /// <summary>
    /// Reads schedules through their task providers.
    /// </summary>
    public class TaskAbstracter
    {
        /// <summary>
        /// Initializes a new instance of the TaskAbstracter class.
        /// </summary>
        public TaskAbstracter()
        {
            ErrorList = new List<string>();
        }

        /// <summary>
        /// Raised as the providers extract tasks
        /// </summary>
        public event EventHandler<TaskExtractionArgs> TaskExtractionEvent;

        /// <summary>
        /// The errors the providers reported
        /// </summary>
        public List<string> ErrorList { get; private set; }

        /// <summary>
        /// Gets the project information of each schedule of the item, by file name.
        /// </summary>
        public Dictionary<string, ProjectInformation> GetProjectInformation(ProjectSetItem projectItem)
        {
            // TaskProviderId must name a loaded provider. An unknown id gives null, and the first
            // file then throws. Two files with the same name make ToDictionary throw.
            ITaskProvider provider = TaskProviderPluginManager.Instance.GetTaskProviderById(projectItem.TaskProviderId);
            return projectItem.ProjectFiles.ToDictionary(p => p.FileName, p => provider.GetProjectInformation(p.CreateProjectItemData()));
        }

        /// <summary>
        /// Extracts the tasks of the items' schedules through each item's provider.
        /// </summary>
        /// <returns>False when a provider failed; its error is in ErrorList</returns>
        public bool ExtractTasks(Dictionary<ExtractedTaskInformation, List<IBelrovelTask>> tasks, Dictionary<string, ProjectInformation> projectInfo, List<ProjectSetItem> projectItems)
        {
            foreach (ProjectSetItem projectItem in projectItems)
            {
                ITaskProvider provider = TaskProviderPluginManager.Instance.GetTaskProviderById(projectItem.TaskProviderId);
                // Assigning replaces any earlier handler on the shared provider, so only the
                // latest caller gets its updates, raised again with this as sender.
                provider.ExtractionUpdate = (sender, e) => TaskExtractionEvent?.Invoke(this, e);

                var package = new ProjectSetPackage { Projects = projectItem.ProjectFiles.Select(p => p.CreateProjectItemData()).ToList() };
                // Every item's provider is given the same tasks and projectInfo dictionaries.
                if (!provider.ConvertTasks(tasks, projectInfo, package))
                {
                    ErrorList.Add(provider.LastError);
                    // Stops at the first failure. Later items are skipped, and tasks may keep what
                    // earlier items added.
                    return false;
                }
            }

            // An empty item list gives true.
            return true;
        }
    }
}
