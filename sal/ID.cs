/*
 * Immutable wrapper for an identifier string, set once in the constructor.
 */
using System;

namespace sal
{
    public class ID
    {
        private String _Value;

        public ID(String aValue)
        {
            _Value = aValue;
        }

        public String Value
        {
            get { return _Value; }
        }
    }
}
