/*
 * Wraps a DateTime fixed at construction; its Kind and range are stored exactly as given.
 */
using System;

namespace sal
{
    public class CreationDateTime
    {
        private DateTime _Value;

        public CreationDateTime(DateTime aValue)
        {
            _Value = aValue;
        }

        public DateTime Value
        {
            get { return _Value; }
        }
    }
}
