using System;
using System.Collections.Generic;
using SAL;
using SPACommon.Objects;

namespace SPACommon
{
    /// <summary>
    ///     Interface for a task provider
    /// </summary>
    public interface ITaskProvider
    {
        /// <summary>
        ///     ID of the provider
        /// </summary>
        string Id { get; }
        /// <summary>
        ///     Short name of the provider
        /// </summary>
        string ProviderName { get; }
        /// <summary>
        ///     Last error reported
        /// </summary>
        string LastError { get; }
        /// <summary>
        ///     Boolean value indicating if an error has been reported
        /// </summary>
        bool HadError { get; }
        /// <summary>
        ///     Event handler used to provide extraction updates
        /// </summary>
        EventHandler<TaskExtractionArgs> ExtractionUpdate { get; set; }
        /// <summary>
        ///     List of ErrorTask objects used to report errors
        /// </summary>
        List<ErrorTask> ErrorTasks { get; }
        /// <summary>
        ///     Converts the project set into the tasks needed to evaluate the projects
        /// </summary>
        /// <returns>Boolean value indicating if the conversation was successful</returns>
        bool ConvertTasks(Dictionary<ExtractedTaskInformation, List<IBelrovelTask>> tasksByProject, Dictionary<string, ProjectInformation> projectInfo, ProjectSetPackage projectSet);
        /// <summary>
        ///     Returns the ProjectInformation object for the given project item
        /// </summary>
        ProjectInformation GetProjectInformation(ProjectItemData projectItem);
        /// <summary>
        ///     Selects the projects from a project set
        /// </summary>
        /// <param name="projects">List of projects that were selected</param>
        /// <returns>Boolean value indicating if the selection was successful</returns>
        bool SelectProjects(ref List<ProjectItemData> projects);
        /// <summary>
        ///     Performs any filtering on tasks needed
        /// </summary>
        /// <param name="tasks">List of tasks to filter</param>
        /// <returns>Boolean value indicating if the filtering was successful</returns>
        bool PerformFilterOnTasks(List<string> tasks);
        /// <summary>
        ///     Sets the active project from the project set
        /// </summary>
        /// <param name="projectItem">Data for the project that should be set active</param>
        /// <returns>Boolean value indicating if the active project was set successfully</returns>
        bool SetActiveProject(ProjectItemData projectItem);
        /// <summary>
        ///     Runs the filter requested
        /// </summary>
        /// <param name="projectItem">Data for the project that the filter should be run against</param>
        /// <param name="filterName">Name of the filter to run</param>
        /// <returns>List of tasks found by filter</returns>
        List<IBelrovelTask> RunFilter(ProjectItemData projectItem, string filterName);
        /// <summary>
        ///     Returns a list of IDs for tasks that were found
        /// </summary>
        /// <param name="projectItem">Data for the project to get the list of tasks from</param>
        /// <returns>List of IDs for tasks found that were evalauted</returns>
        List<string> GetFilterList(ProjectItemData projectItem);
        /// <summary>
        ///     Gets the count of tasks found
        /// </summary>
        /// <param name="filterName">Name of the filter to get the count for</param>
        /// <param name="filteredIds">List of IDs to count</param>
        /// <returns>Count of the tasks</returns>
        int CountByFilter(string filterName, List<string> filteredIds);
        /// <summary>
        ///     Returns a boolean value indicating if the provider is considered configured
        /// </summary>
        /// <param name="settings">Settings to check to see if the provider is considered configured</param>
        bool IsConfigured(Dictionary<string, string> settings);
        /// <summary>
        ///     Gets the task that was selected (when the provider gets the task from Evo or
        ///     if we are using the TaskPicker form)
        /// </summary>
        /// <returns>Selected task</returns>
        IBelrovelTask GetSelectedTask();
        /// <summary>
        ///     Flag indicating if the provider has its own settings form to edit
        /// </summary>
        bool HasCustomSettings { get; }
        /// <summary>
        ///     Allows the provider to use its own form to edit settings
        /// </summary>
        /// <param name="settings">Settings to be edited</param>
        /// <returns>Boolean value indicating if the settings were modified</returns>
        bool ShowCustomSettingsForm(ref Dictionary<string, string> settings);
        /// <summary>
        ///     Gets the full name for the project item
        /// </summary>
        /// <param name="projectItemData">Project item to get full name for</param>
        /// <returns>Full name of the project item</returns>
        string RenderItemName(ProjectItemData projectItemData);
        /// <summary>
        ///     Gets the short name for the project item
        /// </summary>
        /// <param name="projectItemData">Project item to get the short name for</param>
        /// <returns>Short name for the project item</returns>
        string RenderItemShortName(ProjectItemData projectItemData);
        /// <summary>
        ///     Flag indicating if the provider has default settings
        /// </summary>
        bool HasDefaultSettings { get; }
        /// <summary>
        ///     Gets the default settings for the provider
        /// </summary>
        /// <returns>Dictionary with the default settings</returns>
        Dictionary<string, string> GetDefaultSettings();
        /// <summary>
        ///     Gets a list of the custom fields the provider has.  These fields are NOT managed
        ///     by BelroVel like the criteria does.  The custom field definition includes a callback
        ///     so that the provider can fetch the value for the field at the time the criteria
        ///     should be evaluated.
        /// </summary>
        /// <returns>List of field definitions for any custom fields to be used</returns>
        List<CriteriaFieldDefinition> GetCustomFields();
        /// <summary>
        ///     Gets the value for the field when the value is needed while evaluating a criteria
        ///     set.
        /// </summary>
        /// <param name="fieldDefinition">Oiginal field definition given</param>
        /// <param name="task">Task to fetch the value for</param>
        /// <returns>Value for the field for the given task</returns>
        object GetFieldValue(CriteriaFieldDefinition fieldDefinition, IBelrovelTask task);
        /// <summary>
        ///     Initializes the provider and any required settings
        /// </summary>
        bool Initialize(Dictionary<string, string> settings);
        /// <summary>
        ///     Provider image file name
        /// </summary>
        string ImageFilename { get; }
    }
}
