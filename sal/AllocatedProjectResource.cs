/*
 * Groups a resource's identifier, name, plan measure type, unit cost amount and measure code, cost
 * category and availability period as settable references. Every property passes straight through
 * to its field with no validation or default, so unset members stay null.
 */
namespace sal
{
    public class AllocatedProjectResource
    {
        private ID _ID;
        private Name _Name;
        /// <summary>
        /// Any checking of this value happened when the PlanMeasureTypeCode was constructed, not
        /// when it is assigned here.
        /// </summary>
        private PlanMeasureTypeCode _PlanMeasureTypeCode;
        private UnitCostAmount _UnitCostAmount;
        private UnitCostMeasureCode _UnitCostMeasureCode;
        /// <summary>
        /// A CostCategoryCode can exist only for LAB, MAT, ODC or SBC, because its constructor
        /// throws for any other string.
        /// </summary>
        private CostCategoryCode _CostCategoryCode;
        private AvailabilityProjectPeriod _AvailabilityProjectPeriod;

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

        public PlanMeasureTypeCode PlanMeasureTypeCode
        {
            get { return _PlanMeasureTypeCode; }
            set { _PlanMeasureTypeCode = value; }
        }

        public UnitCostAmount UnitCostAmount
        {
            get { return _UnitCostAmount; }
            set { _UnitCostAmount = value; }
        }

        public UnitCostMeasureCode UnitCostMeasureCode
        {
            get { return _UnitCostMeasureCode; }
            set { _UnitCostMeasureCode = value; }
        }

        public CostCategoryCode CostCategoryCode
        {
            get { return _CostCategoryCode; }
            set { _CostCategoryCode = value; }
        }

        public AvailabilityProjectPeriod AvailabilityProjectPeriod
        {
            get { return _AvailabilityProjectPeriod; }
            set { _AvailabilityProjectPeriod = value; }
        }
    }
}
