/*
 * Pairs a total duration value with a DurationMeasureCode unit as two settable references. Neither
 * is required, and no unit conversion happens here.
 */
namespace sal
{
    public class TotalDurationMeasure
    {
        private TotalDurationMeasureValue _Value;
        private DurationMeasureCode _UnitCode;

        public TotalDurationMeasureValue Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        public DurationMeasureCode UnitCode
        {
            get { return _UnitCode; }
            set { _UnitCode = value; }
        }
    }
}
