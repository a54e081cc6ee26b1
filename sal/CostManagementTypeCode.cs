/*
 * The constructor throws unless the string is one of ACP, BCP, BCS or EST in
 * CostManagementCodeModel. Value and Description then come from the matched Code.
 */
using System;
using SAO = sal.code;

namespace sal
{
    public class CostManagementTypeCode
    {
        private SAO.Code _Code;

        public CostManagementTypeCode(string aValue)
        {
            _Code = SAO.CostManagementCodeModel.Model.Validate(aValue);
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
