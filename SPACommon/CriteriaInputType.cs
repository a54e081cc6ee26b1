namespace SPACommon
{
    /// <summary>
    /// Kind of value a criteria field holds
    /// </summary>
    public enum CriteriaInputType
    {
        /// <summary>
        /// Text
        /// </summary>
        String,
        /// <summary>
        /// Yes or no
        /// </summary>
        Boolean
    }
}
