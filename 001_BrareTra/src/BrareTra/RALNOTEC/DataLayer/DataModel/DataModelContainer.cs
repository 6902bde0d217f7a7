namespace BrareTra.RALNOTEC.DataLayer.DataModel
{
    /// <summary>
    /// The entity container the services written on the data model open their units of work on
    /// (CreateUnitOfWork&lt;DataModelContainer&gt;): the program's BrareTra database.
    /// </summary>
    public class DataModelContainer : BrareTraEntities
    {
    }
}
