/*
 * Wraps a CMqDataStore to run SQL text over OLE DB and to report which main table and provider
 * type the store maps to. Each query method opens a new OleDbConnection from the store's
 * connection string, logs the open and close at debug level, and disposes the connection in a
 * finally block. No connection state is kept between calls.
 */
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using MqDBTools404;
using MqUtilsNET;

namespace VNDBUtils
{
    public class VNDataStore
    {
        private CMqDataStore m_oMQDataStore;

        public CMqDataStore MQDataStore
        {
            get { return m_oMQDataStore; }
        }

        public VNDataStore(CMqDataStore oMQDataStore)
        {
            this.m_oMQDataStore = oMQDataStore;
        }

        public object ExecuteScalar(string SQLQuery)
        {
            // Returns the first column of the first row, or null when the query returns no rows;
            // the finally block runs after that value is computed.
            var connection = new OleDbConnection(m_oMQDataStore.ConnectionString());

            try
            {
                MqEventLog.LogInformation("DB connection open", MqEventLog.EventLogLevel.Debug);
                connection.Open();
                var oleQuery = new OleDbCommand(SQLQuery, connection);

                return oleQuery.ExecuteScalar();
            }
            finally
            {
                MqEventLog.LogInformation("DB connection closed", MqEventLog.EventLogLevel.Debug);
                connection.Close();
                connection.Dispose();
            }
        }

        public DataSet ExecuteQuery(string SQLQuery)
        {
            var connection = new OleDbConnection(m_oMQDataStore.ConnectionString());
            // Fill loads each result set of the query into ds as a table; any exception reaches
            // the caller only after the connection is closed.
            var data_adapter = new OleDbDataAdapter(SQLQuery, connection);
            var ds = new DataSet();

            try
            {
                MqEventLog.LogInformation("DB connection open", MqEventLog.EventLogLevel.Debug);
                connection.Open();
                data_adapter.Fill(ds);
            }
            finally
            {
                MqEventLog.LogInformation("DB connection closed", MqEventLog.EventLogLevel.Debug);
                connection.Close();
                connection.Dispose();
            }

            connection.Close();
            return ds;
        }

        public string MainDataTable
        {
            get
            {
                // Defaults to tblDts; only a store whose type is cenUsers maps to tblUser.
                string result = "tblDts";
                
                if (m_oMQDataStore.DataStoreType == cenDataStoreType.cenUsers)
                    result = "tblUser";

                return result;
            }
        }

        public int ProviderType
        {
            get
            {
                // Casts the store's general provider type enum to its integer value.
                return  (int)m_oMQDataStore.get_GeneralProviderType();
            }
        }
    }
}
