/*
 * Maps a source field to a destination field for the provider identified by ProviderId;
 * FieldMapManager serializes lists of these to XML and indexes them by SourceField.FieldName.
 */
using System.Xml.Serialization;

namespace FieldCommon
{
    public class FieldMapOld
    {

        private FieldDefinition sourceField;
        public FieldDefinition SourceField
        {
            get { return sourceField; }
            set { sourceField = value;}
        }
        private FieldDefinition destinationField;
        public FieldDefinition DestinationField
        {
            get { return destinationField; }
            set { destinationField = value;}
        }

        private string providerId;
        public string ProviderId
        {
            get { return providerId; }
            set { providerId = value; }
        }

        public FieldMapOld()
        {
        }
    }
}
