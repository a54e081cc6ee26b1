/*
 * The constructor passes the string to EarnedValueMethodCodeModel.Model.Validate and keeps the
 * returned Code. Value and Description simply read that Code.
 */
using System;
using SAO = sal.code;

namespace sal
{
    public class EarnedValueMethodCode
    {
        private SAO.Code _Code;

        public EarnedValueMethodCode(string aValue)
        {
            _Code = SAO.EarnedValueMethodCodeModel.Model.Validate(aValue);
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
