/*
 * Checks that field definitions and field maps come back unchanged after being saved to a file and
 * loaded by a new manager, and how their lookups behave afterwards. FieldItemManager answers
 * GetFieldItemById from what its last LoadFieldItems call read. FieldMapManager's GetMapByName
 * takes the file itself. As these tests expect, it keeps answering from its first read of that
 * file until its reload flag is passed.
 */
using System.Collections.Generic;
using System.IO;
using FieldCommon;
using Xunit;

namespace Tests
{
    public class FieldCommonTests
    {
        [Fact]
        public void FieldDefinitionsAreSavedLoadedAndFoundById()
        {
            // GetTempFileName creates an empty file, and SaveFieldItems writes over it.
            string file = Path.GetTempFileName();
            var manager = new FieldItemManager();
            manager.SaveFieldItems(file, new List<FieldDefinition>
            {
                new FieldDefinition("Cost", FieldMapType.DoubleField, "f1"),
                new FieldDefinition("Owner", FieldMapType.StringField, "f2")
            });

            // A second manager is used so that the lookups can only come from what was read back
            // from the file.
            var reader = new FieldItemManager();
            Assert.Equal(2, reader.LoadFieldItems(file).Count);
            FieldDefinition owner = reader.GetFieldItemById("f2");
            Assert.Equal("Owner", owner.FieldName);
            Assert.Equal(FieldMapType.StringField, owner.FieldType);
            // An id that was never saved gives null rather than an exception.
            Assert.Null(reader.GetFieldItemById("f3"));
        }

        [Fact]
        public void LoadingAMissingFileGivesNoFieldsAndNoMaps()
        {
            string file = Path.GetTempFileName();
            var manager = new FieldItemManager();
            manager.SaveFieldItems(file, new List<FieldDefinition> { new FieldDefinition("Cost", FieldMapType.DoubleField, "f1") });
            // This load fills the manager, so the next two asserts show what a failed load does to
            // fields that were already loaded.
            manager.LoadFieldItems(file);
            // Loading a path that does not exist gives null instead of throwing. It also drops the
            // fields from the earlier load, so f1 is no longer found.
            Assert.Null(manager.LoadFieldItems(Path.Combine(Path.GetTempPath(), "no-such-fields.xml")));
            Assert.Null(manager.GetFieldItemById("f1"));

            var maps = new FieldMapManager();
            maps.SaveFieldItems(file, new List<FieldMapOld> { Map("Cost", "Number1") });
            Assert.NotNull(maps.GetMapByName(file, "Cost"));
            // With the reload flag set, a missing map file also gives null.
            Assert.Null(maps.GetMapByName(Path.Combine(Path.GetTempPath(), "no-such-maps.xml"), "Cost", true));
        }

        [Fact]
        public void FieldMapsAreSavedLoadedAndFoundBySourceFieldName()
        {
            string file = Path.GetTempFileName();
            var manager = new FieldMapManager();
            manager.SaveFieldItems(file, new List<FieldMapOld> { Map("Cost", "Number1") });

            // The reader's first GetMapByName call reads the file.
            var reader = new FieldMapManager();
            Assert.Equal("Number1", reader.GetMapByName(file, "Cost").DestinationField.FieldName);
            Assert.Null(reader.GetMapByName(file, "Owner"));

            manager.SaveFieldItems(file, new List<FieldMapOld> { Map("Cost", "Number2"), Map("Owner", "Text1") });
            // The file now holds an Owner map, but the reader still answers from its earlier read,
            // so Owner stays missing without the reload flag.
            Assert.Null(reader.GetMapByName(file, "Owner"));
            // Passing true makes the reader read the file again and pick up Owner mapped to Text1.
            Assert.Equal("Text1", reader.GetMapByName(file, "Owner", true).DestinationField.FieldName);
            // After that reload, a call without the flag sees the new Cost destination, Number2.
            Assert.Equal("Number2", reader.GetMapByName(file, "Cost").DestinationField.FieldName);

            manager.SaveFieldItems(file, new List<FieldMapOld> { Map("Cost", "Number1"), Map("Cost", "Number3") });
            // With two maps for the same source field, the lookup gives Number3, the later one in
            // the saved list.
            Assert.Equal("Number3", reader.GetMapByName(file, "Cost", true).DestinationField.FieldName);
        }

        /// <summary>
        /// Each field uses its name as its id, and every map gets the same provider id.
        /// </summary>
        private static FieldMapOld Map(string source, string destination)
        {
            return new FieldMapOld
            {
                SourceField = new FieldDefinition(source, FieldMapType.StringField, source),
                DestinationField = new FieldDefinition(destination, FieldMapType.StringField, destination),
                ProviderId = "provider"
            };
        }
    }
}
