/*
 * Builds a uniform error message from a type name, a method name and message text, as the code
 * models do before throwing.
 */
using System;

namespace sal
{
    public class ExceptionFormat
    {
        private String _TypeName;
        private String _MethodName;
        private String _Message;

        public ExceptionFormat(String aTypeName, String aMethodName, String aMessage)
        {
            _TypeName = aTypeName;
            _MethodName = aMethodName;
            _Message = aMessage;
        }

        public String Message
        {
            get 
            {
                // For ("sal.X", "Go", "bad") this gives "sal.X.Go: bad"; a null part becomes empty
                // text.
                return String.Format("{0}.{1}: {2}", _TypeName, _MethodName, _Message); 
            }
        }
    }


}
