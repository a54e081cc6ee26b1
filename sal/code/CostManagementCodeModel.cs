/*
 * Registers four cost-management Codes (ACP, BCP, BCS, EST) in a string-keyed dictionary and
 * serves them through a single lazily built instance at Model. Validate hands back the stored Code
 * for a known key and throws otherwise.
 */
using System;
using System.Collections.Generic;

namespace sal.code
{
    public class CostManagementCodeModel
    {
        private static CostManagementCodeModel _StaticModel;

        private Dictionary<string, Code> _Codes;

        public CostManagementCodeModel()
        {
            _Codes = new Dictionary<string, Code>();

            Add("ACP", "Actual costs");
            Add("BCP", "Performed (earned value)");
            Add("BCS", "Budget");
            Add("EST", "Estimate");
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a repeated key, so each code string may be
        /// registered only once in the constructor.
        /// </summary>
        void Add(string aCode, string aDescription)
        {
            _Codes.Add(aCode, new Code(aCode, aDescription));
        }

        /// <summary>
        /// For example, Validate("BCS") returns the Code whose Description is Budget, while "bcs"
        /// and an empty string both throw.
        /// </summary>
        public Code Validate(string aCode)
        {
            Code lCode = null;

            if (!_Codes.ContainsKey(aCode))
            {
                String zClassName = GetType().FullName;
                String zMethodName = "Validate(aValue)";
                String zExceptionMessage = String.Format("{0} is not a valid code.", aCode);
                throw new Exception(new ExceptionFormat(zClassName, zMethodName, zExceptionMessage).Message);
            }

            _Codes.TryGetValue(aCode, out lCode);

            return lCode;
        }

        public static CostManagementCodeModel Model
        {
            get
            {
                if (_StaticModel == null)
                {
                    _StaticModel = new CostManagementCodeModel();
                }

                return _StaticModel;
            }
        }

    }
}
