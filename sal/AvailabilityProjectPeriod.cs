/*
 * Holds a start, an end and a duration measure as independent settable references. No member
 * derives the duration from the dates or checks that the three agree.
 */
namespace sal
{
    public class AvailabilityProjectPeriod
    {
        private StartDateTime _StartDateTime;
        private EndDateTime _EndDateTime;
        private DurationMeasure _DurationMeasure;

        public DurationMeasure DurationMeasure
        {
            get { return _DurationMeasure; }
            set { _DurationMeasure = value; }
        }

        public StartDateTime StartDateTime
        {
            get { return _StartDateTime; }
            set { _StartDateTime = value; }
        }

        public EndDateTime EndDateTime
        {
            get { return _EndDateTime; }
            set { _EndDateTime = value; }
        }
    }
}
