/*
 * Four relationship kinds: the main table is -1 and the others are 1 to 3.
 */
namespace VNDBUtils
{
    public enum TableRelationshipType
    {
        RelationshipTypeMainTable = -1,
        RelationshipType1_1Table = 1,
        RelationshipType1_MTable = 2,
        RelationshipTypeM_MTable = 3
    }
}
