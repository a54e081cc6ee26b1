/*
 * Holds one DateTime set at construction; there is no setter, so instances never change.
 */
using System;

namespace sal
{
    public class EndDateTime
    {
        private DateTime _Value;

        public EndDateTime(DateTime aValue)
        {
            _Value = aValue;
        }

        public DateTime Value
        {
            get { return _Value; }
        }
    }
}
