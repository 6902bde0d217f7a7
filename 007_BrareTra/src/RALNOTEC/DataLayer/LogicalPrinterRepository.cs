/*
 * Repository for LogicalPrinter records, built on BaseRepository over the same BrareTraUnitOfWork
 * that the other repositories use. Several of its methods call CheckDbIsValid before they return.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    class LogicalPrinterRepository : BaseRepository<LogicalPrinter>, ILogicalPrinterRepository
    {
        /// <summary>
        /// Passes the unit of work to BaseRepository, which supplies the DBContext and
        /// CheckDbIsValid used below.
        /// </summary>
        public LogicalPrinterRepository(BrareTraUnitOfWork unitOfWork) : base(unitOfWork) { }

        public void Create(LogicalPrinter toCreate) { }

        public void Update(LogicalPrinter toUpdate) { }

        public bool Exists(string logicalKey)
        {
            return true;
        }
        
        public LogicalPrinter GetById(int logicalPrinterId)
        {
            return null;
        }

        public LogicalPrinter GetByKey(string printerKey)
        {
            CheckDbIsValid();
            LogicalPrinter toRet = null;

            return toRet;
        }

        public LogicalPrinter GetByShare(string shareName)
        {
            CheckDbIsValid();
            LogicalPrinter toRet = null;
                return toRet;
        }
        

        public void Delete(int id)
        {
            CheckDbIsValid();

        }

        public void DeleteShare(int logicalPrinterId, string shareName)
        {
            CheckDbIsValid();
        }

    }
}
