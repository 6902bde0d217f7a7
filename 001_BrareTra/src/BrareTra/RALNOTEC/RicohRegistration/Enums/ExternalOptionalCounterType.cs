/*
 * None (0), or one of three expansion devices numbered 1 to 3.
 */
namespace BrareTra.RALNOTEC.RicohRegistration.Enums
{
    public enum ExternalOptionalCounterType : byte
    {
        None = 0,

        ExpansionDevice1 = 1,
        ExpansionDevice2 = 2,
        ExpansionDevice3 = 3
    }
}
