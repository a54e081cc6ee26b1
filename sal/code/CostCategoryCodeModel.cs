/*
 * Keeps a dictionary of four cost-category Codes keyed by their code string and exposes a lazily
 * created shared instance through Model. Wrapper types call Model.Validate, which returns the
 * stored Code or throws, so every caller gets the same Code object for a given string.
 */
using System;
using System.Collections.Generic;

namespace sal.code
{
    public class CostCategoryCodeModel
    {

        private static CostCategoryCodeModel _StaticModel;

        private Dictionary<string, Code> _Codes;

        public CostCategoryCodeModel()
        {
            _Codes = new Dictionary<string, Code>();

            Add("LAB", "Labor");
            Add("MAT", "Material");
            Add("ODC", "Other direct costs");
            Add("SBC", "Subcontract");
        }

        void Add(string aCode, string aDescription)
        {
            _Codes.Add(aCode, new Code(aCode, aDescription));
        }

        /// <summary>
        /// Lookup uses the dictionary's default case-sensitive comparer: Validate("MAT") returns
        /// the Material Code, while "mat" throws. A null argument makes ContainsKey throw
        /// ArgumentNullException before the custom message is built.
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

        public static CostCategoryCodeModel Model
        {
            get
            {
                if (_StaticModel == null)
                {
                    _StaticModel = new CostCategoryCodeModel();
                }

                return _StaticModel;
            }
        }

    }
}
