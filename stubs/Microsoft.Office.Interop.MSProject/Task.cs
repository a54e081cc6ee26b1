// Stand-in for Microsoft Project's Task object (see Application.cs): a task read from Microsoft Project XML,
// answering in the forms Project's object model gives ("NA" for a missing date, durations and slack in minutes).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.MSProject
{
    /// <summary>
    /// A task of an open schedule
    /// </summary>
    public class Task
    {
        private static readonly string[] constraintNames =
        {
            "As Soon As Possible", "As Late As Possible", "Must Start On", "Must Finish On",
            "Start No Earlier Than", "Start No Later Than", "Finish No Earlier Than", "Finish No Later Than"
        };

        private static readonly string[] linkTypes = { "FF", "FS", "SF", "SS" };

        private readonly Project project;
        private readonly bool added;
        private readonly DateTime? start, finish, earlyStart, earlyFinish, actualStart, baselineStart, baselineFinish;
        private readonly double baselineDuration, baselineWork, baselineCost, finishVariance;
        private readonly List<XElement> predecessorLinks = new List<XElement>();
        private readonly Dictionary<string, string> customFieldValues = new Dictionary<string, string>();
        private double duration;
        private int constraintType;
        private DateTime? constraintDate;
        internal readonly DateTime? actualFinish;
        internal readonly double totalSlack;
        internal readonly bool summary, milestone;

        internal Task(Project project, XElement task, Dictionary<string, string> fieldNames)
        {
            this.project = project;
            UniqueID = (int)Mspdi.Number(task, "UID", 0);
            ID = (int)Mspdi.Number(task, "ID", 0);
            Name = (string)task.Element(Mspdi.Ns + "Name") ?? string.Empty;
            Subproject = (string)task.Element(Mspdi.Ns + "SubprojectName") ?? string.Empty;
            summary = Mspdi.Number(task, "Summary", 0) == 1;
            milestone = Mspdi.Number(task, "Milestone", 0) == 1;
            ExternalTask = Mspdi.Number(task, "ExternalTask", 0) == 1;
            start = Mspdi.Date(task, "Start");
            finish = Mspdi.Date(task, "Finish");
            earlyStart = Mspdi.Date(task, "EarlyStart");
            earlyFinish = Mspdi.Date(task, "EarlyFinish");
            actualStart = Mspdi.Date(task, "ActualStart");
            actualFinish = Mspdi.Date(task, "ActualFinish");
            duration = Mspdi.Minutes(task, "Duration");
            totalSlack = Mspdi.Number(task, "TotalSlack", 0) / 10;
            finishVariance = Mspdi.Number(task, "FinishVariance", 0) / 10;
            constraintType = (int)Mspdi.Number(task, "ConstraintType", 0);
            constraintDate = Mspdi.Date(task, "ConstraintDate");
            predecessorLinks.AddRange(task.Elements(Mspdi.Ns + "PredecessorLink"));

            XElement baseline = task.Elements(Mspdi.Ns + "Baseline").FirstOrDefault(b => Mspdi.Number(b, "Number", 0) == 0);
            if (baseline != null)
            {
                baselineStart = Mspdi.Date(baseline, "Start");
                baselineFinish = Mspdi.Date(baseline, "Finish");
                baselineDuration = Mspdi.Minutes(baseline, "Duration");
                baselineWork = Mspdi.Minutes(baseline, "Work");
                baselineCost = Mspdi.Number(baseline, "Cost", 0);
            }

            foreach (XElement value in task.Elements(Mspdi.Ns + "ExtendedAttribute"))
            {
                customFieldValues[fieldNames[(string)value.Element(Mspdi.Ns + "FieldID")]] = (string)value.Element(Mspdi.Ns + "Value");
            }
        }

        /// <summary>
        /// A task added with Tasks.Add: a one-day task whose early dates and slack are worked out from its constraint date
        /// and duration, a day being the project's minutes per day.
        /// </summary>
        internal Task(Project project, string name, int uniqueId, int id)
        {
            this.project = project;
            added = true;
            Name = name;
            UniqueID = uniqueId;
            ID = id;
            Subproject = string.Empty;
            duration = project.minutesPerDay;
        }

        public int ID { get; private set; }

        public int UniqueID { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// The name of the project the task is in
        /// </summary>
        public string Project
        {
            get { return project.Name; }
        }

        /// <summary>
        /// The subproject the task inserts, "" when none
        /// </summary>
        public string Subproject { get; private set; }

        public object Summary
        {
            get { return summary; }
        }

        public object Milestone
        {
            get { return milestone; }
        }

        public bool ExternalTask { get; private set; }

        public bool Marked { get; set; }

        /// <summary>
        /// The duration in minutes
        /// </summary>
        public object Duration
        {
            get { return duration; }
            set { duration = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// The total slack in minutes
        /// </summary>
        public object TotalSlack
        {
            get { return added ? ((DateTime)project.ProjectFinish - AddedEarlyFinish()).TotalDays * project.minutesPerDay : totalSlack; }
        }

        public object BaselineDuration
        {
            get { return baselineDuration; }
        }

        public object BaselineWork
        {
            get { return baselineWork; }
        }

        public object BaselineCost
        {
            get { return baselineCost; }
        }

        public object FinishVariance
        {
            get { return finishVariance; }
        }

        public object Start
        {
            get { return DateValue(start); }
        }

        public object Finish
        {
            get { return DateValue(finish); }
        }

        public object EarlyStart
        {
            get { return added ? AddedEarlyStart() : DateValue(earlyStart); }
        }

        public object EarlyFinish
        {
            get { return added ? AddedEarlyFinish() : DateValue(earlyFinish); }
        }

        public object ActualStart
        {
            get { return DateValue(actualStart); }
        }

        public object ActualFinish
        {
            get { return DateValue(actualFinish); }
        }

        public object BaselineStart
        {
            get { return DateValue(baselineStart); }
        }

        public object BaselineFinish
        {
            get { return DateValue(baselineFinish); }
        }

        /// <summary>
        /// The constraint as Project's number (0 As Soon As Possible ... 7 Finish No Later Than); it may be set by name.
        /// </summary>
        public object ConstraintType
        {
            get { return constraintType; }
            set { constraintType = value is string ? Array.IndexOf(constraintNames, value) : Convert.ToInt32(value, CultureInfo.InvariantCulture); }
        }

        public object ConstraintDate
        {
            get { return DateValue(constraintDate); }
            set { constraintDate = value is DateTime ? (DateTime?)value : null; }
        }

        /// <summary>
        /// The successors by ID, as Project shows them: "3,5SS,7FS+2 days"
        /// </summary>
        public string Successors
        {
            get { return string.Join(",", SuccessorLinks().Select(l => l.Key.ID + LinkText(l.Value))); }
        }

        public string UniqueIDPredecessors
        {
            get { return string.Join(",", predecessorLinks.Select(l => Mspdi.Number(l, "PredecessorUID", 0) + LinkText(l))); }
        }

        public string UniqueIDSuccessors
        {
            get { return string.Join(",", SuccessorLinks().Select(l => l.Key.UniqueID + LinkText(l.Value))); }
        }

        /// <summary>
        /// Gets the value of a custom field (a constant from Application.FieldNameToFieldConstant): text as it is,
        /// a flag as "Yes" or "No".
        /// </summary>
        public string GetField(PjField FieldID)
        {
            // Unlike Project, whose GetField reads any task field, including built-in ones such as
            // the task name or start, this stub looks up only custom fields named in the
            // schedule's extended attributes. Any other field gives "" here, or "No" when its name
            // starts with Flag.
            string name = Application.FieldName(FieldID);
            string value;
            customFieldValues.TryGetValue(name, out value);
            if (name.StartsWith("Flag", StringComparison.Ordinal))
            {
                return value == "1" ? "Yes" : "No";
            }

            return value ?? string.Empty;
        }

        /// <summary>
        /// Removes the task from its project.
        /// </summary>
        public void Delete()
        {
            // This only drops the row. The tasks after it keep their ID here, whereas Project
            // renumbers the tasks below a deleted one.
            project.tasks.Remove(this);
        }

        internal static object DateValue(DateTime? date)
        {
            return date.HasValue ? (object)date.Value : "NA";
        }

        private DateTime AddedEarlyStart()
        {
            return constraintDate ?? (DateTime)project.ProjectStart;
        }

        private DateTime AddedEarlyFinish()
        {
            return AddedEarlyStart().AddDays(duration / project.minutesPerDay);
        }

        private IEnumerable<KeyValuePair<Task, XElement>> SuccessorLinks()
        {
            return project.tasks.Where(t => t != null).SelectMany(t => t.predecessorLinks
                .Where(l => Mspdi.Number(l, "PredecessorUID", 0) == UniqueID)
                .Select(l => new KeyValuePair<Task, XElement>(t, l)));
        }

        /// <summary>
        /// The link type and lag as Project shows them after the task number: "", "SS", "FS+2 days", "FS-1 day".
        /// </summary>
        private string LinkText(XElement link)
        {
            string type = linkTypes[(int)Mspdi.Number(link, "Type", 1)];
            double lag = Mspdi.Number(link, "LinkLag", 0) / 10;
            if (lag == 0)
            {
                return type == "FS" ? string.Empty : type;
            }

            int format = (int)Mspdi.Number(link, "LagFormat", 7);
            bool elapsed = format == 4 || format == 6 || format == 8 || format == 10;
            string unit;
            double unitMinutes;
            switch (format)
            {
                case 3:
                case 4:
                    unit = "min";
                    unitMinutes = 1;
                    break;
                case 5:
                case 6:
                    unit = "hr";
                    unitMinutes = 60;
                    break;
                case 9:
                case 10:
                    unit = "wk";
                    unitMinutes = elapsed ? 7 * 1440 : project.minutesPerWeek;
                    break;
                default:
                    unit = "day";
                    unitMinutes = elapsed ? 1440 : project.minutesPerDay;
                    break;
            }

            double amount = Math.Abs(lag) / unitMinutes;
            return type + (lag > 0 ? "+" : "-") + amount.ToString("0.##", CultureInfo.InvariantCulture) + " " + (elapsed ? "e" : string.Empty) + unit + (amount == 1 ? string.Empty : "s");
        }
    }
}
