/*
 * Keeps a string passed to the constructor unchanged and exposes it without a setter.
 */
using System;

namespace sal
{
    public class ControlAccountID
    {
        private string _Value;

        public ControlAccountID(string aValue)
        {
            _Value = aValue;
        }

        public String Value
        {
            get { return _Value; }
        }
    }
}
