/*
 * Base for user import/export tasks: holds Id and FieldId, plus a user service that is either
 * supplied through the constructor or the setter, or else created on first use.
 */
using BrareTra.RALNOTEC.Tasks;

namespace BrareTra.RALNOTEC.UserImportExport
{
    public abstract class BaseUserImportExportTask : PATask
    {
        public int Id { get; set; }
        public int FieldId { get; set; }

        protected BaseUserImportExportTask() { }

        protected BaseUserImportExportTask(DataLayer.IUserService userService) { _userServiceOfTask = userService; }

        private DataLayer.IUserService _userServiceOfTask;

        /// <summary>
        /// The users are read through this service: the one given, else the program's.
        /// </summary>
        protected DataLayer.IUserService UserService
        {
            // The first read with no service set creates a DataLayer.UserService and caches it, so
            // later reads return the same instance.
            get { return _userServiceOfTask ?? (_userServiceOfTask = new DataLayer.UserService()); }
            set { _userServiceOfTask = value; }
        }
    }
}
