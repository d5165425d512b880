/*
 * Contract implemented by ChoiceValue: an ID, a ChoiceID and a name, all settable.
 */
namespace VNDBUtils
{
    public interface IChoiceValue
    {
        int ID { get; set; }

        int ChoiceID { get; set; }

        string Name { get; set; }
    }
}
