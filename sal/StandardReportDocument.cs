/*
 * Mutable header for a report document, holding its creation time, description and effective
 * period. Description is the same immutable wrapper that tasks and projects use, and nothing is
 * validated on assignment.
 */
namespace sal {
    public class StandardReportDocument {
        private CreationDateTime _CreationDateTime;
        private Description _Description;
        private EffectiveBasePeriod _EffectiveBasePeriod;

        public CreationDateTime CreationDateTime {
            get { return _CreationDateTime; }
            set { _CreationDateTime = value; }
        }

        public Description Description {
            get { return _Description; }
            set { _Description = value; }
        }

        public EffectiveBasePeriod EffectiveBasePeriod {
            get { return _EffectiveBasePeriod; }
            set { _EffectiveBasePeriod = value; }
        }
    }
}
