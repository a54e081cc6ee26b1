/*
 * Wraps a string fixed at construction, stored as given and exposed read-only.
 */
using System;

namespace sal
{
    public class ListAgencyID
    {
        private string _Value;

        public ListAgencyID(string aValue)
        {
            _Value = aValue;
        }

        public String Value
        {
            get { return _Value; }
        }
    }
}
