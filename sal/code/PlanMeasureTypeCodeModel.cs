/*
 * Fixed lookup of the plan measure type codes DC, HR and UN, each with a description naming the
 * field it requires, shared through a lazily created Model. Validate returns the stored Code or
 * throws an Exception formatted by ExceptionFormat.
 */
using System;
using System.Collections.Generic;

namespace sal.code
{
    public class PlanMeasureTypeCodeModel
    {
        static PlanMeasureTypeCodeModel _StaticModel = null;
        private Dictionary<String, Code> _Codes;

        public static PlanMeasureTypeCodeModel Model
        {
            get
            {
                if (_StaticModel == null)
                {
                    _StaticModel = new PlanMeasureTypeCodeModel();
                }
                return _StaticModel;
            }
        }

        public PlanMeasureTypeCodeModel()
        {
            // The "requires entry" notes are description text only; this model does not check that
            // the named fields are filled.
            _Codes = new Dictionary<String, Code>();

            this.Add("DC", "Direct costs (requires entry in ResourceAmount)");
            this.Add("HR", "Hours (requires entry in HourResourceQuantity)");
            this.Add("UN", "Units (requires entry in MaterialResourceQuantity)");
        }

        private void Add(String aCode, String aDescription)
        {
            _Codes.Add(aCode, new Code(aCode, aDescription));
        }

        public Code Validate(String aCode)
        {
            // Validate("HR") returns the Code stored for HR, while Validate("hr") throws, since
            // the default key comparer is case-sensitive.
            Code foundCode = null;
            if (!_Codes.ContainsKey(aCode))
            {
                String typeName = this.GetType().FullName;
                String methodName = "Validate(aValue)";
                String message = String.Format("{0} is not a valid code.", aCode);
                throw new Exception(new ExceptionFormat(typeName, methodName, message).Message);
            }

            _Codes.TryGetValue(aCode, out foundCode);
            return foundCode;
        }
    }
}
