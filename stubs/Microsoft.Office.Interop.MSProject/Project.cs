// Stand-in for Microsoft Project's Project object (see Application.cs): a schedule read from Microsoft Project XML.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.MSProject
{
    /// <summary>
    /// An open schedule
    /// </summary>
    public class Project
    {
        internal readonly List<Task> tasks = new List<Task>();
        internal readonly Dictionary<string, Func<Task, bool>> filters;
        internal Func<Task, bool> appliedFilter;
        internal List<Task> selectedTasks = new List<Task>();
        internal readonly double minutesPerDay;
        internal readonly double minutesPerWeek;
        private readonly DateTime? start;
        private readonly DateTime? finish;
        private readonly DateTime? statusDate;

        internal Project(string fileName, bool readOnly)
        {
            FullName = fileName;
            ReadOnly = readOnly;
            XElement root = XDocument.Load(fileName).Root;
            start = Mspdi.Date(root, "StartDate");
            finish = Mspdi.Date(root, "FinishDate");
            statusDate = Mspdi.Date(root, "StatusDate");
            minutesPerDay = Mspdi.Number(root, "MinutesPerDay", 480);
            minutesPerWeek = Mspdi.Number(root, "MinutesPerWeek", 2400);
            Dictionary<string, string> fieldNames = root.Elements(Mspdi.Ns + "ExtendedAttributes").Elements(Mspdi.Ns + "ExtendedAttribute")
                .ToDictionary(a => (string)a.Element(Mspdi.Ns + "FieldID"), a => (string)a.Element(Mspdi.Ns + "FieldName"));
            foreach (XElement task in root.Elements(Mspdi.Ns + "Tasks").Elements(Mspdi.Ns + "Task"))
            {
                if (Mspdi.Number(task, "UID", 0) == 0)
                {
                    ProjectSummaryTask = new Task(this, task, fieldNames);
                }
                else
                {
                    tasks.Add(Mspdi.Number(task, "IsNull", 0) == 1 ? null : new Task(this, task, fieldNames));
                }
            }

            filters = new Dictionary<string, Func<Task, bool>>
            {
                { "All Tasks", task => true },
                { "Completed Tasks", task => task.actualFinish.HasValue },
                { "Incomplete Tasks", task => !task.actualFinish.HasValue },
                { "Critical", task => task.totalSlack <= 0 },
                { "Milestones", task => task.milestone },
                { "Summary Tasks", task => task.summary }
            };
            appliedFilter = filters["All Tasks"];
        }

        /// <summary>
        /// The file name of the schedule
        /// </summary>
        public string Name
        {
            get { return Path.GetFileName(FullName); }
        }

        /// <summary>
        /// The path of the schedule
        /// </summary>
        public string FullName { get; private set; }

        /// <summary>
        /// True when the schedule was opened read-only
        /// </summary>
        public bool ReadOnly { get; private set; }

        /// <summary>
        /// The start date of the project
        /// </summary>
        public object ProjectStart
        {
            get { return Task.DateValue(start); }
        }

        /// <summary>
        /// The finish date of the project
        /// </summary>
        public object ProjectFinish
        {
            get { return Task.DateValue(finish); }
        }

        /// <summary>
        /// The status date, "NA" when none is set
        /// </summary>
        public object StatusDate
        {
            get { return Task.DateValue(statusDate); }
        }

        /// <summary>
        /// The length of a working day in hours
        /// </summary>
        public object HoursPerDay
        {
            get { return minutesPerDay / 60; }
        }

        /// <summary>
        /// The project summary task (task 0)
        /// </summary>
        public Task ProjectSummaryTask { get; private set; }

        /// <summary>
        /// The tasks of the schedule, null for a blank row
        /// </summary>
        public Tasks Tasks
        {
            get { return new Tasks(this, tasks); }
        }

        /// <summary>
        /// The names of the task filters
        /// </summary>
        public List TaskFilterList
        {
            get { return new List(filters.Keys.ToList()); }
        }

        internal IEnumerable<Task> VisibleTasks()
        {
            return tasks.Where(task => task != null && appliedFilter(task));
        }    }
}
