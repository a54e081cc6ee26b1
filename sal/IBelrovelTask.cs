using System;
using System.Collections.Generic;

namespace SAL
{
    /// <summary>
    /// A task of a schedule as the tools read it. Dates are DateTime.MinValue where the schedule has none;
    /// durations and slack are in minutes.
    /// </summary>
    public interface IBelrovelTask
    {
        /// <summary>
        /// A string, unlike ID. The UniqueID predecessor and successor strings below refer to it.
        /// </summary>
        string UniqueID { get; }
        int ID { get; }
        string Name { get; }
        string Project { get; }

        /// <summary>
        /// The subproject the task inserts, "" when none.
        /// </summary>
        string Subproject { get; }

        bool Summary { get; }
        bool Milestone { get; }
        bool ExternalTask { get; }
        /// <summary>
        /// In minutes: an 8-hour working day reads 480.
        /// </summary>
        double Duration { get; }
        double TotalSlack { get; }
        double BaselineDuration { get; }
        double BaselineWork { get; }
        double BaselineCost { get; }
        double FinishVariance { get; }
        /// <summary>
        /// DateTime.MinValue marks a missing date here and in the other dates, so check for it
        /// before any date arithmetic or comparison.
        /// </summary>
        DateTime Start { get; }
        DateTime Finish { get; }
        DateTime EarlyStart { get; }
        DateTime EarlyFinish { get; }
        DateTime ActualStart { get; }
        DateTime ActualFinish { get; }
        DateTime BaselineStart { get; }
        DateTime BaselineFinish { get; }
        ConstraintType ConstraintType { get; }

        /// <summary>
        /// The successors by ID, as the schedule shows them: "3,5SS,7FS+2 days".
        /// </summary>
        string Successors { get; }

        /// <summary>
        /// The predecessors by unique ID, in the same form as Successors.
        /// </summary>
        string UniqueIDPredecessors { get; }

        /// <summary>
        /// The successors by unique ID, in the same form as Successors.
        /// </summary>
        string UniqueIDSuccessors { get; }

        /// <summary>
        /// The values of the custom fields that are set, by field name.
        /// </summary>
        Dictionary<string, string> CustomFieldValues { get; }
    }
}
