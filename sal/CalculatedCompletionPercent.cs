/*
 * Wraps a completion percentage kept as an unparsed string, fixed at construction and read-only.
 */
using System;

namespace sal
{
    public class CalculatedCompletionPercent
    {
        private String _Value;

        public CalculatedCompletionPercent(String aValue)
        {
            _Value = aValue;
        }

        public String Value
        {
            get { return _Value; }
        }
    }
}
