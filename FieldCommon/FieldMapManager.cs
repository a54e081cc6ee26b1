/*
 * Loads a list of FieldMapOld entries from an XML file, indexes them in a dictionary keyed by each
 * entry's source field name, and answers lookups by that name. GetMapByName loads the file on
 * first use or when forced, then reads only from the dictionary. Saving writes the given list
 * without touching the cached list or index.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace FieldCommon
{
    public class FieldMapManager
    {
        List<FieldMapOld> fieldMapping;
        
        /// <summary>
        /// Index rebuilt from fieldMapping after each successful load; null until then or after a
        /// missing file.
        /// </summary>
        Dictionary<string,FieldMapOld> fieldMapByName;

        public FieldMapManager()
        {
        }

        public List<FieldMapOld> LoadFieldMapItems(string fileName)
        {

            TextReader textReader = null;
            try
            {
                textReader = new StreamReader(fileName);
                XmlSerializer deserializer = new XmlSerializer(typeof(List<FieldMapOld>));
                fieldMapping = (List<FieldMapOld>)deserializer.Deserialize(textReader);
            }
            catch (FileNotFoundException)
            {
                // Both caches are cleared so lookups return null; because fieldMapping stays null,
                // every later GetMapByName call retries the load.
                fieldMapping = null;
                fieldMapByName = null;
            }
            finally
            {
                if (textReader != null)
                {
                    textReader.Close();
                }
            }

            BuildFieldMapByName();

            return fieldMapping;
        }

        public void SaveFieldItems(string fileName, List<FieldMapOld> fieldItems)
        {

            TextWriter textWriter = null;
            try
            {
                textWriter = new StreamWriter(fileName);
                XmlSerializer serializer = new XmlSerializer(typeof(List<FieldMapOld>));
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

        public FieldMapOld GetMapByName(string mapFile,string realWorldName)
        {
            return GetMapByName(mapFile, realWorldName, false);
        }

        public FieldMapOld GetMapByName(string mapFile, string realWorldName, bool forceReload)
        {
            FieldMapOld returnValue = null;
            if ((fieldMapping == null) || forceReload)
            {
                // Once a list is cached, mapFile is ignored unless forceReload is true, for
                // example after SaveFieldItems has changed the file.
                fieldMapping = LoadFieldMapItems(mapFile);

            }
            if ((fieldMapByName != null) && fieldMapByName.ContainsKey(realWorldName))
            {
                returnValue = fieldMapByName[realWorldName];
            }

            return returnValue;
        }

        private void BuildFieldMapByName()
        {

            if (fieldMapping == null)
            {
                return;
            }
            fieldMapByName = new Dictionary<string,FieldMapOld>();
            foreach (FieldMapOld fMap in fieldMapping)
            {                
                // Each entry needs a non-null SourceField and FieldName; when two entries share a
                // name, the later one replaces the earlier.
                fieldMapByName[fMap.SourceField.FieldName] = fMap;
            }

        }


    }
}
