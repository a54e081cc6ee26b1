/*
 * Simple pair naming a field and the field it maps to.
 */
namespace FieldCommon
{
    public class FieldMap
    {
        public string FieldName {set; get;}
        public string MappedField { set; get; }

        public FieldMap()
        {
        }
    }
}
