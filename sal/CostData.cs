/*
 * Aggregates a cost report document, a reported hierarchical structure, a progress-monitored
 * contract and a Set of ProjectCost entries behind plain read/write properties. Nothing is created
 * by default, so each member is null until assigned.
 */
namespace sal
{
    public class CostData
    {
        private CostReportDocument _CostReportDocument;
        private ReportedHierarchicalStructure _ReportedHierarchicalStructure;
        private ProgressMonitoredContract _ProgressMonitoredContract;
        /// <summary>
        /// Set rejects a duplicate ProjectCost in Add, judged by the element's equality.
        /// </summary>
        private Set<ProjectCost> _ProjectCosts;

        public CostReportDocument CostReportDocument
        {
            get { return _CostReportDocument; }
            set { _CostReportDocument = value; }
        }

        public ReportedHierarchicalStructure ReportedHierarchicalStructure
        {
            get { return _ReportedHierarchicalStructure; }
            set { _ReportedHierarchicalStructure = value; }
        }

        public ProgressMonitoredContract ProgressMonitoredContract
        {
            get { return _ProgressMonitoredContract; }
            set { _ProgressMonitoredContract = value; }
        }

        public Set<ProjectCost> ProjectCosts
        {
            get { return _ProjectCosts; }
            set { _ProjectCosts = value; }
        }
    }
}
