namespace SPACommon
{
    /// <summary>
    /// The custom fields of a task that criteria can read
    /// </summary>
    public enum CriteriaFieldType
    {
        /// <summary>
        /// These names must match the keys of a task's CustomFieldValues, because CriteriaUtils
        /// looks fields up by their enum name.
        /// </summary>
        Flag1, Flag2, Flag3, Flag4, Flag5, Flag6, Flag7, Flag8, Flag9, Flag10,
        Flag11, Flag12, Flag13, Flag14, Flag15, Flag16, Flag17, Flag18, Flag19, Flag20,
        Text1, Text2, Text3, Text4, Text5, Text6, Text7, Text8, Text9, Text10,
        Text11, Text12, Text13, Text14, Text15, Text16, Text17, Text18, Text19, Text20,
        Text21, Text22, Text23, Text24, Text25, Text26, Text27, Text28, Text29, Text30
    }
}
