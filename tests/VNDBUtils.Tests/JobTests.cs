/*
 * Runs each job of the library end to end on a fresh TestStore or script folder, from building SQL
 * text to creating databases from scripts. The scripter test reads what the CMqSQLServer stub logs
 * to standard error, captured through ScriptFolders.Log. It uses a GUID server name because that
 * stub keeps databases per server name for the whole run.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using MqDBTools404;
using MqSQL10;
using VNDBUtils.DataObjects;
using VNDBUtils.Enums;
using VNDBUtils.Extensions;
using Xunit;

namespace VNDBUtils.Tests
{
    /// <summary>
    /// One test for each job of the library, through its classes as a caller joins them.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void SQLQueryBuildsSelectWithConditions()
        {
            var oQuery = new SQLQuery();
            oQuery.SelectAll("tblColor");
            oQuery.AddEqualCondition("tName", "O'Brien");
            oQuery.AddLikeCondition("Short_Name", "R");

            // The expected text pins exact spacing: two spaces around the asterisk, the quote in
            // O'Brien doubled, the Like value wrapped in percent signs and the conditions joined
            // by AND.
            Assert.Equal("SELECT  *  FROM tblColor WHERE tName = 'O''Brien' AND Short_Name Like '%R%'", oQuery.ToString());
        }

        [Fact]
        public void OrderBySortsByPropertyName()
        {
            var oValues = new[] { new ChoiceValue { ID = 2 }, new ChoiceValue { ID = 3 }, new ChoiceValue { ID = 1 } }.AsQueryable();

            // OrderBy takes the property as a string, so input IDs 2, 3, 1 come back as 1, 2, 3
            // ascending and 3, 2, 1 descending.
            Assert.Equal(new[] { 1, 2, 3 }, oValues.OrderBy("ID", OrderDirection.Ascending).Select(x => x.ID));
            Assert.Equal(new[] { 3, 2, 1 }, oValues.OrderBy("ID", OrderDirection.Descending).Select(x => x.ID));
        }

        [Fact]
        public void DataStoreRunsQueryAndScalar()
        {
            var oDataStore = new VNDataStore(TestStore.Create().Item(cenDataStoreType.cenClientDB));

            DataTable oTable = oDataStore.ExecuteQuery("SELECT tName FROM tblColor ORDER BY nId").Tables[0];

            // Rows ordered by nId are 1 Red, 2 Blue, 3 Red. COUNT comes back as a long because
            // SQLite gives integers as 64-bit. 2 is the provider type TestStore gives the store.
            Assert.Equal(new[] { "Red", "Blue", "Red" }, oTable.Rows.Cast<DataRow>().Select(x => x["tName"]));
            Assert.Equal(3L, oDataStore.ExecuteScalar("SELECT COUNT(*) FROM tblColor"));
            Assert.Equal(2, oDataStore.ProviderType);
        }

        [Fact]
        public void GetFieldByNameMapsSingleChoiceField()
        {
            // Two fields are named Color; this lookup is expected to pick ID 4, the one with type
            // 103, while RuleTests shows the type-blind lookup picking 5.
            VNField oField = new VNFieldCollection(TestStore.Fields("AND nId > 1")).GetFieldByName("Color");

            Assert.Equal(4, oField.FieldID);
            Assert.Equal(cenDataTypeEnum.cenSingleChoice, oField.FieldDataType);
            Assert.Equal("tblColor", oField.TableName);
            Assert.Equal(cenDataStoreType.cenClientDB, oField.TableDSType);
            Assert.Equal("AND nId > 1", oField.WhereDefinition);
        }

        [Fact]
        public void ChoiceListMatchesValueThenFindsById()
        {
            DataAccessChoiceTable oChoices = new VNFieldCollection(TestStore.Fields(), TestStore.Create()).GetFieldByName("Color").GetChoiceList();

            // Red is in rows 1 and 3. FindEntityById(2) gives B, the Short_Name of Blue, so Name
            // there is the short name.
            Assert.Equal(new[] { 1, 3 }, oChoices.MatchValue("tName", "Red").Select(x => x.ID));
            Assert.Equal("B", oChoices.FindEntityById(2).Name);
        }

        [Fact]
        public void AliasTableGivesObjectIds()
        {
            var oAliases = new DataAccessAliasTable(TestStore.Create(), cenDataStoreType.cenClientDB, "tblColor");

            // Crimson is an alias of both 1 and 3 in tblColor_Alias.
            Assert.Equal(new[] { 1, 3 }, oAliases.MatchValue("tName", "Crimson").Select(x => x.Id));
        }

        [Fact]
        public void DataReaderGetsAndSetsItems()
        {
            var oDataStores = TestStore.Create();
            DataRow oRow = new VNDataStore(oDataStores.Item(cenDataStoreType.cenClientDB)).ExecuteQuery("SELECT * FROM tblDts").Tables[0].Rows[0];
            var oColumns = new CMqSQLFieldCol();
            // Fields 4 and 5 map to columns tColor and tNote. GID-COLOR is field 4 and GID-NOTE
            // field 5, so both lookups of row 7 read Red.
            oColumns.Add(4, "tColor");
            oColumns.Add(5, "tNote");
            var oReader = new VNDtsDataReader(new VNFieldCollection(TestStore.Fields(), oDataStores), oColumns);

            Assert.Equal("Red", oReader.GetItem("GID-COLOR", oRow));
            Assert.Equal("Red", oReader.GetItem(4, oRow));
            Assert.True(oReader.SetItem("GID-NOTE", oRow, "checked"));
            // The check reads the in-memory row, where tNote was NULL before.
            Assert.Equal("checked", oRow["tNote"]);
        }

        [Fact]
        public void ScripterCreatesDatabaseFromFolder()
        {
            string sFolder = ScriptFolders.Create("Sales");
            string sServer = "server-" + Guid.NewGuid();

            string sLog = ScriptFolders.Log(() => Assert.True(new VNDBScripter().CreateDBsFromFolder(sFolder, sServer)));

            string[] sLines = sLog.Split(Environment.NewLine);
            // CREATE DATABASE runs while logged into master and the rest under Sales; each INSERT
            // line of the data file shows up as a batch of its own.
            Assert.Contains("Information (Normal): CMqSQLServer " + sServer + "/master: CREATE DATABASE [Sales]", sLines);
            Assert.Contains("Information (Normal): CMqSQLServer " + sServer + "/Sales: CREATE TABLE t (n int)", sLines);
            Assert.Contains("Information (Normal): CMqSQLServer " + sServer + "/Sales: INSERT [dbo].[t] ([n]) VALUES (1)", sLines);
            Assert.Contains("Information (Normal): CMqSQLServer " + sServer + "/Sales: INSERT [dbo].[t] ([n]) VALUES (2)", sLines);

            string sFailFolder = ScriptFolders.Create("Stock");
            // The Stock data file now repeats CREATE TABLE t, which its schema file already ran.
            // The stub refuses it, so the whole call returns false.
            File.WriteAllText(Path.Combine(sFailFolder, "Stock", "Data", "1.sql"), "CREATE TABLE t (n int)\nINSERT [dbo].[t] ([n]) VALUES (1)\n");
            Assert.False(new VNDBScripter().CreateDBsFromFolder(sFailFolder, sServer));
        }
    }

    /// <summary>
    /// Folders of database scripts in a temp folder, and the log written while they run.
    /// </summary>
    internal static class ScriptFolders
    {
        public static string Create(string sDBName)
        {
            // Lays out ROOT/DBName with a DBInfo.ini naming the database, a Schema script making
            // table t and a Data script of two inserts, then returns ROOT.
            string sFolder = Path.Combine(Path.GetTempPath(), "VNDBUtilsTest-" + Guid.NewGuid());
            string sDBFolder = Path.Combine(sFolder, sDBName);
            Directory.CreateDirectory(Path.Combine(sDBFolder, "Schema"));
            Directory.CreateDirectory(Path.Combine(sDBFolder, "Data"));
            File.WriteAllText(Path.Combine(sDBFolder, "DBInfo.ini"), "[DBInfo]\nName=" + sDBName + "\n");
            File.WriteAllText(Path.Combine(sDBFolder, "Schema", "1.sql"), "CREATE TABLE t (n int)\n");
            File.WriteAllText(Path.Combine(sDBFolder, "Data", "1.sql"), "INSERT [dbo].[t] ([n]) VALUES (1)\nINSERT [dbo].[t] ([n]) VALUES (2)\n");
            return sFolder;
        }

        public static string Log(Action oRun)
        {
            TextWriter oError = Console.Error;
            var oLog = new StringWriter();
            // Console.Error is swapped for a StringWriter and restored in finally, so a failing
            // assertion inside oRun still puts it back.
            Console.SetError(oLog);
            try
            {
                oRun();
            }
            finally
            {
                Console.SetError(oError);
            }
            return oLog.ToString();
        }
    }
}
