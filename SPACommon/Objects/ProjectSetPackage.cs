using System.Collections.Generic;

namespace SPACommon.Objects
{
    /// <summary>
    /// The schedules handed to a task provider's ConvertTasks
    /// </summary>
    public class ProjectSetPackage
    {
        /// <summary>
        /// The schedules to convert
        /// </summary>
        public List<ProjectItemData> Projects { get; set; }
    }
}
