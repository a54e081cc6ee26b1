/*
 * Wraps a string fixed at construction; null or empty is stored as given, with no check.
 */
using System;

namespace sal
{
    public class ContractID
    {
        private string _Value;

        public ContractID(string aValue)
        {
            _Value = aValue;
        }

        public String Value
        {
            get { return _Value; }
        }
    }
}
