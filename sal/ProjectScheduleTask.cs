/*
 * Central mutable record for one schedule task. It combines identity, descriptive text, progress
 * figures, earned-value and type codes, durations, three scheduled periods, an optional timing
 * constraint, and sets of resource assignments and user notes. Every property is a direct get and
 * set of its backing field with no validation, defaulting or cross-checks. For example, nothing
 * ties a milestone type code to a zero duration, or the baseline period to the current one.
 */
using System;

namespace sal {
    public class ProjectScheduleTask {
        /// <summary>
        /// Relationship entries refer to a task through an ID of the same type rather than holding
        /// this task object.
        /// </summary>
        private ID _ID;
        private DataNodeID _DataNodeID;
        private Name _Name;
        private Description _Description;
        private RiskLevelDescription _RiskLevelDescription;
        /// <summary>
        /// The completion percent is a string, so values such as "50" are not parsed or
        /// range-checked when assigned.
        /// </summary>
        private CalculatedCompletionPercent _CalculatedCompletionPercent;
        private ControlAccountID _ControlAccountID;
        private AssessedCompletionPercent _AssessedCompletionPercent;
        private PriorityRankingNumeric _PriorityRankingNumeric;
        /// <summary>
        /// ScheduleTask earned-value method code. EarnedValueMethodCodeModel lists accepted codes
        /// such as P50 or LOE, but this property performs no lookup itself.
        /// </summary>
        private EarnedValueMethodCode _EarnedValueMethodCode;
        /// <summary>
        /// The integer level is fixed per ScheduleLevelNumeric instance, so changing it means
        /// assigning a new object.
        /// </summary>
        private ScheduleLevelNumeric _ScheduleLevelNumeric;
        private FreeFloatDurationMeasure _FreeFloatDurationMeasure;
        /// <summary>
        /// Task type code. ScheduleTaskCodeModel lists accepted codes such as AC, MS and SUM, but
        /// the property stores whatever object it is given.
        /// </summary>
        private ProjectScheduleTaskTypeCode _TypeCode;
        private TotalDurationMeasure _TotalDurationMeasure;
        /// <summary>
        /// The actual, baseline and current periods are independent. BaselineScheduledBasePeriod
        /// and CurrentScheduledBasePeriod share the start/end shape but are distinct types, so one
        /// cannot be assigned to the other's property.
        /// </summary>
        private ActualScheduledBasePeriod _ActualScheduledBasePeriod;
        private BaselineScheduledBasePeriod _BaselineScheduledBasePeriod;
        private CurrentScheduledBasePeriod _CurrentScheduledBasePeriod;
        /// <summary>
        /// Holds one constraint only, so a task with both a start limit and a finish limit cannot
        /// be expressed with this single field.
        /// </summary>
        private LimitedScheduleTaskTimingConstraint _LimitedScheduleTaskTimingConstraint;
        /// <summary>
        /// No set is created by this class; the fields have no initializer and keep their default
        /// until assigned.
        /// </summary>
        private Set<RequiredProjectResourceAssignment> _RequiredProjectResourceAssignments;
        private Set<UserDefinedProjectNote> _UserDefinedProjectNotes;

        /// <summary>
        /// Populated data element
        /// </summary>
        public ID ID
        {
            // The setter replaces the ID object; the old one is never modified, since ID has no
            // setter for its value.
            get { return _ID; }
            set { _ID = value; }
        }

        public DataNodeID DataNodeID
        {
            get { return _DataNodeID; }
            set { _DataNodeID = value; }
        }

        public Name Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public Description Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        public RiskLevelDescription RiskLevelDescription
        {
            get { return _RiskLevelDescription; }
            set { _RiskLevelDescription = value; }
        }

        public CalculatedCompletionPercent CalculatedCompletionPercent
        {
            get { return _CalculatedCompletionPercent; }
            set { _CalculatedCompletionPercent = value; }
        }

        public ControlAccountID ControlAccountID
        {
            get { return _ControlAccountID; }
            set { _ControlAccountID = value; }
        }


        public AssessedCompletionPercent AssessedCompletionPercent
        {
            get { return _AssessedCompletionPercent; }
            set { _AssessedCompletionPercent = value; }
        }

        public PriorityRankingNumeric PriorityRankingNumeric
        {
            get { return _PriorityRankingNumeric; }
            set { _PriorityRankingNumeric = value; }
        }

        public EarnedValueMethodCode EarnedValueMethodCode { 
            get { return _EarnedValueMethodCode; }
            set { _EarnedValueMethodCode = value; }
        }

        public ScheduleLevelNumeric ScheduleLevelNumeric
        {
            get { return _ScheduleLevelNumeric; }
            set { _ScheduleLevelNumeric = value; }
        }

        public FreeFloatDurationMeasure FreeFloatDurationMeasure
        {
            get { return _FreeFloatDurationMeasure; }
            set { _FreeFloatDurationMeasure = value; }
        }

        /// <summary>
        /// Named TypeCode rather than after its type, like the TypeCode properties of
        /// LimitedScheduleTaskTimingConstraint and ProjectScheduleTaskRelationship.
        /// </summary>
        public ProjectScheduleTaskTypeCode TypeCode
        {
            get { return _TypeCode; }
            set { _TypeCode = value; }
        }

        public TotalDurationMeasure TotalDurationMeasure
        {
            get { return _TotalDurationMeasure; }
            set { _TotalDurationMeasure = value; }
        }

        public ActualScheduledBasePeriod ActualScheduledBasePeriod
        {
            get { return _ActualScheduledBasePeriod; }
            set { _ActualScheduledBasePeriod = value; }
        }

        public BaselineScheduledBasePeriod BaselineScheduledBasePeriod
        {
            get { return _BaselineScheduledBasePeriod; }
            set { _BaselineScheduledBasePeriod = value; }
        }

        public CurrentScheduledBasePeriod CurrentScheduledBasePeriod
        {
            get { return _CurrentScheduledBasePeriod; }
            set { _CurrentScheduledBasePeriod = value; }
        }

        public LimitedScheduleTaskTimingConstraint LimitedScheduleTaskTimingConstraint
        {
            get { return _LimitedScheduleTaskTimingConstraint; }
            set { _LimitedScheduleTaskTimingConstraint = value; }
        }

        public Set<RequiredProjectResourceAssignment> RequiredProjectResourceAssignments
        {
            get { return _RequiredProjectResourceAssignments; }
            set { _RequiredProjectResourceAssignments = value; }
        }

        public Set<UserDefinedProjectNote> UserDefinedProjectNotes
        {
            get { return _UserDefinedProjectNotes; }
            set { _UserDefinedProjectNotes = value; }
        }
    }
}
