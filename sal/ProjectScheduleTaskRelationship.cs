/*
 * Mutable link between schedule tasks: a relationship type code plus sets of predecessor and
 * successor entries, each naming a task only by ID. ProjectScheduleTaskRelationshipCodeModel lists
 * the type codes F2F, F2S, S2F and S2S, but this class does not check TypeCode against it. Either
 * set may be unassigned, empty or hold several tasks.
 */
using System;

namespace sal {
    public class ProjectScheduleTaskRelationship {
        private ID _ID;
        private ProjectScheduleTaskRelationshipTypeCode _TypeCode;
        private Set<SuccessorSpecifiedProjectScheduleTask> _SuccessorSpecifiedProjectScheduleTasks;
        private Set<PredecessorSpecifiedProjectScheduleTask> _PredecessorSpecifiedProjectScheduleTasks;

        public ID ID {
            get { return _ID; }
            set { _ID = value; }
        }

        public ProjectScheduleTaskRelationshipTypeCode TypeCode {
            get { return _TypeCode; }
            set { _TypeCode = value; }
        }

        public Set<SuccessorSpecifiedProjectScheduleTask> SuccessorSpecifiedProjectScheduleTasks {
            get { return _SuccessorSpecifiedProjectScheduleTasks; }
            set { _SuccessorSpecifiedProjectScheduleTasks = value; }
        }

        public Set<PredecessorSpecifiedProjectScheduleTask> PredecessorSpecifiedProjectScheduleTasks {
            get { return _PredecessorSpecifiedProjectScheduleTasks; }
            set { _PredecessorSpecifiedProjectScheduleTasks = value; }
        }
    }
}
