/*
 * Fixed lookup of duration unit codes to their descriptions, built once and reached through the
 * lazily created shared Model instance. Validate either returns the stored Code for a listed key
 * or throws an Exception whose text is formatted by ExceptionFormat. DurationMeasureCode calls
 * Validate from its constructor.
 */
using System;
using System.Collections.Generic;

namespace sal.code
{
    public class DurationMeasureCodeModel
    {
        /// <summary>
        /// Created on the first read of Model and reused afterwards; the public constructor can
        /// still make separate instances.
        /// </summary>
        static DurationMeasureCodeModel _StaticModel = null;
        private Dictionary<String, Code> _Codes;

        public static DurationMeasureCodeModel Model
        {
            get
            {
                if (_StaticModel == null)
                {
                    _StaticModel = new DurationMeasureCodeModel();
                }
                return _StaticModel;
            }
        }

        public DurationMeasureCodeModel()
        {
            _Codes = new Dictionary<String, Code>();

            // Keys are case-sensitive under the default comparer, and Dictionary.Add throws on a
            // repeated key, so a duplicate entry here makes construction fail.
            this.Add("ANN", "Year");
            this.Add("B98", "Microsecond");
            this.Add("C26", "Millisecond");
            this.Add("C47", "Nanosecond");
            this.Add("DAD", "Ten Day");
            this.Add("DAY", "Day");
            this.Add("DEC", "Decade");
            this.Add("E49", "Working Day");
            this.Add("HT", "Half Hour");
            this.Add("HUR", "Hour");
            this.Add("MIN", "Minute");
            this.Add("MON", "Month");
            this.Add("QAN", "Quarter of a Year");
            this.Add("QH", "Quarter Hour");
            this.Add("RH", "Running or Operating Hour");
            this.Add("SAN", "Half Year");
            this.Add("SEC", "Second");
            this.Add("UD", "Tenth Minute");
            this.Add("UE", "Tenth Hour");
            this.Add("W4", "Two Week");
            this.Add("WEE", "Week");
            this.Add("WM", "Working Month");
        }

        private void Add(String aCode, String aDescription)
        {
            _Codes.Add(aCode, new Code(aCode, aDescription));
        }

        public Code Validate(String aCode)
        {
            Code foundCode = null;
            // A null input makes ContainsKey throw ArgumentNullException before the custom message
            // is built.
            if (!_Codes.ContainsKey(aCode))
            {
                String typeName = this.GetType().FullName;
                String methodName = "Validate(aValue)";
                String message = String.Format("{0} is not a valid code.", aCode);
                // For input "XYZ" the message reads
                // "sal.code.DurationMeasureCodeModel.Validate(aValue): XYZ is not a valid code."
                throw new Exception(new ExceptionFormat(typeName, methodName, message).Message);
            }

            _Codes.TryGetValue(aCode, out foundCode);
            return foundCode;
        }
    }
}
