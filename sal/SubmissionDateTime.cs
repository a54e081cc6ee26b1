/*
 * Holds a DateTime fixed by the constructor and exposed without a setter.
 */
using System;

namespace sal
{
    public class SubmissionDateTime
    {
        private DateTime _Value;

        public SubmissionDateTime(DateTime aValue)
        {
            _Value = aValue;
        }

        public DateTime Value
        {
            get { return _Value; }
        }
    }
}
