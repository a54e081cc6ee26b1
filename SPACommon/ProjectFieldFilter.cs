namespace SPACommon
{
    /// <summary>
    /// Project Field Filter to use when getting project field list from a provider
    /// </summary>
    public enum ProjectFieldFilter
    {
        /// <summary>
        /// Return all fields
        /// </summary>
        AllFields = 0,
        /// <summary>
        /// Return all fields that are project level fields (as defined by the provider itself)
        /// </summary>
        ProjectFields = 1,
        /// <summary>
        /// Return all fields that are defined as user fields (as defined by the provider itself)
        /// </summary>
        UserFields = 2,
        /// <summary>
        /// Return all fields of the double type
        /// </summary>
        DoubleFields = 4,
        /// <summary>
        /// Return all fields of the integer type
        /// </summary>
        IntegerFields = 8,
        /// <summary>
        /// Return all fields of the Boolean type
        /// </summary>
        BoolFields = 16,
        /// <summary>
        /// Return all fields that are string type
        /// </summary>
        StringFields = 32
    }
}
