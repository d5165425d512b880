/*
 * Adds an OrderBy overload that turns an OrderDirection into a Dynamic LINQ ordering string for an
 * IQueryable.
 */
using System.Linq;
using System.Linq.Dynamic;
using System.Linq.Dynamic.Core;
using VNDBUtils.Enums;

namespace VNDBUtils.Extensions
{
    public static class QueryExtensions
    {
        /// <param name="propertyName">Property Name</param>
        public static IQueryable<T> OrderBy<T>(this IQueryable<T> source, string propertyName, OrderDirection direction)
        {
            if (direction == OrderDirection.Ascending)
            {
                return source.OrderBy(propertyName);
            }
            else
            {
                // Any value other than Ascending sorts descending; for propertyName "Name" the
                // string becomes "Name desc".
                return source.OrderBy(propertyName + " desc");
            }
        }
    }
}
