using System;
using SAL;

namespace SPACommon
{
    /// <summary>
    /// Reads the values of criteria fields from tasks
    /// </summary>
    public class CriteriaUtils
    {
        /// <summary>
        /// Gets the task's value of a field; a field the task has no value for reads as empty.
        /// </summary>
        /// <param name="field">The field to read</param>
        /// <param name="task">The task to read it from</param>
        /// <param name="numericValue">The numeric value (0 for text and flag fields)</param>
        /// <param name="stringValue">The value as text</param>
        /// <param name="booleanValue">True when the value is "Yes"</param>
        /// <param name="intValue">The integer value (0 for text and flag fields)</param>
        /// <param name="dateValue">The date value (DateTime.MinValue for text and flag fields)</param>
        public void GetFieldValue(CriteriaFieldType field, IBelrovelTask task, out double numericValue, out string stringValue, out bool booleanValue, out int intValue, out DateTime dateValue)
        {
            string value;
            // The enum name is the dictionary key. When the key is absent, TryGetValue leaves
            // value null, and the next line turns null into empty.
            task.CustomFieldValues.TryGetValue(field.ToString(), out value);
            stringValue = value ?? string.Empty;
            // This is an exact, case-sensitive comparison, so "yes" or "True" reads as false.
            booleanValue = stringValue == "Yes";
            // Criteria fields are only flags and text, so these values always stay at their
            // defaults.
            numericValue = 0.0;
            intValue = 0;
            dateValue = DateTime.MinValue;
        }
    }
}
