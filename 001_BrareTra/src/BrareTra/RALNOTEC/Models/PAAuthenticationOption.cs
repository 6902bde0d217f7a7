namespace BrareTra.RALNOTEC.Models
{
    public enum PAAuthenticationOption
    {
        AutomaticLocal = 0,
        AutomaticServer,
        PINCode,
        PINPassword,
        //password is 4 or 6 numbers
        NetworkLocal,
        NetworkServer,
        CardReader,
        CardReaderPassword,
        // The web login's ways to sign in (AuthenticationController).
        Standard,
        LDAP,
        NetworkSegment,
        WindowsAccount,
        ExplicitLanraRixUser,
        InitialLogin
    }
}
