/*
 * Reads and writes a list of FieldDefinition records as an XML file and keeps the last loaded list
 * for lookups by identifier. LoadFieldItems must run before GetFieldItemById, which otherwise
 * returns null; SaveFieldItems writes only the list it is given and leaves the cached list
 * unchanged.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace FieldCommon
{
    public class FieldItemManager
    {
        /// <summary>
        /// Last list returned by LoadFieldItems; null before any load or after a missing file.
        /// </summary>
        List<FieldDefinition> fieldProperties;

        public FieldItemManager()
        {
        }

        public List<FieldDefinition> LoadFieldItems(string fileName)
        {

            TextReader textReader = null;
            try
            {
                textReader = new StreamReader(fileName);
                XmlSerializer deserializer = new XmlSerializer(typeof(List<FieldDefinition>));
                fieldProperties = (List<FieldDefinition>)deserializer.Deserialize(textReader);
            }
            catch (FileNotFoundException)
            {
                // A missing file yields null and drops the previous cache; other errors, such as
                // malformed XML, propagate and keep the earlier list.
                fieldProperties = null;
            }
            finally
            {
                if (textReader != null)
                {
                    textReader.Close();
                }
            }

            return fieldProperties;
        }

        public void SaveFieldItems(string fileName, List<FieldDefinition> fieldItems)
        {

            TextWriter textWriter = null;
            try
            {
                // StreamWriter replaces any existing file content.
                textWriter = new StreamWriter(fileName);
                XmlSerializer serializer = new XmlSerializer(typeof(List<FieldDefinition>));
                serializer.Serialize(textWriter, fieldItems);
            }
            finally
            {
                if (textWriter != null)
                {
                    textWriter.Close();
                }
            }
        }

        public FieldDefinition GetFieldItemById(string id)
        {
            FieldDefinition returnValue = null;

            if (fieldProperties != null)
            {
                // Returns the first entry whose FieldId equals id by ordinal comparison; a null id
                // matches the first entry with a null FieldId.
                foreach (FieldDefinition fi in fieldProperties)
                {
                    if (fi.FieldId == id)
                    {
                        returnValue = fi;
                        break;
                    }
                }
            }

            return returnValue;
        }

    }
}
