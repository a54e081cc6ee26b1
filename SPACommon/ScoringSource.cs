namespace SPACommon
{
    /// <summary>
    /// Defines where a scoring rule gets its filter from
    /// </summary>
    public enum ScoringSource
    {
        /// <summary>
        /// Use just the criteria definition for the scorecard, not a filter
        /// </summary>
        ProjectFile = 0,
        /// <summary>
        /// Use a filter from the Belrovel filter library
        /// </summary>
        BelrovelLibrary = 1,
        /// <summary>
        /// Use a custom filter object that allows more than just criteria based filtering
        /// </summary>
        CustomSPAFilters = 2,
    }
}
