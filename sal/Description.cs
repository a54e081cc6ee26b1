/*
 * Immutable wrapper for free-text description, given once to the constructor and only read later.
 */
using System;

namespace sal
{
    public class Description
    {
        private String _Value;

        public Description(String aValue)
        {
            _Value = aValue;
        }

        public String Value
        {
            get { return _Value; }
        }
    }
}
