namespace BrareTra.RALNOTEC.Models
{
    public enum PAAllowanceType
    {
        // no allowance
        None = 0,
        // allowance based upon controlled job cost
        Cost,
        // allowance based upon controlled job total pages
        TotalPages,
        // allowance based upon controlled job total black and white pages
        BWPages,
        // allowance based upon controlled job total color pages
        ColorPages,
        // allowance based upon controlled job total black and white and color pages
        BWColorPages,
        // not a profile's choice: a user's balance granted by the profile's allowance, whatever it is
        // based upon (the user's balances list it beside the additional balances, which are None)
        Standard
    }
}
