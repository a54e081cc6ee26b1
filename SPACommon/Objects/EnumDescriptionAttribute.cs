using System;

namespace SPACommon.Objects
{
    /// <summary>
    /// The display text of an enum value
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumDescriptionAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the EnumDescriptionAttribute class.
        /// </summary>
        /// <param name="description">The display text</param>
        public EnumDescriptionAttribute(string description)
        {
            // The setter is private, so the text is fixed by the attribute argument. A null
            // description stays null.
            Description = description;
        }

        /// <summary>
        /// The display text
        /// </summary>
        public string Description { get; private set; }
    }
}
