/*
 * Pairs an integer float amount with a duration unit code that was validated when it was built.
 * For example, value 3 with unit HUR reads as three of the unit described as "Hour".
 */
namespace sal
{
    public class TotalFloatDurationMeasure
    {
        private TotalFloatDurationMeasureValue _Value;
        private DurationMeasureCode _UnitCode;

        public TotalFloatDurationMeasureValue Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        public DurationMeasureCode UnitCode
        {
            get { return _UnitCode; }
            set {  _UnitCode = value; }
        }
    }
}
