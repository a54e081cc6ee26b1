/*
 * Keeps the constructor's string as is and exposes it through a getter only.
 */
using System;

namespace sal
{
    public class ListVersionID
    {
        private string _Value;

        public ListVersionID(string aValue)
        {
            _Value = aValue;
        }

        public String Value
        {
            get { return _Value; }
        }
    }
}
