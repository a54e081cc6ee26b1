/*
 * Wraps a string set once by the constructor, with no validation.
 */
using System;

namespace sal
{
    public class Name
    {
        private string _Value;

        public Name(string aValue)
        {
            _Value = aValue;
        }

        public String Value
        {
            get { return _Value; }
        }
    }
}
