/*
 * Mutable reference to a contained monitored project, identified by ID and name and carrying its
 * reporting period. Properties store values unchecked, and fields stay at their defaults until
 * set.
 */
namespace sal {
    public class ContainedProgressMonitoredProject {
        private ID _ID;
        private Name _Name;
        private ReportingPlanProjectPeriod _ReportingPlanProjectPeriod;

        public ID ID {
            get { return _ID; }
            set { _ID = value; }
        }

        public Name Name {
            get { return _Name; }
            set { _Name = value; }
        }

        public ReportingPlanProjectPeriod ReportingPlanProjectPeriod {
            get { return _ReportingPlanProjectPeriod; }
            set { _ReportingPlanProjectPeriod = value; }
        }
    }
}
