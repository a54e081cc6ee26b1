using Microsoft.Office.Interop.MSProject;

namespace pculib
{
    /// <summary>
    /// Reaches Microsoft Project
    /// </summary>
    public class PCUtil
    {
        /// <summary>
        /// Gets the running Microsoft Project.
        /// </summary>
        public Application LaunchProject()
        {
            // If Project's COM class is not registered, this throws a COMException.
            return new Application();
        }
    }
}
