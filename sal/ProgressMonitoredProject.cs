/*
 * Top-level mutable record for a monitored project. It gathers the project's identity, contract
 * and description with its reporting and baseline periods and its baseline calendar. Each property
 * is a direct get and set of its field with no validation or defaulting, so readers must handle
 * fields that were never assigned. The calendar is held by reference, so several projects may
 * share the same BaselineProjectScheduleCalendar, and through it the same work shift. Edits made
 * through one project are then visible to all of them.
 */
namespace sal {
    public class ProgressMonitoredProject {
        private ID _ID;
        private ContractID _ContractID;
        private Description _Description;
        private Name _Name;
        private ReportingPlanProjectPeriod _ReportingPlanProjectPeriod;
        private BaselinePlanProjectPeriod _BaselinePlanProjectPeriod;
        private BaselineProjectScheduleCalendar _BaselineProjectScheduleCalendar;

        public ID ID {
            get { return _ID; }
            set { _ID = value; }
        }

        public ContractID ContractID {
            get { return _ContractID; }
            set { _ContractID = value; }
        }

        public Description Description {
            get { return _Description; }
            set { _Description = value; }
        }

        public Name Name {
            get { return _Name; }
            set { _Name = value; }
        }

        public ReportingPlanProjectPeriod ReportingPlanProjectPeriod {
            get { return _ReportingPlanProjectPeriod; }
            set { _ReportingPlanProjectPeriod = value; }
        }

        public BaselinePlanProjectPeriod BaselinePlanProjectPeriod {
            get { return _BaselinePlanProjectPeriod; }
            set { _BaselinePlanProjectPeriod = value; }
        }

        public BaselineProjectScheduleCalendar BaselineProjectScheduleCalendar {
            get { return _BaselineProjectScheduleCalendar; }
            set { _BaselineProjectScheduleCalendar = value; }
        }
    }
}
