/*
 * Duration unit code that exists only for codes listed in DurationMeasureCodeModel; Value and
 * Description come from the matched entry.
 */
using System;
using sal.code;

namespace sal {
    public class DurationMeasureCode {
        private code.Code _Code;

        public DurationMeasureCode(String aValue) {
            // Throws for unlisted or differently cased input, for example "hur" instead of "HUR".
            _Code = DurationMeasureCodeModel.Model.Validate(aValue);
        }

        /// <summary>
        /// Serialized string
        /// </summary>
        public String Value {
            get { return _Code.Value; }
        }

        public String Description {
            get { return _Code.Description; }
        }
    }
}
