/*
 * Immutable 32-bit integer schedule level, fixed at construction with no range check.
 */
using System;

namespace sal
{
    public class ScheduleLevelNumeric
    {
        private Int32 _Value;

        public ScheduleLevelNumeric(Int32 aValue)
        {
            _Value = aValue;
        }

        public Int32 Value
        {
            get { return _Value; }
        }
    }
}
