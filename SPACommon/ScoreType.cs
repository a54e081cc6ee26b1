namespace SPACommon
{
    /// <summary>
    /// Lists the different ways that a scorecard can score the number of
    /// tasks found across the project set
    /// </summary>
    public enum ScoreType
    {
        /// <summary>
        /// Count the tasks found for a rule
        /// </summary>
        TaskCount = 0,
        /// <summary>
        /// Count the tasks found for a rule and divide against the total task evaluated
        /// </summary>
        Percentage = 1,
        /// <summary>
        /// Count the tasks that were found for a rule against the total number found
        /// for the current project
        /// </summary>
        RawValue = 2
    }
}
