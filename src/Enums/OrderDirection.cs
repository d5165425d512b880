/*
 * Sort direction read by QueryExtensions.OrderBy; Ascending is zero, the default value.
 */
namespace VNDBUtils.Enums
{
    public enum OrderDirection
    {
        Ascending,
        Descending
    }
}
