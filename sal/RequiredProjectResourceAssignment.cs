/*
 * Links an assignment ID with a cost management code, a duration-based indicator, an hour
 * quantity, an allocated period and an allocated resource, all held as plain settable references.
 */
namespace sal
{
    public class RequiredProjectResourceAssignment
    {
        private ID _ID;
        /// <summary>
        /// The field and property are named CostManagementCode but hold a CostManagementTypeCode,
        /// which already limits the value to ACP, BCP, BCS or EST.
        /// </summary>
        private CostManagementTypeCode _CostManagementCode;
        private DurationBasedIndicator _DurationBasedIndicator;
        private HourResourceQuantity _HourResourceQuantity;
        private AllocatedProjectPeriod _AllocatedProjectPeriod;
        /// <summary>
        /// The allocated resource carries its own availability period, separate from
        /// AllocatedProjectPeriod above; nothing compares the two.
        /// </summary>
        private AllocatedProjectResource _AllocatedProjectResource;

        public ID ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public CostManagementTypeCode CostManagementCode
        {
            get { return _CostManagementCode; }
            set { _CostManagementCode = value; }
        }

        public DurationBasedIndicator DurationBasedIndicator
        {
            get { return _DurationBasedIndicator; }
            set { _DurationBasedIndicator = value; }
        }

        public HourResourceQuantity HourResourceQuantity
        {
            get { return _HourResourceQuantity; }
            set { _HourResourceQuantity = value; }
        }

        public AllocatedProjectPeriod AllocatedProjectPeriod
        {
            get { return _AllocatedProjectPeriod; }
            set { _AllocatedProjectPeriod = value; }
        }

        public AllocatedProjectResource AllocatedProjectResource
        {
            get { return _AllocatedProjectResource; }
            set { _AllocatedProjectResource = value; }
        }
    }
}
