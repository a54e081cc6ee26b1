/*
 * Immutable date-time wrapper for a constraint's limit date, set in the constructor.
 */
using System;

namespace sal
{
    public class LimitedDateTime
    {
        private DateTime _Value;

        public LimitedDateTime(DateTime aValue)
        {
            _Value = aValue;
        }

        public DateTime Value
        {
            get { return _Value; }
        }
    }
}
