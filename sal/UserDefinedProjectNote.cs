/*
 * Holds an ID, a name, content and a content code for one note as independent read/write
 * references. None is initialized, so each reads null until set, and no member checks that the
 * content matches its code.
 */
namespace sal
{
    public class UserDefinedProjectNote
    {
        private ID _ID;
        private Name _Name;
        private Content _Content;
        private ContentCode _ContentCode;

        public ID ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public Name Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public Content Content
        {
            get { return _Content; }
            set { _Content = value; }
        }

        public ContentCode ContentCode
        {
            get { return _ContentCode; }
            set { _ContentCode = value; }
        }
    }
}
