/*
 * Immutable Boolean flag wrapper; the value is fixed in the constructor and has no setter.
 */
using System;

namespace sal
{
    public class DurationBasedIndicator
    {
        private Boolean _Value;

        public DurationBasedIndicator(Boolean aValue)
        {
            _Value = aValue;
        }

        public Boolean Value
        {
            get { return _Value; }
        }
    }
}
