/*
 * Checks the branches the jobs rely on: SQL text for field lists, IN lists and null values, and
 * field lookups that miss or ignore type. It also covers alias fallback and empty or null results
 * in choice lists, the main data table of each store type, and data reader misses. Last come
 * scripter runs that fail on a missing DBInfo.ini or an existing database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using MqDBTools404;
using MqSQL10;
using Xunit;

namespace VNDBUtils.Tests
{
    /// <summary>
    /// The rules, branches and error paths that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void SQLQuerySelectsFieldsWithINAndSecondCondition()
        {
            var oQuery = new SQLQuery();
            oQuery.Select(new Dictionary<string, string> { { "nId", "" }, { "tName", "" } }, "tblColor");
            oQuery.AddINCondition("nId", new List<string> { "1", "3", "1" });
            oQuery.AddEqualCondition("tName", null);

            // Fields come from the dictionary keys. The IN list keeps order and duplicates,
            // unquoted after a leading space, and a null value is written as ''.
            Assert.Equal("SELECT nId, tName FROM tblColor WHERE nId IN ( 1,3,1) AND tName = ''", oQuery.ToString());
        }

        [Fact]
        public void FieldLookUpsByNameWithoutTypeAndByCaption()
        {
            var oFields = new VNFieldCollection(TestStore.Fields());

            // The type-blind lookup gives 5, the first Color added, and the caption lookup matches
            // Colour. Unknown names or captions give null.
            Assert.Equal(5, oFields.GetFieldByNameNoType("Color").FieldID);
            Assert.Equal(4, oFields.GetFieldByCaption("Colour").FieldID);
            Assert.Null(oFields.GetFieldByName("Size"));
            Assert.Null(oFields.GetFieldByCaption("Size"));
        }

        [Fact]
        public void ChoiceListFallsBackToAliasesAndAppendsWhere()
        {
            var oDataStores = TestStore.Create();
            DataAccessChoiceTable oChoices = new VNFieldCollection(TestStore.Fields(), oDataStores).GetFieldByName("Color").GetChoiceList();
            DataAccessChoiceTable oFiltered = new VNFieldCollection(TestStore.Fields("AND nId > 1"), oDataStores).GetFieldByName("Color").GetChoiceList();

            // Navy is only in tblColor_Alias, so the match comes from there with the alias as its
            // Name.
            IChoiceValue oAlias = Assert.Single(oChoices.MatchValue("tName", "Navy"));
            Assert.Equal(2, oAlias.ID);
            Assert.Equal("Navy", oAlias.Name);
            // A miss gives an empty list here, null from FindEntityById and, below, null from the
            // alias table.
            Assert.Empty(oChoices.MatchValue("tName", "Nothing"));
            Assert.Null(oChoices.FindEntityById(99));
            // The where text AND nId > 1 drops row 1, leaving only row 3.
            Assert.Equal(3, Assert.Single(oFiltered.MatchValue("tName", "Red")).ID);
            Assert.Null(new DataAccessAliasTable(oDataStores, cenDataStoreType.cenClientDB, "tblColor").MatchValue("tName", "Nothing"));
        }

        [Fact]
        public void MainDataTableFollowsStoreType()
        {
            // Only the store type is read here: cenUsers gives tblUser and cenClientDB gives
            // tblDts.
            Assert.Equal("tblUser", new VNDataStore(new CMqDataStore(cenDataStoreType.cenUsers, "", 0)).MainDataTable);
            Assert.Equal("tblDts", new VNDataStore(new CMqDataStore(cenDataStoreType.cenClientDB, "", 0)).MainDataTable);
        }

        [Fact]
        public void DataReaderMissesUnknownFieldAndColumn()
        {
            var oDataStores = TestStore.Create();
            DataRow oRow = new VNDataStore(oDataStores.Item(cenDataStoreType.cenClientDB)).ExecuteQuery("SELECT * FROM tblDts").Tables[0].Rows[0];
            // With an empty column map, an unknown GID and field 9, which has no column, both read
            // null and refuse a write.
            var oReader = new VNDtsDataReader(new VNFieldCollection(TestStore.Fields(), oDataStores), new CMqSQLFieldCol());

            Assert.Null(oReader.GetItem("GID-UNKNOWN", oRow));
            Assert.False(oReader.SetItem("GID-UNKNOWN", oRow, "x"));
            Assert.Null(oReader.GetItem("GID-NOCOLUMN", oRow));
            Assert.False(oReader.SetItem("GID-NOCOLUMN", oRow, "x"));
        }

        [Fact]
        public void ScripterFailsWithoutDBInfoAndSkipsExistingDatabase()
        {
            string sNoInfoFolder = ScriptFolders.Create("Stock");
            File.Delete(Path.Combine(sNoInfoFolder, "Stock", "DBInfo.ini"));
            string sFolder = ScriptFolders.Create("Sales");
            string sServer = "server-" + Guid.NewGuid();

            Assert.False(new VNDBScripter().CreateDBsFromFolder(sNoInfoFolder, sServer));
            Assert.True(new VNDBScripter().CreateDBsFromFolder(sFolder, sServer));
            // The second run on the same server finds Sales there, logs that, skips CREATE
            // DATABASE and returns false.
            string sLog = ScriptFolders.Log(() => Assert.False(new VNDBScripter().CreateDBsFromFolder(sFolder, sServer)));

            Assert.DoesNotContain("CREATE DATABASE", sLog);
            Assert.Contains("Sales not created because it already exists on server " + sServer, sLog);
        }
    }
}
