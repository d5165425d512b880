/*
 * Looks up choice values, an id plus a short name, in a base table. When a match by value finds no
 * rows, it retries by name in the related alias table through an owned DataAccessAliasTable.
 * FindEntityById and MatchValue both build their query with the shared SQLQuery, add the raw
 * WhereConditions text after it, and map nId and Short_Name into ChoiceValue objects. Alias hits
 * are converted into the same ChoiceValue shape, so callers cannot tell which table answered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MqUtilsNET;
using VNDBUtils.DataObjects;
using VNDBUtils.Enums;

namespace VNDBUtils
{
    /// <summary>
    /// Consolidates the option tables that contain information about a 
    /// relationship between two tables and the way which to Convert one value in to one-to-many. 
    /// </summary>
    public class DataAccessChoiceTable : IDAC<IChoiceValue>
    {
        #region internal members
        /// <summary>
        /// Used only for the alias fallback; rows of the base table take their name from Short_Name
        /// instead.
        /// </summary>
        private const string NameColumn = "tName";
        private const string ForeignIdColumn = "nId";
        private const string ShortNameColumn = "Short_Name";
        #endregion

        #region private members

        private MqDBTools404.CMqDataStoreCollection _dataStoreCollection;
        private MqDBTools404.cenDataStoreType _cenDataStoreType;
        private DataAccessAliasTable _dataAccessAliasTable;
        private string _TableName;
        #endregion

        public DataAccessChoiceTable(MqDBTools404.CMqDataStoreCollection dataStoreCollection, MqDBTools404.cenDataStoreType cenDataStoreType, string tableName)
        {
            _dataStoreCollection = dataStoreCollection;
            _cenDataStoreType = cenDataStoreType;
            _TableName = tableName;
            VNDataStore = new VNDataStore(_dataStoreCollection.Item(_cenDataStoreType));
            QueryHelper = new SQLQuery();
            // The alias DAO gets the same store and base table name and appends its own suffix. It
            // also has its own SQLQuery, so the fallback query does not overwrite this instance's
            // builder.
            _dataAccessAliasTable = new DataAccessAliasTable(dataStoreCollection, cenDataStoreType, tableName);
        }

        public IChoiceValue Data { get; set; }

        /// <summary>
        /// Reference to the DataStore object associated to the DAO.
        /// </summary>
        public VNDataStore VNDataStore { get; set; }

        public SQLQuery QueryHelper { get; set; }

        /// <summary>
        /// Raw SQL appended after the generated query with one space, so it must be text that can
        /// follow an existing WHERE clause. For example, "AND Active = 1" gives "... WHERE nId =
        /// '5' AND Active = 1". A null value adds only the trailing space.
        /// </summary>
        public string WhereConditions { get; set; }

        public void Delete()
        {
            throw new NotImplementedException();
        }

        public IChoiceValue FindEntityById(int id)
        {
            IList<IChoiceValue> ListValue = new List<IChoiceValue>();

            QueryHelper.SelectAll(_TableName);
            // The id is compared as a quoted string, for example " WHERE nId = '42'".
            QueryHelper.AddEqualCondition(ForeignIdColumn, id.ToString());

            using (var dataSet = VNDataStore.ExecuteQuery(QueryHelper.ToString() + " " + WhereConditions))
            {
                foreach (System.Data.DataRow row in dataSet.Tables[0].Rows)
                {
                    ListValue.Add(
                                 new ChoiceValue()
                                    {
                                        ID = Convert.ToInt32(row[ForeignIdColumn].ToString()),
                                        Name = row[ShortNameColumn].ToString()
                                    });
                }
            }

            // Returns null when no row has that id. With duplicates, the first row the store
            // returns wins.
            return ListValue.FirstOrDefault();
        }

        public int Insert()
        {
            throw new NotImplementedException();
        }

        
        public void Update()
        {
            throw new NotImplementedException();
        }

        public IEnumerable<IChoiceValue> Query(string queryField, string orderField, OrderDirection direction, int indexFrom, int count, string filter)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<IChoiceValue> MatchValue(string queryField, string filter)
        {
            IList<IChoiceValue> ListValue = new List<IChoiceValue>();
            QueryHelper.SelectAll(_TableName);
            QueryHelper.AddEqualCondition(queryField, filter);

            // Logged at Debug level before WhereConditions is appended, so the logged text is not
            // the full statement sent.
            MqEventLog.LogWarning("DB query MatchValue: " + QueryHelper.ToString(), MqEventLog.EventLogLevel.Debug);

            using (var dataSet = VNDataStore.ExecuteQuery(QueryHelper.ToString() + " " + WhereConditions))
            {
                MqEventLog.LogWarning("MatchValue Rows Count: " + dataSet.Tables[0].Rows.Count, MqEventLog.EventLogLevel.Debug);
                // The alias table is consulted only when the base query returns no rows at all.
                if (dataSet.Tables[0].Rows.Count > 0)
                {
                    foreach (System.Data.DataRow row in dataSet.Tables[0].Rows)
                    {
                        ListValue.Add(
                                    new ChoiceValue()
                                    {
                                        ID = Convert.ToInt32(row[ForeignIdColumn].ToString()),
                                        Name = row[ShortNameColumn].ToString()
                                    });
                    }
                }
                else
                {
                    // Always searches the alias name column with the same filter, whatever
                    // queryField was used on the base table. The alias DAO returns null on no
                    // match, hence the null check below.
                    var aliasTable = _dataAccessAliasTable
                                   .MatchValue(NameColumn, filter);

                    if (aliasTable != null && aliasTable.Count() > 0)
                    {
                        foreach (AliasTable element in aliasTable)
                        {
                            ListValue.Add(
                                        new ChoiceValue()
                                        {
                                            ID = element.Id,
                                            Name = element.Name
                                        });
                        } 
                    }
                }
            }
            // Never null: when neither table matches, the caller gets an empty list, unlike the
            // alias DAO.
            return ListValue;
        }
    }
}
