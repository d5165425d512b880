/*
 * Contract implemented by AliasTable: two integer keys and a name, all settable.
 */
namespace VNDBUtils
{
    public interface IAliasTable
    {
        int CompositeID { get; set; }
        int Id { get; set; }
        string Name { get; set; }
    }
}
