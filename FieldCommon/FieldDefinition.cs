/*
 * Plain data record describing one field: its display name, its value type from FieldMapType, and
 * an identifier that FieldItemManager matches in GetFieldItemById. The public parameterless
 * constructor and settable properties let XmlSerializer build instances and round-trip them.
 */
using System.Xml.Serialization;

namespace FieldCommon
{
    public class FieldDefinition
    {
        private string fieldName;
        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value; }
        }
        private FieldMapType fieldType;
        public FieldMapType FieldType
        {
            get { return fieldType; }
            set { fieldType = value; }
        }
        
        private string fieldId;
        public string FieldId
        {
            get { return fieldId; }
            set { fieldId = value; }
        }

        public FieldDefinition()
        {
        }

        public FieldDefinition(string fieldName ,FieldMapType fieldType, string fieldId)
        {
            this.fieldName = fieldName;
            this.fieldType = fieldType;
            this.fieldId = fieldId;
        }
    }
}
