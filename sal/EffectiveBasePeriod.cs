/*
 * Holds start and end references as independent read/write properties; either may be null, and
 * their order is not enforced.
 */
namespace sal
{
    public class EffectiveBasePeriod
    {
        private StartDateTime _StartDateTime;
        private EndDateTime _EndDateTime;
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
