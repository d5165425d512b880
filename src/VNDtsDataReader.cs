/*
 * Reads and writes DataRow values addressed by a field GID or a field ID. The GID is resolved to a
 * field through the VNFieldCollection, and the field ID to a column name through GetRowColumnName.
 * Lookups that find nothing give null or false quietly, while exceptions are logged and turned
 * into the same results, so no exception reaches the caller.
 */
using System;
using System.Data;
using MqDBTools404;
using MqSQL10;
using MqUtilsNET;

namespace VNDBUtils
{
    /// <summary>
    /// Utility class to get/put item values on a data row based on a Field GID
    /// </summary>
    public partial class VNDtsDataReader
    {
        /// <summary>
        /// Field collections given at construction and used by every lookup of this instance.
        /// </summary>
        private VNFieldCollection m_oFlds;
        private CMqSQLFieldCol m_oSQLFlds;

        /// <summary>
        /// Constructor: Set the field and sql field collection objects to be used for reading and writing
        /// </summary>
        public VNDtsDataReader(VNFieldCollection oFlds, CMqSQLFieldCol oSQLFlds)
        {
            m_oFlds = oFlds;
            m_oSQLFlds = oSQLFlds;
        }

        /// <summary>
        /// Gets a data items on a data row based on a field GID
        /// </summary>
        public object GetItem(string sFieldGID, DataRow oRow)
        {
            try
            {
                object oRes = null;

                CMqField oField = m_oFlds.GetFieldByGID(sFieldGID);
                if (oField != null)
                {
                    // Delegates to the ID overload so both paths share the same column lookup.
                    oRes = GetItem(oField.FieldID, oRow);
                }

                return oRes;

            }
            catch (Exception ex)
            {
                MqEventLog.LogError(ex);
                return null;
            }
        }


        /// <summary>
        /// Gets an item value on a data row based on the field ID
        /// </summary>
        public object GetItem(int iFldID, DataRow oRow)
        {
            try
            {
                object oRes = null;
                string sCol = GetRowColumnName(iFldID);

                if (sCol != null)
                {
                    // A stored database null comes back as DBNull.Value, so null here only means
                    // the field or column was not found or an error was logged.
                    oRes = oRow[sCol];
                }

                return oRes;
            }
            catch (Exception ex)
            {
                MqEventLog.LogError(ex);
                return null;
            }
        }


        /// <summary>
        /// Saves an item value into a date row based on the field GID
        /// </summary>
        public bool SetItem(string sFieldGID, DataRow oRow, object value)
        {
            try
            {
                bool bRes = false;

                CMqField oField = m_oFlds.GetFieldByGID(sFieldGID);
                if (oField != null)
                {
                    string sCol = GetRowColumnName(oField.FieldID);

                    if (sCol != null)
                    {
                        // Returns true only after this assignment; a value the column cannot
                        // accept throws inside the try and yields false.
                        oRow[sCol] = value;
                        bRes = true;
                    }

                }

                return bRes;
            }
            catch (Exception ex)
            {
                MqEventLog.LogError(ex);
                return false;
            }


        }

    }
}
