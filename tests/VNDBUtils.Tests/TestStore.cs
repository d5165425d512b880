/*
 * Gives each test its own SQLite file of colors, aliases and one data row, registered as a single
 * data store, plus a fixed set of three field descriptions. Red appears twice and Crimson aliases
 * both Red rows, so a match can return more than one ID. Two fields share the name Color, so
 * lookups by name, by type and by caption give different fields.
 */
using System;
using System.IO;
using Microsoft.Data.Sqlite;
using MqDBTools404;
using Xunit;

// The tests swap standard error to read the log, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VNDBUtils.Tests
{
    /// <summary>
    /// A SQLite data store in a temp folder: a choice table tblColor with its alias table, and a
    /// data table tblDts.
    /// </summary>
    internal static class TestStore
    {
        public static CMqDataStoreCollection Create(cenDataStoreType eType = cenDataStoreType.cenClientDB)
        {
            // A GUID per call keeps tests from sharing rows.
            string sConnection = "Data Source=" + Path.Combine(Path.GetTempPath(), "VNDBUtilsTest-" + Guid.NewGuid() + ".db");

            using (var oConnection = new SqliteConnection(sConnection))
            {
                oConnection.Open();
                var oCommand = oConnection.CreateCommand();
                oCommand.CommandText = "CREATE TABLE tblColor (nId INTEGER, tName TEXT, Short_Name TEXT);" +
                                       "CREATE TABLE tblColor_Alias (nId INTEGER, tName TEXT);" +
                                       "CREATE TABLE tblDts (nId INTEGER, tColor TEXT, tNote TEXT);" +
                                       "INSERT INTO tblColor VALUES (1, $red, 'R'), (2, $blue, 'B'), (3, $red, 'DR');" +
                                       "INSERT INTO tblColor_Alias VALUES (2, $navy), (1, $crimson), (3, $crimson);" +
                                       "INSERT INTO tblDts VALUES (7, $red, NULL);";
                // The parameters are bound once for the whole batch and used by each statement
                // that names them.
                oCommand.Parameters.AddWithValue("$red", "Red");
                oCommand.Parameters.AddWithValue("$blue", "Blue");
                oCommand.Parameters.AddWithValue("$navy", "Navy");
                oCommand.Parameters.AddWithValue("$crimson", "Crimson");
                oCommand.ExecuteNonQuery();
            }

            var oDataStores = new CMqDataStoreCollection();
            // DataStoreRunsQueryAndScalar expects provider type 2. The collection holds only this
            // store type, so Item for any other type throws KeyNotFoundException.
            oDataStores.Add(new CMqDataStore(eType, sConnection, 2));
            return oDataStores;
        }

        public static CMqFieldCollection Fields(string sWhere = null)
        {
            var oFields = new CMqFieldCollection();
            // Field 5 is added first, so the type-blind lookup finds it. Only field 4, with type
            // 103, has a table and sWhere, and field 9 never gets a column in the tests.
            oFields.Add(new CMqField { FieldGID = "GID-NOTE", FieldID = 5, FieldName = "Color", FieldCaption = "Note", FieldDataType = 10 });
            oFields.Add(new CMqField { FieldGID = "GID-COLOR", FieldID = 4, FieldName = "Color", FieldCaption = "Colour", FieldDataType = 103, TableName = "tblColor", TableDSType = (int)cenDataStoreType.cenClientDB, Where = sWhere });
            oFields.Add(new CMqField { FieldGID = "GID-NOCOLUMN", FieldID = 9, FieldName = "Loose", FieldDataType = 10 });
            return oFields;
        }
    }
}
