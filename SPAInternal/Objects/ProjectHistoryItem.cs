using System.Collections.Generic;

namespace SPAInternal.Objects
{
    /// <summary>
    /// A schedule in a tool's history list, saved in the tool's settings
    /// </summary>
    public class ProjectHistoryItem
    {
        /// <summary>
        /// The name the list shows
        /// </summary>
        public string FriendlyName { get; set; }

        /// <summary>
        /// Id of the task provider that reads the schedule
        /// </summary>
        public string TaskProviderId { get; set; }

        /// <summary>
        /// The schedule's file name
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Creates the set of schedules the tools read: this schedule alone.
        /// </summary>
        public ProjectSetItem ToProjectSetItem()
        {
            // The set always holds exactly one file under this item's provider id. FileName and
            // TaskProviderId are passed through as they are, null included.
            return new ProjectSetItem
            {
                TaskProviderId = TaskProviderId,
                ProjectFiles = new List<ProjectFileItem> { new ProjectFileItem { FileName = FileName } }
            };
        }
    }
}
