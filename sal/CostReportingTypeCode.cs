/*
 * Construction succeeds only for DIR, FEE, GA, LAB, MAT, TOT or ZZZ, which CostReportingCodeModel
 * checks case-sensitively. Value and Description read the matched Code.
 */
using System;
using SAO = sal.code;

namespace sal
{
    public class CostReportingTypeCode
    {
        private SAO.Code _Code;

        public CostReportingTypeCode(string aValue)
        {
            _Code = SAO.CostReportingCodeModel.Model.Validate(aValue);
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
