/*
 * Immutable wrapper around the raw string of a content code, fixed at construction.
 */
using System;

namespace sal
{
    public class ContentCodeValue
    {
        private String _Value;

        public ContentCodeValue(String aValue)
        {
            _Value = aValue;
        }

        public String Value
        {
            get { return _Value; }
        }
    }
}
