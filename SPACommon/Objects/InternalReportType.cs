namespace SPACommon.Objects
{
    /// <summary>
    /// Defines the type of report to render
    /// </summary>
    public enum InternalReportType
    {
        /// <summary>
        /// Simple List of tasks and scores
        /// </summary>
        [EnumDescription("Simple List")]
        SimpleList = 0,
        /// <summary>
        /// Matrix report with each project as a column
        /// </summary>
        [EnumDescription("Matrix")]
        Matrix = 1,
        /// <summary>
        /// Compares each project to each other one
        /// </summary>
        [EnumDescription("Comparison")]
        Comparison = 2
    }
}
