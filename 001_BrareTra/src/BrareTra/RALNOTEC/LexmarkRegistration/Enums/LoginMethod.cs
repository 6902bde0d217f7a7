/*
 * Login methods with explicit numbers that do not follow declaration order.
 */
namespace BrareTra.RALNOTEC.LexmarkRegistration.Enums
{
    public enum LoginMethod
    {
        Username = 3,
        Username_Password = 2,
        Password = 4,
        Pin = 5
    }
}
