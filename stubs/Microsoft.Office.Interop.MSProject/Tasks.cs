// Stand-in for Microsoft Project's Tasks collection (see Application.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Microsoft.Office.Interop.MSProject
{
    /// <summary>
    /// A collection of tasks, counted from 1 as in Project
    /// </summary>
    public class Tasks : IEnumerable
    {
        private readonly Project project;
        private readonly List<Task> tasks;

        internal Tasks(Project project, List<Task> tasks)
        {
            this.project = project;
            this.tasks = tasks;
        }

        public int Count
        {
            get { return tasks.Count; }
        }

        public Task this[object Index]
        {
            get { return tasks[Convert.ToInt32(Index, CultureInfo.InvariantCulture) - 1]; }
        }

        /// <summary>
        /// Adds a task at the end of the project.
        /// </summary>
        public Task Add(object Name, object Before)
        {
            var task = new Task(project, (string)Name, project.tasks.Where(t => t != null).Max(t => t.UniqueID) + 1, project.tasks.Count + 1);
            project.tasks.Add(task);
            return task;
        }

        public IEnumerator GetEnumerator()
        {
            return tasks.GetEnumerator();
        }
    }
}
