/*
 * Plain data holder for IChoiceValue that keeps whatever is set; ID and ChoiceID default to zero
 * and Name to null.
 */
namespace VNDBUtils.DataObjects
{
    public class ChoiceValue : IChoiceValue
    {
        #region IChoiceValue Members

        public int ID
        {
            get;
            set;
        }

        public int ChoiceID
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
