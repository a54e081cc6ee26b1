/*
 * Copies one Project task into a snapshot that the rest of the program reads through
 * IBelrovelTask. The constructor reads each value once through the COM task, and every property
 * has a private setter, so later edits in Project do not show here. Numbers and dates go through
 * ProjectUtils, the constraint number goes through a lookup table, and custom fields that are set
 * go into a dictionary keyed by field name.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.MSProject;
using SAL;
using SPACommon;
using SPAInternal;

namespace MSProjectProvider
{
    /// <summary>
    /// A task read from Microsoft Project
    /// </summary>
    internal class MSProjectTask : IBelrovelTask
    {
        /// <summary>
        /// Project's constraint numbers, in order
        /// </summary>
        private static readonly ConstraintType[] constraintTypes =
        {
            ConstraintType.ASAP, ConstraintType.ALAP, ConstraintType.MSO, ConstraintType.MFO,
            ConstraintType.SNET, ConstraintType.SNLT, ConstraintType.FNET, ConstraintType.FNLT
        };

        /// <summary>
        /// Initializes a new instance of the MSProjectTask class with the values of a task in Project.
        /// </summary>
        public MSProjectTask(Task task, Application app)
        {
            // UniqueID is kept as text because PerformFilterOnTasks matches the ids it is given
            // against task.UniqueID.ToString(), so both sides use the same decimal form, such as
            // "42".
            UniqueID = task.UniqueID.ToString();
            ID = task.ID;
            Name = task.Name;
            Project = task.Project;
            Subproject = task.Subproject;
            Summary = Convert.ToBoolean(task.Summary);
            Milestone = Convert.ToBoolean(task.Milestone);
            ExternalTask = task.ExternalTask;
            Duration = ProjectUtils.ParseProjectDouble(task.Duration);
            TotalSlack = ProjectUtils.ParseProjectDouble(task.TotalSlack);
            BaselineDuration = ProjectUtils.ParseProjectDouble(task.BaselineDuration);
            BaselineWork = ProjectUtils.ParseProjectDouble(task.BaselineWork);
            BaselineCost = ProjectUtils.ParseProjectDouble(task.BaselineCost);
            FinishVariance = ProjectUtils.ParseProjectDouble(task.FinishVariance);
            Start = ProjectUtils.ParseProjectDate(task.Start);
            Finish = ProjectUtils.ParseProjectDate(task.Finish);
            EarlyStart = ProjectUtils.ParseProjectDate(task.EarlyStart);
            EarlyFinish = ProjectUtils.ParseProjectDate(task.EarlyFinish);
            ActualStart = ProjectUtils.ParseProjectDate(task.ActualStart);
            ActualFinish = ProjectUtils.ParseProjectDate(task.ActualFinish);
            BaselineStart = ProjectUtils.ParseProjectDate(task.BaselineStart);
            BaselineFinish = ProjectUtils.ParseProjectDate(task.BaselineFinish);
            // The table position is Project's constraint number: 0 gives ASAP, 4 gives SNET and 7
            // gives FNLT, and any number outside 0 to 7 throws IndexOutOfRangeException here.
            ConstraintType = constraintTypes[Convert.ToInt32(task.ConstraintType)];
            Successors = task.Successors;
            UniqueIDPredecessors = task.UniqueIDPredecessors;
            UniqueIDSuccessors = task.UniqueIDSuccessors;

            // the custom fields that are set: text that is not empty, and flags that are "Yes"
            CustomFieldValues = new Dictionary<string, string>();
            // Walks all 50 names of CriteriaFieldType, Flag1 to Flag20 and Text1 to Text30, so
            // each name must be a field name that FieldNameToFieldConstant accepts.
            foreach (string field in Enum.GetNames(typeof(CriteriaFieldType)))
            {
                // The field name is turned into Project's field constant, and GetField returns the
                // value as text.
                string value = task.GetField((PjField)app.FieldNameToFieldConstant(field));
                // A text field holding exactly "No" is dropped as well; CriteriaUtils reads any
                // missing field as an empty string and false, so a dropped flag still reads as not
                // set.
                if (value.Length > 0 && value != "No")
                {
                    // The keys are the enum names, such as "Text3", which is what CriteriaUtils
                    // looks up with field.ToString().
                    CustomFieldValues[field] = value;
                }
            }
        }

        public string UniqueID { get; private set; }

        public int ID { get; private set; }

        public string Name { get; private set; }

        public string Project { get; private set; }

        public string Subproject { get; private set; }

        public bool Summary { get; private set; }

        public bool Milestone { get; private set; }

        public bool ExternalTask { get; private set; }

        public double Duration { get; private set; }

        public double TotalSlack { get; private set; }

        public double BaselineDuration { get; private set; }

        public double BaselineWork { get; private set; }

        public double BaselineCost { get; private set; }

        public double FinishVariance { get; private set; }

        public DateTime Start { get; private set; }

        public DateTime Finish { get; private set; }

        public DateTime EarlyStart { get; private set; }

        public DateTime EarlyFinish { get; private set; }

        public DateTime ActualStart { get; private set; }

        public DateTime ActualFinish { get; private set; }

        public DateTime BaselineStart { get; private set; }

        public DateTime BaselineFinish { get; private set; }

        public ConstraintType ConstraintType { get; private set; }

        public string Successors { get; private set; }

        public string UniqueIDPredecessors { get; private set; }

        public string UniqueIDSuccessors { get; private set; }

        /// <summary>
        /// Holds only the fields kept above; an empty dictionary means no custom field is set on
        /// the task.
        /// </summary>
        public Dictionary<string, string> CustomFieldValues { get; private set; }
    }
}
