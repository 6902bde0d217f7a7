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
        CardReaderPassword
    }
}
