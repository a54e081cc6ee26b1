// Stand-in for Microsoft Project, which these machines lack: a plain replacement of the running Project and the
// part of its object model (Microsoft.Office.Interop.MSProject) that the tools and the task provider call.
// It opens schedules saved as Microsoft Project XML (MSPDI) and serves the values Project stored there.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.MSProject
{
    /// <summary>
    /// The running Microsoft Project: every instance reaches the same open projects.
    /// </summary>
    public class Application
    {
        private static readonly List<Project> openProjects = new List<Project>();
        private static readonly List<string> fieldNames = new List<string>();
        private static Project activeProject;

        /// <summary>
        /// The project shown in Project's window
        /// </summary>
        public Project ActiveProject
        {
            get { return activeProject; }
        }

        /// <summary>
        /// The task rows selected in the active project (none while no project is open)
        /// </summary>
        public Selection ActiveSelection
        {
            get { return new Selection(activeProject == null ? new List<Task>() : activeProject.selectedTasks); }
        }

        /// <summary>
        /// Opens a schedule saved as Microsoft Project XML and makes it active; a schedule that is open becomes active again.
        /// </summary>
        public bool FileOpenEx(string Name, bool ReadOnly = false)
        {
            activeProject = openProjects.FirstOrDefault(p => p.FullName == Name);
            if (activeProject == null)
            {
                activeProject = new Project(Name, ReadOnly);
                openProjects.Add(activeProject);
            }

            return true;
        }

        /// <summary>
        /// Shows the active project's tasks through a filter, and clears the selection. Built-in filters: All Tasks,
        /// Completed Tasks, Incomplete Tasks, Critical, Milestones, Summary Tasks; others come from FilterEdit.
        /// </summary>
        public void FilterApply(string Name)
        {
            activeProject.appliedFilter = activeProject.filters[Name];
            activeProject.selectedTasks.Clear();
        }

        /// <summary>
        /// Creates or replaces a task filter of the active project. The stand-in knows filters on the Marked field
        /// whose test is "equals".
        /// </summary>
        public void FilterEdit(string Name, bool TaskFilter, bool Create, bool OverwriteExisting, string FieldName, string Test, string Value)
        {
            if (FieldName != "Marked" || Test != "equals")
            {
                throw new NotSupportedException("The Microsoft Project stand-in filters on the Marked field only.");
            }

            activeProject.filters[Name] = task => (task.Marked ? "Yes" : "No") == Value;
        }

        /// <summary>
        /// Selects every task row the applied filter shows.
        /// </summary>
        public void SelectAll()
        {
            activeProject.selectedTasks = activeProject.VisibleTasks().ToList();
        }

        /// <summary>
        /// Selects one task row: Row counts the rows the applied filter shows, from 1, or from the selected row when RowRelative.
        /// </summary>
        public void SelectRow(int Row, bool RowRelative)
        {
            List<Task> rows = activeProject.VisibleTasks().ToList();
            int first = RowRelative && activeProject.selectedTasks.Count > 0 ? rows.IndexOf(activeProject.selectedTasks[0]) + 1 : 0;
            activeProject.selectedTasks = new List<Task> { rows[first + Row - 1] };
        }

        /// <summary>
        /// Gets the constant Task.GetField takes for a field name.
        /// </summary>
        public int FieldNameToFieldConstant(string FieldName)
        {
            if (!fieldNames.Contains(FieldName))
            {
                fieldNames.Add(FieldName);
            }

            return fieldNames.IndexOf(FieldName);
        }

        internal static string FieldName(PjField field)
        {
            return fieldNames[(int)field];
        }
    }
}
