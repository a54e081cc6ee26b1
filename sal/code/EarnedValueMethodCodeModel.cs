/*
 * Fixed lookup of earned-value method codes, such as P50 or LOE, to their descriptions, shared
 * through a lazily created Model instance. Validate returns the stored Code for a listed key and
 * otherwise throws an Exception built with ExceptionFormat.
 */
using System;
using System.Collections.Generic;

namespace sal.code
{
    public class EarnedValueMethodCodeModel
    {
        /// <summary>
        /// Set by the first read of Model; each later read returns that same instance.
        /// </summary>
        static EarnedValueMethodCodeModel _StaticModel = null;
        private Dictionary<String, Code> _Codes;

        public static EarnedValueMethodCodeModel Model
        {
            get
            {
                if (_StaticModel == null)
                {
                    _StaticModel = new EarnedValueMethodCodeModel();
                }
                return _StaticModel;
            }
        }

        public EarnedValueMethodCodeModel()
        {
            // Keys such as "P01" and "P10" differ by one character, and the default comparer is
            // case-sensitive, so "p50" is rejected.
            _Codes = new Dictionary<String, Code>();

            this.Add("APF", "Apportioned effort");
            this.Add("LOE", "Level of effort");
            this.Add("MTN", "Milestone");
            this.Add("P01", "0/100");
            this.Add("P10", "100/0");
            this.Add("P50", "50/50");
            this.Add("PLN", "Planning package");
            this.Add("PTC", "Percent complete");
            this.Add("STC", "Standards based");
            this.Add("UNT", "Units");
            this.Add("ZZZ", "Mutually defined (sending and receiving parties will need to agree on use)");
        }

        private void Add(String aCode, String aDescription)
        {
            _Codes.Add(aCode, new Code(aCode, aDescription));
        }

        public Code Validate(String aCode)
        {
            Code foundCode = null;
            if (!_Codes.ContainsKey(aCode))
            {
                String typeName = this.GetType().FullName;
                String methodName = "Validate(aValue)";
                String message = String.Format("{0} is not a valid code.", aCode);
                throw new Exception(new ExceptionFormat(typeName, methodName, message).Message);
            }

            // The key is known to exist here, so foundCode is the stored Code, the same instance
            // returned to every caller asking for that key.
            _Codes.TryGetValue(aCode, out foundCode);
            return foundCode;
        }
    }
}
