/*
 * Plain data holder for IAliasTable that keeps whatever is set, with no checks; the IDs default to
 * zero and Name to null.
 */
namespace VNDBUtils.DataObjects
{
    public class AliasTable: IAliasTable
    {
        #region IAliasTable Members

        public int CompositeID
        {
            get;
            set;
        }

        public int Id
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        #endregion
    }
}
