/*
 * Pairs a constraint type code with the date it applies to. Both are set independently, so either
 * may be missing while the other is present.
 */
using System;

namespace sal {
    public class LimitedScheduleTaskTimingConstraint {
        private LimitedDateTime _LimitedDateTime;
        private LimitedScheduleTaskTimingConstraintTypeCode _TypeCode;
        
        public LimitedDateTime LimitedDateTime
        {
            get { return _LimitedDateTime; }
            set { _LimitedDateTime = value; }
        }

        public LimitedScheduleTaskTimingConstraintTypeCode TypeCode
        {
            get { return _TypeCode; }
            set { _TypeCode = value; }
        }
    }
}
