/*
 * Immutable unit cost held as an unparsed string, so no numeric check applies.
 */
using System;

namespace sal
{
    public class UnitCostAmount
    {
       private String _Value;

        public UnitCostAmount(String aValue)
        {
           _Value = aValue;
        }

        public String Value
        {
           get { return _Value; }
        }
    }
}
