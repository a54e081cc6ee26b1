/*
 * Fixed lookup of schedule task type codes, such as AC, MS or SUM, to their descriptions, shared
 * through a lazily created Model instance. Validate returns the stored Code for a listed key and
 * otherwise throws an Exception formatted by ExceptionFormat.
 */
using System;
using System.Collections.Generic;

namespace sal.code
{
    public class ScheduleTaskCodeModel
    {
        static ScheduleTaskCodeModel _StaticModel = null;
        private Dictionary<String, Code> _Codes;

        public static ScheduleTaskCodeModel Model
        {
            get
            {
                if (_StaticModel == null)
                {
                    _StaticModel = new ScheduleTaskCodeModel();
                }
                return _StaticModel;
            }
        }

        public ScheduleTaskCodeModel()
        {
            // Descriptions such as "no duration" or "no predecessor" are text only; nothing here
            // enforces them against a task's data.
            _Codes = new Dictionary<String, Code>();

            this.Add("AC", "Activity");
            this.Add("FA", "Finish activity (no successor relationships)");
            this.Add("MS", "Milestone (no duration)");
            this.Add("HAM", "Hammock");
            this.Add("SA", "Start activity (no predecessor)");
            this.Add("SUM", "Summary task");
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
                // The caller sees a plain System.Exception, so a catch cannot be narrowed to a
                // more specific exception type for this case.
                throw new Exception(new ExceptionFormat(typeName, methodName, message).Message);
            }

            _Codes.TryGetValue(aCode, out foundCode);
            return foundCode;
        }        
    }
}
