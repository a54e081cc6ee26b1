/*
 * Gathers a standard report document, a progress-monitored project, a software configuration and
 * four Set collections behind plain read/write properties. The four Sets hold tasks, resources,
 * task relationships and notes. No collection is created here, so each Set is null until a caller
 * assigns one, and nothing checks that relationships refer to tasks in the same schedule.
 */
namespace sal
{
    public class NetworkSchedule
    {
        private StandardReportDocument _StandardReportDocument;
        private ProgressMonitoredProject _ProgressMonitoredProject;
        /// <summary>
        /// Set keeps insertion order and makes Add throw on a task already present by equality, so
        /// the same task cannot be listed twice through Add.
        /// </summary>
        private Set<ProjectScheduleTask> _ProjectScheduleTasks;
        private Set<ProjectResource> _ProjectResources;
        private Set<ProjectScheduleTaskRelationship> _ProjectScheduleTaskRelationships;
        private ProjectSoftwareConfiguration _ProjectSoftwareConfiguration;
        private Set<ProjectNote> _ProjectNotes;

        public StandardReportDocument StandardReportDocument
        {
            get { return _StandardReportDocument; }
            set { _StandardReportDocument = value; }
        }

        public ProgressMonitoredProject ProgressMonitoredProject
        {
            get { return _ProgressMonitoredProject; }
            set { _ProgressMonitoredProject = value; }
        }

        public Set<ProjectScheduleTask> ProjectScheduleTasks
        {
            get { return _ProjectScheduleTasks; }
            set { _ProjectScheduleTasks = value; }
        }

        public Set<ProjectResource> ProjectResources
        {
            get { return _ProjectResources; }
            set { _ProjectResources = value; }
        }

        public Set<ProjectScheduleTaskRelationship> ProjectScheduleTaskRelationships
        {
            get { return _ProjectScheduleTaskRelationships; }
            set { _ProjectScheduleTaskRelationships = value; }
        }

        public ProjectSoftwareConfiguration ProjectSoftwareConfiguration
        {
            get { return _ProjectSoftwareConfiguration; }
            set { _ProjectSoftwareConfiguration = value; }
        }

        public Set<ProjectNote> ProjectNotes
        {
            get { return _ProjectNotes; }
            set { _ProjectNotes = value; }
        }
    }
}
