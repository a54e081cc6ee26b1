/*
 * Pairs a code string with its description, both fixed at construction, and orders codes by the
 * code string alone, ignoring descriptions.
 */
using System;

namespace sal.code
{
    public class Code : IComparable
    {
        private string _Value;
        private string _Description;

        public Code(string aValue, string aDescription)
        {
            _Value = aValue;
            _Description = aDescription;
        }

        /// <summary>
        /// Throws for null or any non-Code argument. string.CompareTo is culture-sensitive, so this
        /// order can differ from ordinal order, and a null _Value on this side throws
        /// NullReferenceException.
        /// </summary>
        int IComparable.CompareTo(Object aObject)
        {
            if (!(aObject is Code))
            {
                String zClassName = GetType().FullName;
                String zMethodName = "CompareTo(aObject)";
                String zExceptionMessage = String.Format("{0} is not a code.", aObject);
                Exception zException = new Exception(new ExceptionFormat(zClassName, zMethodName, zExceptionMessage).Message);
                throw zException;
            }

            Code lCode = (Code)aObject;

            return _Value.CompareTo(lCode._Value);
        }

        public String Value
        {
            get { return _Value; }
        }

        public String Description
        {
            get { return _Description; }
        }
    }

}
