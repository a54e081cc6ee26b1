/*
 * Mutable holder naming a contractor party; the name is stored unchecked.
 */
namespace sal {
    public class IdentifiedContractorParty {
        private Name _Name;

        public Name Name {
            get { return _Name; }
            set { _Name = value; }
        }
    }
}
