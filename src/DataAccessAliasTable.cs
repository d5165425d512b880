/*
 * Maps rows of an alias table to AliasTable objects. The alias table's name is the base table name
 * passed in with a fixed suffix appended. The constructor picks one data store from the collection
 * by store type and creates a single SQLQuery builder that every call reuses. MatchValue is the
 * working lookup: it selects all columns with one equality condition, runs the query through
 * VNDataStore, and copies the nId and tName columns into each result. DataAccessChoiceTable
 * creates one of these with its own arguments and uses MatchValue as a fallback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VNDBUtils.DataObjects;
using VNDBUtils.Enums;

namespace VNDBUtils
{
    /// <summary>
    /// Consolidates data-access behavior and funcionality.
    /// </summary>
    public class DataAccessAliasTable : IDAC<AliasTable>
    {
        #region internal members

        private const string NameColumn = "tName";
        private const string ForeignIdColumn = "nId";
        /// <summary>
        /// Appended to the base table name for every query, so a base table "Genre" is read as
        /// "Genre_Alias".
        /// </summary>
        private const string TableSuffix = "_Alias";

        #endregion

        #region private members

        private MqDBTools404.CMqDataStoreCollection _dataStoreCollection;
        private MqDBTools404.cenDataStoreType _cenDataStoreType;
        private string _TableName;

        #endregion

        public DataAccessAliasTable(MqDBTools404.CMqDataStoreCollection dataStoreCollection, MqDBTools404.cenDataStoreType cenDataStoreType, string tableName)
        {
            _dataStoreCollection = dataStoreCollection;
            _cenDataStoreType = cenDataStoreType;
            _TableName = tableName;
            // The store is resolved once here, and every later query from this instance runs
            // against it.
            VNDataStore = new VNDataStore(_dataStoreCollection.Item(_cenDataStoreType));
            // One builder serves all calls. This works because SelectAll clears any earlier
            // conditions before MatchValue adds its own.
            QueryHelper = new SQLQuery();
        }

        /// <summary>
        /// Reference to the DataStore object associated to the DAO.
        /// </summary>
        public VNDataStore VNDataStore { get; set; }

        public SQLQuery QueryHelper { get; set; }

        /// <summary>
        /// A reference to the Data Transfer Object mapped to the DAO.
        /// </summary>
        public AliasTable Data { get; set; }

        /// <summary>
        /// Removes the object from DataStore.
        /// </summary>
        public void Delete()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Finds an entity based on it unique ID.
        /// </summary>
        /// <param name="id">The entity's ID to search.</param>
        public AliasTable FindEntityById(int id)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Inserts a new value to the DataStore.
        /// </summary>
        /// <returns>Scope identity</returns>
        public int Insert()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Search through all the fileds and Stores a reference of all match values in a specific Tupple object. 
        /// </summary>
        /// <param name="queryField">The tName.</param>
        /// <param name="filter">Tne name of the object to find </param>
        /// <returns>A List of a mapped objects that contains the matching values.</returns>
        public IEnumerable<AliasTable> MatchValue(string queryField, string filter)
        {
            // Replaced by null when nothing matches, so callers get null rather than an empty list
            // and must check for it.
            IList<AliasTable > ListValue = new List<AliasTable>();

            try
            {
                QueryHelper.SelectAll(_TableName + TableSuffix);
                // The value is quoted with single quotes doubled, so queryField "tName" and filter
                // "O'Neil" add " WHERE tName = 'O''Neil'" to the select.
                QueryHelper.AddEqualCondition(queryField, filter);

                using (var dataSet = VNDataStore.ExecuteQuery(QueryHelper.ToString()))
                {
                    // Only the first table of the returned DataSet is read.
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        foreach (System.Data.DataRow row in dataSet.Tables[0].Rows)
                        {
                            // Convert.ToInt32 on the string form throws a FormatException when nId
                            // is DBNull or not numeric. That exception leaves the method through
                            // the rethrow below.
                            ListValue.Add(
                                        new AliasTable()
                                        {
                                            // add the object ID instead of the table ID
                                            // these Alias are mapped this way from the front
                                            Id = Convert.ToInt32(row[ForeignIdColumn].ToString()),
                                            Name = row[NameColumn].ToString()
                                        });
                        }
                    }
                    else
                    { ListValue = null; }
                }
            }
            catch (Exception)
            {
                // Rethrows without wrapping, which keeps the original stack trace; nothing is
                // logged here.
                throw;
            }

            return ListValue;
        }

        /// <summary>
        /// Search through all the fileds and Stores a reference of all match values in a specific Tupple object. 
        /// </summary>
        /// <param name="queryField">The table field to qeury by.</param>
        /// <param name="filter">Filter value.</param>
        /// <returns>A List of a mapped objects that contains the matching values.</returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public IEnumerable<AliasTable> Query(string queryField, string orderField, OrderDirection direction, int indexFrom, int count, string filter)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Updates the object in datastore
        /// </summary>
        public void Update()
        {
            throw new NotImplementedException();
        }
    }
}
