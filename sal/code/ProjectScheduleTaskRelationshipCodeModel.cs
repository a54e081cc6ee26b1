/*
 * Fixed lookup of the four task relationship codes F2F, F2S, S2F and S2S to their descriptions,
 * built once through the lazily created shared Model. Validate returns the stored Code for a
 * listed key and otherwise throws an Exception formatted by ExceptionFormat.
 */
using System;
using System.Collections.Generic;

namespace sal.code
{
    public class ProjectScheduleTaskRelationshipCodeModel
    {
        /// <summary>
        /// Null until Model is first read; afterwards every read of Model returns this one
        /// instance.
        /// </summary>
        static ProjectScheduleTaskRelationshipCodeModel _StaticModel = null;
        private Dictionary<String, Code> _Codes;

        public static ProjectScheduleTaskRelationshipCodeModel Model
        {
            get
            {
                if (_StaticModel == null)
                {
                    _StaticModel = new ProjectScheduleTaskRelationshipCodeModel();
                }
                return _StaticModel;
            }
        }

        public ProjectScheduleTaskRelationshipCodeModel()
        {
            _Codes = new Dictionary<String, Code>();

            this.Add("F2F", "Finish to finish");
            this.Add("F2S", "Finish to start");
            this.Add("S2F", "Start to finish");
            this.Add("S2S", "Start to start");
        }

        private void Add(String aCode, String aDescription)
        {
            _Codes.Add(aCode, new Code(aCode, aDescription));
        }
        
        public Code Validate(String aCode)
        {
            Code foundCode = null;
            // The check and the fetch are two lookups; the TryGetValue below cannot miss, because
            // a missing key has already thrown here.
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
