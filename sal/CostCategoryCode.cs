/*
 * Accepts only codes registered in CostCategoryCodeModel. The constructor validates through the
 * shared model and throws for an unknown string; Value and Description then come from the returned
 * Code.
 */
using System;
using SAO = sal.code;


namespace sal
{
    public class CostCategoryCode
    {
        private SAO.Code _Code;

        public CostCategoryCode(string aValue)
        {
            _Code = SAO.CostCategoryCodeModel.Model.Validate(aValue);
        }

        public String Value
        {
            get { return _Code.Value; }
        }

        public String Description
        {
            get { return _Code.Description; }
        }
    }
}
