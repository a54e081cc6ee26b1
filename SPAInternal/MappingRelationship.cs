namespace SPAInternal
{
    /// <summary>
    /// How Level of Effort tasks are identified in a schedule
    /// </summary>
    public enum MappingRelationship
    {
        /// <summary>
        /// LOE tasks are not identified
        /// </summary>
        None,
        /// <summary>
        /// LOE tasks are the tasks a filter shows
        /// </summary>
        Filter,
        /// <summary>
        /// LOE tasks are marked with a flag field
        /// </summary>
        CustomBoolField,
        /// <summary>
        /// LOE tasks have a value in a text field
        /// </summary>
        CustomStringField
    }
}
