/*
 * Combines a name, a duration measure and start and end references as four independent properties.
 * The duration is stored, never computed from the dates, so the three may disagree.
 */
namespace sal
{
    public class ReportingProjectPeriod
    {
        private Name _Name;
        private DurationMeasure _DurationMeasure;
        private StartDateTime _StartDateTime;
        private EndDateTime _EndDateTime;

        public Name Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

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
