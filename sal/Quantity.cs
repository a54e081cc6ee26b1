/*
 * Immutable quantity kept as an unparsed string, fixed in the constructor.
 */
using System;

namespace sal {
    public class Quantity {
        private String _Value;

        public Quantity(String aValue) {
            _Value = aValue;
        }

        public String Value {
            get { return _Value; }
        }
    }
}
