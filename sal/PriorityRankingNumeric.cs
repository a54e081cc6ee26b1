/*
 * Immutable priority ranking kept as an unparsed string, fixed at construction.
 */
using System;

namespace sal
{
    public class PriorityRankingNumeric
    {
        private String _Value;

        public PriorityRankingNumeric(String aValue)
        {
            _Value = aValue;
        }

        public String Value
        {
            get { return _Value; }
        }
    }
}
