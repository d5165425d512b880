// Replacement for System.Data.OleDb, which works on Windows only: each call hands the SQL, as
// given, on to Microsoft.Data.Sqlite, so the connection string is a SQLite one such as
// "Data Source=FILE".
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        internal SqliteConnection Connection { get; }

        public OleDbConnection(string connectionString)
        {
            Connection = new SqliteConnection(connectionString);
        }

        public void Open()
        {
            Connection.Open();
        }

        public void Close()
        {
            Connection.Close();
        }

        public void Dispose()
        {
            Connection.Dispose();
        }
    }

    public class OleDbCommand
    {
        private SqliteCommand m_oCommand;

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            m_oCommand = new SqliteCommand(commandText, connection.Connection);
        }

        public object ExecuteScalar()
        {
            return m_oCommand.ExecuteScalar();
        }
    }

    public class OleDbDataAdapter
    {
        private string m_sCommandText;
        private OleDbConnection m_oConnection;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            m_sCommandText = selectCommandText;
            m_oConnection = selectConnection;
        }

        /// <summary>
        /// The real Fill opens a closed connection and closes it afterwards; this one needs the
        /// connection already open. It also throws where the set already has a table named Table,
        /// which the real one would fill instead.
        /// </summary>
        public int Fill(DataSet dataSet)
        {
            using (var command = new SqliteCommand(m_sCommandText, m_oConnection.Connection))
            using (var reader = command.ExecuteReader())
            {
                DataTable table = dataSet.Tables.Add("Table");
                table.Load(reader);
                return table.Rows.Count;
            }
        }
    }
}
