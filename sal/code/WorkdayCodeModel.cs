/*
 * Maps the seven day codes SUN to SAT onto Codes carrying the full day names, and exposes one
 * shared, lazily created instance through Model. Validate returns the stored Code for an exact key
 * and throws for any other string.
 */
using System;
using System.Collections.Generic;

namespace sal.code
{
    public class WorkdayCodeModel
    {

        private static WorkdayCodeModel _StaticModel;

        private Dictionary<string, Code> _Codes;

        public WorkdayCodeModel()
        {
            _Codes = new Dictionary<string, Code>();

            // Keys are three-letter uppercase abbreviations; with the default comparer, "Mon" or
            // "monday" fails validation.
            Add("SUN", "Sunday");
            Add("MON", "Monday");
            Add("TUE", "Tuesday");
            Add("WED", "Wednesday");
            Add("THU", "Thursday");
            Add("FRI", "Friday");
            Add("SAT", "Saturday");
        }

        void Add(string aCode, string aDescription)
        {
            _Codes.Add(aCode, new Code(aCode, aDescription));
        }

        /// <summary>
        /// Validate("FRI") yields the Code with Description Friday, and returns the same instance
        /// on every call for that key.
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

        public static WorkdayCodeModel Model
        {
            get
            {
                if (_StaticModel == null)
                {
                    _StaticModel = new WorkdayCodeModel();
                }

                return _StaticModel;
            }
        }

    }
}
