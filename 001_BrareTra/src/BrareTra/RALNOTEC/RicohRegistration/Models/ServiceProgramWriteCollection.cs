namespace BrareTra.RALNOTEC.RicohRegistration.Models
{
    /// <summary>
    /// Service programs with the values to write to them (ServiceProgramDefinitions' SOP and Java
    /// sets, which nothing built fills or writes).
    /// </summary>
    public class ServiceProgramWriteCollection
    {
    }
}
