namespace BrareTra.RALNOTEC.Models
{
    public enum EvnoNiaType
    {
        Canned = 0,
        AdHoc
    }
}
