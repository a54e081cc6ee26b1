/*
 * Immutable hours quantity kept as a string, so no numeric parsing or range check happens.
 */
using System;

namespace sal
{
    public class HourResourceQuantity
    {
        private String _Value;

        public HourResourceQuantity(String aValue)
        {
            _Value = aValue;
        }

        public String Value
        {
            get { return _Value; }
        }
    }
}
