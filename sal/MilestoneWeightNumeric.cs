/*
 * Immutable 32-bit integer milestone weight; the constructor accepts any Int32, including zero and
 * negatives.
 */
using System;

namespace sal
{
    public class MilestoneWeightNumeric
    {
        private System.Int32 _Value;
        
        public MilestoneWeightNumeric(System.Int32 aValue)
        {
            _Value = aValue;
        }
        
        public System.Int32 Value
        {
            get { return _Value; }
        }
    }
}
