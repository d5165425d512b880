/*
 * Makes a throwaway SQLite file with a color table and its alias table, registers it as the client
 * data store, and describes one single-choice field on it. It then prints each choice matching the
 * first argument, or Red when none is given. The setup connection is disposed before the library
 * opens its own, and the file is deleted at the end.
 */
using System;
using System.IO;
using Microsoft.Data.Sqlite;
using MqDBTools404;
using VNDBUtils;

// Looks up the name given on the command line in the choice list of a single-choice field, on a
// SQLite data store made in a temp folder.
string sName = args.Length > 0 ? args[0] : "Red";
// A fresh GUID in the name keeps runs from sharing a file.
string sFile = Path.Combine(Path.GetTempPath(), "VNDBUtilsExample-" + Guid.NewGuid() + ".db");
string sConnection = "Data Source=" + sFile;

using (var oConnection = new SqliteConnection(sConnection))
{
    oConnection.Open();
    var oCommand = oConnection.CreateCommand();
    oCommand.CommandText = "CREATE TABLE tblColor (nId INTEGER, tName TEXT, Short_Name TEXT);" +
                           "CREATE TABLE tblColor_Alias (nId INTEGER, tName TEXT);" +
                           "INSERT INTO tblColor VALUES ($id1, $name1, $short1), ($id2, $name2, $short2);" +
                           "INSERT INTO tblColor_Alias VALUES ($id2, $alias2);";
    oCommand.Parameters.AddWithValue("$id1", 1);
    oCommand.Parameters.AddWithValue("$name1", "Red");
    oCommand.Parameters.AddWithValue("$short1", "R");
    oCommand.Parameters.AddWithValue("$id2", 2);
    oCommand.Parameters.AddWithValue("$name2", "Blue");
    oCommand.Parameters.AddWithValue("$short2", "B");
    oCommand.Parameters.AddWithValue("$alias2", "Navy");
    oCommand.ExecuteNonQuery();
}

var oDataStores = new CMqDataStoreCollection();
oDataStores.Add(new CMqDataStore(cenDataStoreType.cenClientDB, sConnection, 0));

var oFields = new CMqFieldCollection();
// The tests map type 103 to a single choice; TableDSType ties the field to the store added above.
oFields.Add(new CMqField { FieldID = 1, FieldName = "Color", TableName = "tblColor", FieldDataType = 103, TableDSType = (int)cenDataStoreType.cenClientDB });

VNField oField = new VNFieldCollection(oFields, oDataStores).GetFieldByName("Color");
int iMatches = 0;

// A name missing from tblColor falls back to the alias table, so a run with Navy is expected to
// print ID 2, Name Navy.
foreach (IChoiceValue oValue in oField.GetChoiceList().MatchValue("tName", sName))
{
    Console.WriteLine("ID " + oValue.ID + ", Name " + oValue.Name);
    iMatches++;
}

if (iMatches == 0)
    Console.WriteLine("No choice matches " + sName);

File.Delete(sFile);
