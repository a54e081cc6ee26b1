/*
 * Mutable holder whose only content is a duration measure, stored as assigned.
 */
namespace sal {
    public class EffectiveProjectPeriod {
        private DurationMeasure _DurationMeasure;

        public DurationMeasure DurationMeasure {
            get { return _DurationMeasure; }
            set { _DurationMeasure = value; }
        }
    }
}
