/*
 * Immutable wrapper for the name of a code list, fixed at construction.
 */
using System;

namespace sal
{
    public class ListName
    {
        private String _Value;

        public ListName(String aValue)
        {
            _Value = aValue;
        }

        public String Value
        {
            get { return _Value; }
        }
    }
}
