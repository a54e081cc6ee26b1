/*
 * Stores an arbitrary string unchanged and read-only; no member interprets or restricts its
 * content.
 */
using System;

namespace sal
{
    public class CriticalPathIndicator
    {
        private string _Value;

        public CriticalPathIndicator(string aValue)
        {
            _Value = aValue;
        }

        public String Value
        {
            get { return _Value; }
        }
    }
}
