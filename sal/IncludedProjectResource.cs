/*
 * Holds an ID, a cost category code, a unit cost measure code, a unit cost amount and an
 * availability period as settable references, with no defaults or cross-checks.
 */
namespace sal
{
    public class IncludedProjectResource
    {
        private ID _ID;
        /// <summary>
        /// A CostCategoryCode already passed the category model check when it was constructed, so
        /// only LAB, MAT, ODC or SBC can appear here.
        /// </summary>
        private CostCategoryCode _CostCategoryCode;
        /// <summary>
        /// UnitCostMeasureCode accepts any string, so unlike the category, this value is unchecked.
        /// </summary>
        private UnitCostMeasureCode _UnitCostMeasureCode;
        private UnitCostAmount _UnitCostAmount;
        private AvailabilityProjectPeriod _AvailabilityProjectPeriod;

        public ID ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public CostCategoryCode CostCategoryCode
        {
            get { return _CostCategoryCode; }
            set { _CostCategoryCode = value; }
        }

        public UnitCostMeasureCode UnitCostMeasureCode
        {
            get { return _UnitCostMeasureCode; }
            set { _UnitCostMeasureCode = value; }
        }

        public UnitCostAmount UnitCostAmount
        {
            get { return _UnitCostAmount; }
            set { _UnitCostAmount = value; }
        }

        public AvailabilityProjectPeriod AvailabilityProjectPeriod
        {
            get { return _AvailabilityProjectPeriod; }
            set { _AvailabilityProjectPeriod = value; }
        }
    }
}
