/*
 * Declares storage operations for LogicalPrinter records: create and update, delete by int id, an
 * existence check and lookups by key, by id or by share name, and removal of one share from a
 * printer.
 */
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    public interface ILogicalPrinterRepository
    {
        void Create(LogicalPrinter toCreate);

        void Update(LogicalPrinter toUpdate);

        void Delete(int id);

        bool Exists(string printerKey);

        LogicalPrinter GetById(int logicalPrinterId);

        LogicalPrinter GetByKey(string printerKey);

        LogicalPrinter GetByShare(string shareName);

        void DeleteShare(int logicalPrinterId, string shareName);
    }
}
