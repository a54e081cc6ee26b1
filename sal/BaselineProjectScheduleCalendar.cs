/*
 * Mutable description of a baseline schedule calendar: its identity, a set of holiday dates and
 * the work shift it uses. The shift is held by reference, so changes made through one
 * AssociatedProjectWorkShift object are seen by every calendar holding that same object.
 */
namespace sal {
    public class BaselineProjectScheduleCalendar {
        private ID _ID;
        private Name _Name;
        private Set<Date> _HolidayDates;
        private AssociatedProjectWorkShift _AssociatedProjectWorkShift;

        public ID ID {
            get { return _ID; }
            set { _ID = value; }
        }

        public Name Name {
            get { return _Name; }
            set { _Name = value; }
        }

        public Set<Date> HolidayDates {
            get { return _HolidayDates; }
            set { _HolidayDates = value; }
        }

        public AssociatedProjectWorkShift AssociatedProjectWorkShift {
            get { return _AssociatedProjectWorkShift; }
            set { _AssociatedProjectWorkShift = value; }
        }
    }
}
