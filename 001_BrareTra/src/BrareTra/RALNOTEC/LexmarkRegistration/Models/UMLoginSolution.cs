/*
 * Offers GetLoginSolution, which returns null on every call.
 */
namespace BrareTra.RALNOTEC.LexmarkRegistration.Models
{
    public class UMLoginSolution
    {
        public LoginSolution GetLoginSolution()
        {
            return null;
        }
    }
}
