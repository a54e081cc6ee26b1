/*
 * Holds an ID, the contained progress-monitored project and the identified contractor party as
 * three independent read/write references. None is initialized or validated, so consumers must
 * allow for null in each.
 */
namespace sal
{
    public class ProgressMonitoredContract
    {
        private ID _ID;
        private ContainedProgressMonitoredProject _ContainedProgressMonitoredProject;
        private IdentifiedContractorParty _IdentifiedContractorParty;

        public ID ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public ContainedProgressMonitoredProject ContainedProgressMonitoredProject
        {
            get { return _ContainedProgressMonitoredProject; }
            set { _ContainedProgressMonitoredProject = value; }
        }

        public IdentifiedContractorParty IdentifiedContractorParty
        {
            get { return _IdentifiedContractorParty; }
            set { _IdentifiedContractorParty = value; }
        }
    }
}
