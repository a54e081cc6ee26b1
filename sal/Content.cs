/*
 * Immutable wrapper for a text content string, set once in the constructor.
 */
using System;

namespace sal
{
    public class Content
    {
        private String _Value;

        public Content(String aValue)
        {
            _Value = aValue;
        }

        public String Value
        {
            get { return _Value; }
        }
    }
}
