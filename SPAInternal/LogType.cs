namespace SPAInternal
{
    /// <summary>
    /// Type of a log line, from the least to the most severe. A log writes the lines of its own type and above.
    /// </summary>
    public enum LogType
    {
        /// <summary>
        /// Everything
        /// </summary>
        File,
        /// <summary>
        /// Detailed tracing
        /// </summary>
        Verbose,
        /// <summary>
        /// Debugging information
        /// </summary>
        Debug,
        /// <summary>
        /// Warnings
        /// </summary>
        WARN,
        /// <summary>
        /// Errors
        /// </summary>
        Error
    }
}
