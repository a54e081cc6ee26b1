/*
 * Mutable holder whose only content is a SoftwareName, stored as assigned.
 */
namespace sal
{
    public class ProjectSoftwareConfiguration
    {
        private SoftwareName _SoftwareName;
        
        public SoftwareName SoftwareName
        {
            get { return _SoftwareName; }
            set { _SoftwareName = value; }
        }
    }
}
