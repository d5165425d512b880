/*
 * Declares an empty internal class that has no members.
 */
namespace VNDBUtils
{
    internal class DACString
    {
    }
}
