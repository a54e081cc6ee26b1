/*
 * Holds a string value that starts empty and can only be read afterwards.
 */
using System;

namespace sal
{
    public class AssociatedCostID
    {
        private string _Value;
        public AssociatedCostID()
        {
            _Value = String.Empty;
        }

        public String Value
        {
            get { return _Value; }
        }
    }
}
