/*
 * Pairs a duration code with a duration value as two separately settable references; nothing
 * checks that both are set or that they match.
 */
namespace sal
{
    public class DurationMeasure
    {
        private DurationMeasureCode _DurationMeasureCode;
        private DurationMeasureValue _DurationMeasureValue;

        public DurationMeasureCode DurationMeasureCode
        {
            get { return _DurationMeasureCode; }
            set { _DurationMeasureCode = value; }
        }

        public DurationMeasureValue DurationMeasureValue
        {
            get { return _DurationMeasureValue; }
            set { _DurationMeasureValue = value; }
        }
    }
}
