/*
 * Reads Microsoft Project schedules through Project's COM automation. Each public operation gets
 * the application from PCUtil().LaunchProject(). Where an operation needs a schedule, it calls
 * Open, which sets HadError and LastError and returns the now active project or null. ConvertTasks
 * fills the caller's two dictionaries with MSProjectTask snapshots and project-level values, both
 * keyed by file name. PerformFilterOnTasks and GetSelectedTask work on whichever schedule is
 * active, so a call such as SetActiveProject comes first; RunFilter opens its own schedule and
 * shows all tasks again afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.MSProject;
using pculib;
using SAL;
using SPACommon;
using SPACommon.Objects;
using SPAInternal;

namespace MSProjectProvider
{
    /// <summary>
    /// The task provider that reads schedules through Microsoft Project
    /// </summary>
    public class MSProjectTaskProvider : ITaskProvider
    {
        /// <summary>
        /// Name of the filter that shows the tasks PerformFilterOnTasks marks
        /// </summary>
        private const string MarkedTasksFilter = "Belrovel Marked Tasks";

        /// <summary>
        /// Initializes a new instance of the MSProjectTaskProvider class.
        /// </summary>
        public MSProjectTaskProvider()
        {
            // LastError starts empty and HadError starts false, so both read as no error before
            // the first Open.
            LastError = string.Empty;
            ErrorTasks = new List<ErrorTask>();
        }

        public string Id
        {
            // ProjectHistory stores this value as the TaskProviderId of each history item it adds.
            get { return "{0C55248B-1F8C-4422-8E7B-9D6D56BEEE7B}"; }
        }

        public string ProviderName
        {
            get { return "Microsoft Project"; }
        }

        public string LastError { get; private set; }

        public bool HadError { get; private set; }

        /// <summary>
        /// Called once for every task read in ConvertTasks, and may be left null.
        /// </summary>
        public EventHandler<TaskExtractionArgs> ExtractionUpdate { get; set; }

        public List<ErrorTask> ErrorTasks { get; private set; }

        public bool HasCustomSettings
        {
            get { return false; }
        }

        public bool HasDefaultSettings
        {
            get { return false; }
        }

        public string ImageFilename
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Reads every task of each schedule of the package, under one key per schedule, with its project information.
        /// </summary>
        public bool ConvertTasks(Dictionary<ExtractedTaskInformation, List<IBelrovelTask>> tasksByProject, Dictionary<string, ProjectInformation> projectInfo, ProjectSetPackage projectSet)
        {
            // One application serves every schedule; each Open makes its schedule the active
            // project, which the loop then reads.
            Application app = new PCUtil().LaunchProject();
            foreach (ProjectItemData projectItem in projectSet.Projects)
            {
                Project project = Open(app, projectItem);
                // Stops at the first schedule Project cannot open: LastError names that file, and
                // entries already added for earlier schedules stay in both dictionaries.
                if (project == null)
                {
                    return false;
                }

                // Keyed by file name, so a file listed twice overwrites its first entry.
                projectInfo[projectItem.FileName] = GetProjectInformation(project);
                var tasks = new List<IBelrovelTask>();
                foreach (Task task in project.Tasks)
                {
                    // Project's Tasks collection has null entries for blank rows; these are
                    // skipped and not counted.
                    if (task != null)
                    {
                        tasks.Add(new MSProjectTask(task, app));
                        // The count restarts for each schedule because tasks is a new list per
                        // schedule; after the third task the text reads "Reading tasks: 3 tasks
                        // read so far."
                        ExtractionUpdate?.Invoke(this, new TaskExtractionArgs { TaskExtracted = true, StatusText = "Reading tasks: " + tasks.Count + " tasks read so far." });
                    }
                }

                // The key carries the same file name as the projectInfo entry above, which ties a
                // task list to its project values.
                tasksByProject[new ExtractedTaskInformation { FileName = projectItem.FileName }] = tasks;
            }

            return true;
        }

        public ProjectInformation GetProjectInformation(ProjectItemData projectItem)
        {
            Project project = Open(new PCUtil().LaunchProject(), projectItem);
            // Returns null when the schedule cannot be opened, with LastError set by Open.
            return project == null ? null : GetProjectInformation(project);
        }

        /// <summary>
        /// Asks for Microsoft Project schedules with an open-file dialog.
        /// </summary>
        public bool SelectProjects(ref List<ProjectItemData> projects)
        {
            var dialog = new Microsoft.Win32.OpenFileDialog { Filter = "Microsoft Project schedules (*.mpp;*.xml)|*.mpp;*.xml", Multiselect = true };
            // ShowDialog returns a nullable bool, so both false and null return false and leave
            // projects as it was passed in.
            if (dialog.ShowDialog() != true)
            {
                return false;
            }

            // projects is replaced by one item per chosen file; ProjectHistory inserts them at the
            // top of its list in this order.
            projects = dialog.FileNames.Select(f => new ProjectItemData { FileName = f }).ToList();
            return true;
        }

        /// <summary>
        /// Shows only the given tasks in Project: marks them and applies a filter on the mark.
        /// </summary>
        public bool PerformFilterOnTasks(List<string> tasks)
        {
            Application app = new PCUtil().LaunchProject();
            foreach (Task task in app.ActiveProject.Tasks)
            {
                if (task != null)
                {
                    // Every task is set, not only the given ones, so marks from an earlier call
                    // are cleared; with an empty list no task is marked and the filter shows
                    // nothing.
                    task.Marked = tasks.Contains(task.UniqueID.ToString());
                }
            }

            // The marks must be set before the filter is applied; the filter is created or
            // overwritten on each call, so its test is always Marked equals Yes.
            app.FilterEdit(Name: MarkedTasksFilter, TaskFilter: true, Create: true, OverwriteExisting: true, FieldName: "Marked", Test: "equals", Value: "Yes");
            app.FilterApply(Name: MarkedTasksFilter);
            return true;
        }

        public bool SetActiveProject(ProjectItemData projectItem)
        {
            return Open(new PCUtil().LaunchProject(), projectItem) != null;
        }

        /// <summary>
        /// Gets the tasks a filter of the project shows; all tasks are shown again afterwards. Throws, with the error, when Project cannot open the schedule.
        /// </summary>
        public List<IBelrovelTask> RunFilter(ProjectItemData projectItem, string filterName)
        {
            Application app = new PCUtil().LaunchProject();
            if (Open(app, projectItem) == null)
            {
                // The exception carries Open's message, such as "Microsoft Project could not open
                // plan.mpp."
                throw new InvalidOperationException(LastError);
            }

            app.FilterApply(Name: filterName);
            // After the filter is applied, selecting all rows leaves only the tasks the filter
            // shows in ActiveSelection, and these are then read as snapshots.
            app.SelectAll();
            List<IBelrovelTask> tasks = app.ActiveSelection.Tasks.Cast<Task>().Select(t => (IBelrovelTask)new MSProjectTask(t, app)).ToList();
            // Shows every task again, so the filter does not stay on in Project.
            app.FilterApply(Name: "All Tasks");
            return tasks;
        }

        public List<string> GetFilterList(ProjectItemData projectItem)
        {
            // A schedule that cannot be opened gives an empty list rather than null, and LastError
            // says why.
            return Open(new PCUtil().LaunchProject(), projectItem)?.TaskFilterList.Cast<string>().ToList() ?? new List<string>();
        }

        public int CountByFilter(string filterName, List<string> filteredIds)
        {
            // The result is the number of ids passed in.
            return filteredIds.Count;
        }

        public bool IsConfigured(Dictionary<string, string> settings)
        {
            return true;
        }

        /// <summary>
        /// Gets the task selected in Project, or null.
        /// </summary>
        public IBelrovelTask GetSelectedTask()
        {
            Application app = new PCUtil().LaunchProject();
            Tasks selected = app.ActiveSelection.Tasks;
            // Project's collections start at 1, so selected[1] is the first selected task; when
            // several are selected, only that one is returned.
            return selected.Count > 0 ? new MSProjectTask(selected[1], app) : null;
        }

        public bool ShowCustomSettingsForm(ref Dictionary<string, string> settings)
        {
            return false;
        }

        public string RenderItemName(ProjectItemData projectItemData)
        {
            return projectItemData.FileName;
        }

        public string RenderItemShortName(ProjectItemData projectItemData)
        {
            return Path.GetFileName(projectItemData.FileName);
        }

        public Dictionary<string, string> GetDefaultSettings()
        {
            return new Dictionary<string, string>();
        }

        /// <summary>
        /// The custom fields of Project tasks: Flag1-Flag20 and Text1-Text30.
        /// </summary>
        public List<CriteriaFieldDefinition> GetCustomFields()
        {
            // Names starting with "Flag" become Boolean fields and the rest become String fields,
            // which gives 20 Boolean and 30 String definitions.
            return Enum.GetNames(typeof(CriteriaFieldType))
                .Select(n => new CriteriaFieldDefinition { Name = n, InputType = n.StartsWith("Flag") ? CriteriaInputType.Boolean : CriteriaInputType.String })
                .ToList();
        }

        public object GetFieldValue(CriteriaFieldDefinition fieldDefinition, IBelrovelTask task)
        {
            double numericValue;
            string stringValue;
            bool booleanValue;
            int intValue;
            DateTime dateValue;
            // The definition's name must be a CriteriaFieldType name, such as "Flag2"; any other
            // name makes Enum.Parse throw ArgumentException.
            var field = (CriteriaFieldType)Enum.Parse(typeof(CriteriaFieldType), fieldDefinition.Name);
            new CriteriaUtils().GetFieldValue(field, task, out numericValue, out stringValue, out booleanValue, out intValue, out dateValue);
            // A flag field gives true only when the task stored "Yes"; a text field gives the
            // stored text, or an empty string when the task had no value.
            return fieldDefinition.InputType == CriteriaInputType.Boolean ? (object)booleanValue : stringValue;
        }

        public bool Initialize(Dictionary<string, string> settings)
        {
            return true;
        }

        /// <summary>
        /// Opens the schedule in Project, not read-only so that tools may add tasks; sets the error when it cannot.
        /// </summary>
        private Project Open(Application app, ProjectItemData projectItem)
        {
            // HadError and LastError are reset on every call, so they describe only the latest
            // schedule opened.
            HadError = !ProjectUtils.TryOpenFile(app, projectItem.FileName, false);
            LastError = HadError ? "Microsoft Project could not open " + projectItem.FileName + "." : string.Empty;
            // The schedule just opened is Project's active project, and that is what is returned.
            return HadError ? null : app.ActiveProject;
        }

        private ProjectInformation GetProjectInformation(Project project)
        {
            // Baseline dates and durations come from the project summary task, while the start,
            // finish and status dates come from the project itself.
            Task summary = project.ProjectSummaryTask;
            return new ProjectInformation
            {
                ProjectName = project.Name,
                StartDate = ProjectUtils.ParseProjectDate(project.ProjectStart),
                FinishDate = ProjectUtils.ParseProjectDate(project.ProjectFinish),
                StatusDate = ProjectUtils.ParseProjectDate(project.StatusDate),
                BaselineStartDate = ProjectUtils.ParseProjectDate(summary.BaselineStart),
                BaselineFinishDate = ProjectUtils.ParseProjectDate(summary.BaselineFinish),
                Duration = ProjectUtils.ParseProjectDouble(summary.Duration),
                BaselineDuration = ProjectUtils.ParseProjectDouble(summary.BaselineDuration),
                DayDuration = ProjectUtils.ParseProjectDouble(project.HoursPerDay),
                TaskProvider = this
            };
        }
    }
}
