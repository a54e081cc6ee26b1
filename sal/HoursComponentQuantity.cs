/*
 * Immutable 32-bit integer count of hours, fixed at construction; negatives are accepted as given.
 */
using System;

namespace sal {
    public class HoursComponentQuantity {
        private System.Int32 _Value;

        public HoursComponentQuantity(System.Int32 aValue) {
            _Value = aValue;
        }

        public System.Int32 Value {
            get { return _Value; }
        }
    }
}
