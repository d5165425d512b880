// Stand-in for MqSQL10's CMqSQLFieldCol, which is not on this machine: it holds the data-row
// column of each field.
using System.Collections.Generic;

namespace MqSQL10
{
    public class CMqSQLFieldCol
    {
        private Dictionary<int, string> m_oColumns = new Dictionary<int, string>();

        public void Add(int iFieldID, string sColumnName)
        {
            m_oColumns[iFieldID] = sColumnName;
        }

        public string ColumnName(int iFieldID)
        {
            string sColumnName;
            return m_oColumns.TryGetValue(iFieldID, out sColumnName) ? sColumnName : null;
        }
    }
}
