/*
 * Describes one node through plain settable properties with no validation: an ID, name,
 * hierarchical level, cross-reference and control-account references, plus a Set of associated
 * cost IDs.
 */
namespace sal
{
    public class ComponentReportingDataNode
    {
        private ID _ID;
        private Name _Name;
        /// <summary>
        /// The level is a bare int; nothing here ties it to a parent node or checks it against
        /// other nodes.
        /// </summary>
        private HierarchicalLevelNumeric _HierarchicalLevelNumeric;
        private CrossReferenceID _CrossReferenceID;
        private ControlAccountID _ControlAccountID;
        /// <summary>
        /// This Set is null until assigned, so a caller must create one before adding. Set.Add
        /// throws if an ID already present by the element's equality is added again.
        /// </summary>
        private Set<AssociatedCostID> _AssociatedCostIDs;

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

        public HierarchicalLevelNumeric HierarchicalLevelNumeric
        {
            get { return _HierarchicalLevelNumeric; }
            set { _HierarchicalLevelNumeric = value; }
        }

        public CrossReferenceID CrossReferenceID
        {
            get { return _CrossReferenceID; }
            set { _CrossReferenceID = value; }
        }

        public ControlAccountID ControlAccountID
        {
            get { return _ControlAccountID; }
            set { _ControlAccountID = value; }
        }

        public Set<AssociatedCostID> AssociatedCostIDs
        {
            get { return _AssociatedCostIDs; }
            set { _AssociatedCostIDs = value; }
        }
    }
}
