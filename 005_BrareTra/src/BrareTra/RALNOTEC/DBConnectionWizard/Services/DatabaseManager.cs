using DbMaint.Services;
using DbMaint.UI;

namespace BrareTra.RALNOTEC.DBConnectionWizard.Services
{
    /// <summary>
    /// The database maintenance the interactive wizard and its setup engines run.
    /// </summary>
    internal class DatabaseManager : DatabaseService
    {
        public DatabaseManager(IMessageService messageService) : base(messageService)
        {
        }
    }
}
