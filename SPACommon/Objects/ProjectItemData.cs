namespace SPACommon.Objects
{
    /// <summary>
    /// One schedule handed to a task provider.
    /// </summary>
    public class ProjectItemData
    {
        /// <summary>
        /// The schedule's file name
        /// </summary>
        public string FileName { get; set; }
    }
}
