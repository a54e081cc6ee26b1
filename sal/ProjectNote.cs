/*
 * Mutable note with identifier, name and text content; each part is stored as assigned and may be
 * left unset.
 */
namespace sal {
    public class ProjectNote {
        private ID _ID;
        private Name _Name;
        private Content _Content;

        public ID ID {
            get { return _ID; }
            set { _ID = value; }
        }

        public Name Name {
            get { return _Name; }
            set { _Name = value; }
        }

        public Content Content {
            get { return _Content; }
            set { _Content = value; }
        }
    }
}
