using System.Collections.Generic;

namespace SPAInternal.Objects
{
    /// <summary>
    /// A tool's history list, saved in the tool's settings
    /// </summary>
    public class ProjectHistoryList
    {
        /// <summary>
        /// Initializes a new instance of the ProjectHistoryList class.
        /// </summary>
        public ProjectHistoryList()
        {
            // Starts empty rather than null, so items can be added at once.
            HistoryItems = new List<ProjectHistoryItem>();
        }

        /// <summary>
        /// The schedules, the most recent first
        /// </summary>
        public List<ProjectHistoryItem> HistoryItems { get; set; }
    }
}
