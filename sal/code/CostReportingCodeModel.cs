/*
 * Fills a string-keyed dictionary with seven cost-reporting Codes and exposes one lazily created
 * shared instance through Model. Validate returns the registered Code for a matching key and
 * throws with a formatted message for anything else.
 */
using System;
using System.Collections.Generic;

namespace sal.code
{
    public class CostReportingCodeModel
    {

        private static CostReportingCodeModel _StaticModel;

        private Dictionary<string, Code> _Codes;

        public CostReportingCodeModel()
        {
            _Codes = new Dictionary<string, Code>();

            // These seven keys live in their own dictionary, so LAB and MAT here are separate from
            // the same strings in CostCategoryCodeModel.
            Add("DIR", "Direct cost");
            Add("FEE", "Fee");
            Add("GA", "G&A overhead");
            Add("LAB", "Labor overhead");
            Add("MAT", "Material overhead");
            Add("TOT", "Total");
            Add("ZZZ", "Mutually defined.");
        }

        void Add(string aCode, string aDescription)
        {
            _Codes.Add(aCode, new Code(aCode, aDescription));
        }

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

        /// <summary>
        /// The first read constructs the model, and later reads return that cached instance. A
        /// model built directly with new gets its own dictionary.
        /// </summary>
        public static CostReportingCodeModel Model
        {
            get
            {
                if (_StaticModel == null)
                {
                    _StaticModel = new CostReportingCodeModel();
                }

                return _StaticModel;
            }
        }

    }
}
