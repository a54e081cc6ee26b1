/*
 * Pairs a quantity with the duration unit it is measured in; both properties store whatever is
 * assigned, unchecked.
 */
namespace sal {
    public class AvailabilityQuantity {
        private Quantity _Quantity;
        private DurationMeasure _UnitCode;

        public Quantity Quantity {
            get { return _Quantity; }
            set { _Quantity = value; }
        }

        public DurationMeasure UnitCode {
            get { return _UnitCode; }
            set { _UnitCode = value; }
        }
    }
}
