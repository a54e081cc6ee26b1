/*
 * Immutable string wrapper for a cross-reference identifier, set only through the constructor.
 */
using System;

namespace sal
{
    public class CrossReferenceID
    {
        private String _Value;

        public CrossReferenceID(String aValue)
        {
            _Value = aValue;
        }

        public String Value
        {
            get { return _Value; }
        }
    }
}
