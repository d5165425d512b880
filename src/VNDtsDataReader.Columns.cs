namespace VNDBUtils
{
    public partial class VNDtsDataReader
    {
        /// <summary>
        /// Gets the data row column of a field, null where it has none
        /// </summary>
        private string GetRowColumnName(int iFldID)
        {
            return m_oSQLFlds.ColumnName(iFldID);
        }
    }
}
