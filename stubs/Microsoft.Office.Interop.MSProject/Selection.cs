// Stand-in for Microsoft Project's Selection object (see Application.cs).
using System.Collections.Generic;

namespace Microsoft.Office.Interop.MSProject
{
    /// <summary>
    /// The selected rows of the active project
    /// </summary>
    public class Selection
    {
        internal Selection(List<Task> tasks)
        {
            Tasks = new Tasks(null, tasks);
        }

        /// <summary>
        /// The selected tasks
        /// </summary>
        public Tasks Tasks { get; private set; }
    }
}
