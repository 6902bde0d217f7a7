namespace BrareTra.RALNOTEC.ClientServices.Infrastructure
{
    using System.Security.Claims;
    using BrareTra.RALNOTEC.Models;

    /// <summary>
    /// The identity of another server that sent the servers' shared key (X-Auth-Key): it acts as a
    /// server.
    /// </summary>
    public class PASIdentity : ClaimsIdentity
    {
        public PASIdentity()
            : base(new[] { new Claim(ClaimTypes.Name, "server"), new Claim(PAClaimTypes.Policy, PAPolicies.CanActAsServer.ToString()) }, "X-Auth-Key")
        {
        }
    }
}
