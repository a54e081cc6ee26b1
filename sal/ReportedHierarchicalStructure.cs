/*
 * Holds an ID, a name, a structure type code and a Set of ComponentReportingDataNode entries as
 * read/write references, none created by default.
 */
using System;

namespace sal
{
    public class ReportedHierarchicalStructure
    {
        private ID _ID;
        private Name _Name;
        private ReportedHierarchicalStructureTypeCode _TypeCode;
        /// <summary>
        /// Nodes are kept flat in insertion order. Hierarchy exists only through each node's level
        /// number, and nothing here checks that levels nest.
        /// </summary>
        private Set<ComponentReportingDataNode> _Nodes;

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

        public ReportedHierarchicalStructureTypeCode TypeCode
        {
            get { return _TypeCode; }
            set { _TypeCode = value; }
        }

        public Set<ComponentReportingDataNode> Nodes
        {
            get { return _Nodes; }
            set { _Nodes = value; }
        }
    }
}
