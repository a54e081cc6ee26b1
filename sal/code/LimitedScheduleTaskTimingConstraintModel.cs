/*
 * Fixed lookup of the six timing-constraint codes, such as SNET or MFON, to their descriptions,
 * reached through a lazily created shared Model. Validate returns the stored Code for a listed key
 * and throws an Exception formatted by ExceptionFormat for anything else.
 */
using System;
using System.Collections.Generic;

namespace sal.code
{
    public class LimitedScheduleTaskTimingConstraintModel
    {
        static LimitedScheduleTaskTimingConstraintModel _StaticModel = null;
        private Dictionary<String, Code> _Codes;

        public static LimitedScheduleTaskTimingConstraintModel Model
        {
            get
            {
                if (_StaticModel == null)
                {
                    _StaticModel = new LimitedScheduleTaskTimingConstraintModel();
                }
                return _StaticModel;
            }
        }

        public LimitedScheduleTaskTimingConstraintModel()
        {
            // Only these keys pass Validate, so "SNET " with a trailing space, or "snet", is not a
            // key and throws.
            _Codes = new Dictionary<String, Code>();

            this.Add("SNET", "Start no earlier than");
            this.Add("SNLT", "Start no later than");
            this.Add("FNET", "Finish no earlier than");
            this.Add("FNLT", "Finish no later than");
            this.Add("MSON", "Must start on given date");
            this.Add("MFON", "Must finish on given date");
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
                // For input "ABC" the message reads
                // "sal.code.LimitedScheduleTaskTimingConstraintModel.Validate(aValue): ABC is not
                // a valid code."
                throw new Exception(new ExceptionFormat(typeName, methodName, message).Message);
            }

            _Codes.TryGetValue(aCode, out foundCode);
            return foundCode;
        }
    }
}
