/*
 * Stores any string as given, read-only, with no code-model validation, unlike CostCategoryCode.
 */
using System;

namespace sal
{
    public class UnitCostMeasureCode
    {
        private string _Value;

        public UnitCostMeasureCode(string aValue)
        {
            _Value = aValue;
        }

        public String Value
        {
            get { return _Value; }
        }
    }
}
