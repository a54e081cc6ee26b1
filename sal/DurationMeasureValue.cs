/*
 * Immutable 32-bit integer duration amount with no unit attached, fixed at construction.
 */
using System;

namespace sal
{
    public class DurationMeasureValue
    {
        private System.Int32 _Value;

        public DurationMeasureValue(Int32 aValue)
        {
            _Value = aValue;
        }

        public Int32 Value
        {
            get { return _Value; }
        }
    }
}
