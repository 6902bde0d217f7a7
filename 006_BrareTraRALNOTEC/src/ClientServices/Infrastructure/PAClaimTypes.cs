namespace BrareTra.RALNOTEC.ClientServices.Infrastructure
{
    /// <summary>
    /// Claim types of the client web API's own claims.
    /// </summary>
    public static class PAClaimTypes
    {
        /// <summary>A policy the signed-in caller holds; its value is the PAPolicies member's name.</summary>
        public const string Policy = "http://schemas.braretra.local/claims/policy";
    }
}
