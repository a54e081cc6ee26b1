/*
 * Immutable wrapper for the identifier of a code list, fixed at construction.
 */
using System;

namespace sal
{
    public class ListID
    {
        private String _Value;

        public ListID(String aValue)
        {
            _Value = aValue;
        }

        public String Value
        {
            get { return _Value; }
        }
    }
}
