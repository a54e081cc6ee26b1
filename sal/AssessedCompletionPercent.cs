/*
 * Exposes a read-only string that the constructor sets to empty; no member ever changes it.
 */
using System;

namespace sal
{
    public class AssessedCompletionPercent
    {
        private string _Value;

        public AssessedCompletionPercent()
        {
            _Value = string.Empty;
        }

        public String Value
        {
            get { return _Value; }
        }
    }
}
