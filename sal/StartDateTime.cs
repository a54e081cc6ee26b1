/*
 * Immutable DateTime wrapper for a period's start, set once through the constructor.
 */
using System;

namespace sal
{
    public class StartDateTime
    {
        private DateTime _Value;

        public StartDateTime(DateTime aValue)
        {
            _Value = aValue;
        }

        public DateTime Value
        {
            get { return _Value; }
        }
    }
}
