/*
 * The constructor hands the string to PlanMeasureTypeCodeModel.Model.Validate and keeps the Code
 * it returns; Value and Description are read from that Code.
 */
using System;
using SAO = sal.code;

namespace sal
{
    public class PlanMeasureTypeCode
    {
        private SAO.Code _Code;

        public PlanMeasureTypeCode(string aValue)
        {
            _Code = SAO.PlanMeasureTypeCodeModel.Model.Validate(aValue);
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
