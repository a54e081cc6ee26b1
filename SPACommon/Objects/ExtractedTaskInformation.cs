namespace SPACommon.Objects
{
    /// <summary>
    /// The key of one schedule's list of extracted tasks
    /// </summary>
    public class ExtractedTaskInformation
    {
        /// <summary>
        /// The file name of the schedule the tasks come from
        /// </summary>
        public string FileName { get; set; }
    }
}
