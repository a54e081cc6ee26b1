using System;

namespace SPACommon.Objects
{
    /// <summary>
    /// Progress of a task extraction
    /// </summary>
    public class TaskExtractionArgs : EventArgs
    {
        /// <summary>
        /// True when a task has been extracted
        /// </summary>
        public bool TaskExtracted { get; set; }

        /// <summary>
        /// Text describing the progress
        /// </summary>
        public string StatusText { get; set; }
    }
}
