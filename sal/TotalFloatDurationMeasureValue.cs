/*
 * Immutable 32-bit integer float amount; negatives are stored as given and no check applies.
 */
using System;

namespace sal
{
    public class TotalFloatDurationMeasureValue
    {
        private System.Int32 _Value;

        public TotalFloatDurationMeasureValue(System.Int32 aValue)
        {
            _Value = aValue;
        }

        public System.Int32 Value
        {
            get { return _Value; }
        }
    }
}
