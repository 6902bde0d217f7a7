/*
 * Default match for a custom field search: contains (zero) or starts with.
 */
namespace BrareTra.RALNOTEC.Models
{
    public enum PACustomFieldSearchDefault
    {
        //"Contains"
        Contains = 0,

        //"Starts With"
        StartsWith
    }
}
