/*
 * Immutable 32-bit integer total duration amount, carrying no unit and fixed at construction.
 */
using System;

namespace sal
{
    public class TotalDurationMeasureValue
    {
        private System.Int32 _Value;

        public TotalDurationMeasureValue(System.Int32 aValue)
        {
            _Value = aValue;
        }

        public System.Int32 Value
        {
            get { return _Value; }
        }
    }
}
