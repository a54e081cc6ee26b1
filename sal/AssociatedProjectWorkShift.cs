/*
 * Mutable record describing a project work shift by its identity, day codes and effective period.
 * Every property reads and writes its backing field directly with no validation. Fields keep their
 * default until assigned, and values are stored exactly as given, such as a start day code that is
 * not in the work day set.
 */
namespace sal {
    public class AssociatedProjectWorkShift {
        private ID _ID;
        private Name _Name;
        private WorkDayCode _StartDayCode;
        private Set<WorkDayCode> _WorkDayCodes;
        private EffectiveProjectPeriod _EffectiveProjectPeriod;

        public ID ID {
            get { return _ID; }
            set { _ID = value; }
        }

        public Name Name {
            get { return _Name; }
            set { _Name = value; }
        }

        public WorkDayCode StartDayCode {
            get { return _StartDayCode; }
            set { _StartDayCode = value; }
        }

        public Set<WorkDayCode> WorkDayCodes {
            get { return _WorkDayCodes; }
            set { _WorkDayCodes = value; }
        }

        public EffectiveProjectPeriod EffectiveProjectPeriod {
            get { return _EffectiveProjectPeriod; }
            set { _EffectiveProjectPeriod = value; }
        }
    }
}
