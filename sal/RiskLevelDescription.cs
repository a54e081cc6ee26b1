/*
 * Stores a free-form string unchanged and read-only; no member limits or interprets the text.
 */
using System;

namespace sal
{
    public class RiskLevelDescription
    {
        private string _Value;

        public RiskLevelDescription(string aValue)
        {
            _Value = aValue;
        }

        public String Value
        {
            get { return _Value; }
        }
    }
}
