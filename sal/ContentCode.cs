/*
 * Mutable code value annotated with the list it comes from: the identifier, agency, name and
 * version of that list. The properties are independent plain fields, so nothing ensures the code
 * value belongs to the list described, and any part may be left unset.
 */
namespace sal {
    public class ContentCode {
        private ContentCodeValue _ContentCodeValue;
        private ListID _ListID;
        private ListAgencyID _ListAgencyID;
        private ListName _ListName;
        private ListVersionID _ListVersionID;

        public ContentCodeValue ContentCodeValue {
            get { return _ContentCodeValue; }
            set { _ContentCodeValue = value; }
        }

        public ListID ListID {
            get { return _ListID; }
            set { _ListID = value; }
        }

        public ListAgencyID ListAgencyID {
            get { return _ListAgencyID; }
            set { _ListAgencyID = value; }
        }

        public ListName ListName {
            get { return _ListName; }
            set { _ListName = value; }
        }

        public ListVersionID ListVersionID {
            get { return _ListVersionID; }
            set { _ListVersionID = value; }
        }
    }
}
