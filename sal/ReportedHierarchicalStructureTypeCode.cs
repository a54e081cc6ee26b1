/*
 * Immutable type code as a raw string; unlike DurationMeasureCode, no code list is consulted.
 */
using System;

namespace sal {
    public class ReportedHierarchicalStructureTypeCode {
        private String _Value;

        public ReportedHierarchicalStructureTypeCode(String aValue) {
            _Value = aValue;
        }

        public String Value {
            get { return _Value; }
        }
    }
}
