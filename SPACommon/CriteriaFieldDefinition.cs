namespace SPACommon
{
    /// <summary>
    /// A custom field a task provider offers
    /// </summary>
    public class CriteriaFieldDefinition
    {
        /// <summary>
        /// Name of the field
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Kind of value the field holds
        /// </summary>
        public CriteriaInputType InputType { get; set; }
    }
}
