/*
 * Immutable wrapper around a software name string, set only through the constructor.
 */
using System;

namespace sal
{
    public class SoftwareName
    {
        private String _Value;
        public SoftwareName(String aValue)
        {
            _Value = aValue;
        }

        public String Value
        {
            get { return _Value; }
        }
    }
}
