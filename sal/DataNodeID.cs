/*
 * Keeps a string identifier that the constructor sets once and that has no setter.
 */
using System;

namespace sal
{
    public class DataNodeID
    {
        private string _Value;

        public DataNodeID(string aValue)
        {
            _Value = aValue;
        }

        public String Value
        {
            get { return _Value; }
        }
    }
}
