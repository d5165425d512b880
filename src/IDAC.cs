using System.Collections.Generic;
using MqDBTools404;
using VNDBUtils.Enums;

namespace VNDBUtils
{
    /// <summary>
    /// Common create, read, update, delete and search contract; operations work on the entity held
    /// in Data.
    /// </summary>
    public interface IDAC<TEntity>
    {
        /// <summary>
        /// VirtualDataStore instance
        /// </summary>
        VNDataStore VNDataStore { get; set; }

        /// <summary>
        /// Query Helper
        /// </summary>
        SQLQuery QueryHelper { get; set; }

        /// <summary>
        /// Main Entity
        /// </summary>
        TEntity Data { get; set; }

        /// <summary>
        /// Insert Data Just using Data to Insert
        /// </summary>
        int Insert();

        /// <summary>
        /// Update Object
        /// </summary>
        void Update();

        /// <summary>
        /// Deletes the entity currently held in Data.
        /// </summary>
        void Delete();

        /// <summary>
        /// Looks up one entity by its integer key.
        /// </summary>
        TEntity FindEntityById(int id);

        /// <summary>
        /// Query Information
        /// </summary>
        /// <param name="queryField">Field is used to be a filter</param>
        /// <param name="orderField">Data Order Field</param>
        /// <param name="direction">Data Order Direction</param>
        /// <param name="indexFrom">Search From the Index</param>
        /// <param name="count">How many you want to search</param>
        /// <param name="filter">Filter</param>
        IEnumerable<TEntity> Query(string queryField, string orderField, OrderDirection direction, int indexFrom, int count, string filter);

        /// <summary>
        /// Returns the entities whose queryField matches filter, without ordering or paging.
        /// </summary>
        IEnumerable<TEntity> MatchValue(string queryField, string filter);

    }
}
