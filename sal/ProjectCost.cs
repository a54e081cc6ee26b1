/*
 * Describes one cost entry as plain settable references with no defaults. It holds an ID and name,
 * management and reporting type codes, an amount, hour and equivalent-heads quantities, the
 * included resource and the reporting period.
 */
namespace sal
{
    public class ProjectCost
    {
        private ID _ID;
        private Name _Name;
        /// <summary>
        /// A CostManagementTypeCode holds only ACP, BCP, BCS or EST, because its constructor
        /// rejects every other string.
        /// </summary>
        private CostManagementTypeCode _CostManagementTypeCode;
        /// <summary>
        /// Reporting codes are checked against a separate list (DIR, FEE, GA, LAB, MAT, TOT, ZZZ).
        /// A LAB here and a LAB in a cost category are therefore distinct Code objects from
        /// different models.
        /// </summary>
        private CostReportingTypeCode _CostReportingTypeCode;
        /// <summary>
        /// The amount is an int, so fractional amounts cannot be represented, and nothing links it
        /// to the hour or head quantities.
        /// </summary>
        private ComponentAmount _ComponentAmount;
        private HoursComponentQuantity _HoursComponentQuantity;
        private EquivalentHeadsComponentQuantity _EquivalentHeadsComponentQuantity;
        private IncludedProjectResource _IncludedProjectResource;
        private ReportingProjectPeriod _ReportingProjectPeriod;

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

        public CostManagementTypeCode CostManagementTypeCode
        {
            get { return _CostManagementTypeCode; }
            set { _CostManagementTypeCode = value; }
        }

        public CostReportingTypeCode CostReportingTypeCode
        {
            get { return _CostReportingTypeCode; }
            set { _CostReportingTypeCode = value; }
        }

        public ComponentAmount ComponentAmount
        {
            get { return _ComponentAmount; }
            set { _ComponentAmount = value; }
        }

        public HoursComponentQuantity HoursComponentQuantity
        {
            get { return _HoursComponentQuantity; }
            set { _HoursComponentQuantity = value; }
        }

        public EquivalentHeadsComponentQuantity EquivalentHeadsComponentQuantity
        {
            get { return _EquivalentHeadsComponentQuantity; }
            set { _EquivalentHeadsComponentQuantity = value; }
        }

        public IncludedProjectResource IncludedProjectResource
        {
            get { return _IncludedProjectResource; }
            set { _IncludedProjectResource = value; }
        }

        public ReportingProjectPeriod ReportingProjectPeriod
        {
            get { return _ReportingProjectPeriod; }
            set { _ReportingProjectPeriod = value; }
        }
    }
}
