using System.Collections.Generic;
using SPACommon.Objects;

namespace SPAInternal.Objects
{
    /// <summary>
    /// A set of schedules read through one task provider
    /// </summary>
    public class ProjectSetItem
    {
        /// <summary>
        /// Id of the task provider that reads the schedules
        /// </summary>
        public string TaskProviderId { get; set; }

        /// <summary>
        /// The schedules of the set
        /// </summary>
        public List<ProjectFileItem> ProjectFiles { get; set; }
    }

    /// <summary>
    /// One schedule of a set
    /// </summary>
    public class ProjectFileItem
    {
        /// <summary>
        /// The schedule's file name
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Creates the data that hands the schedule to its task provider.
        /// </summary>
        public ProjectItemData CreateProjectItemData()
        {
            // Only the file name is passed on, in a new object on each call. ProjectFiles on the
            // set stays null until assigned, and TaskAbstracter enumerates it.
            return new ProjectItemData { FileName = FileName };
        }
    }
}
