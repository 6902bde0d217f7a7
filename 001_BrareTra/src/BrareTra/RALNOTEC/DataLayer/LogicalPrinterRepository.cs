/*
 * Stages creates and updates of logical printers, looks printers up by id, key or share name, and
 * deletes printers or single share links. Create and Update stamp UTC dates into the context
 * without saving. DeleteShare, by contrast, writes to the database straight away.
 */
using BrareTra.RALNOTEC.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal class LogicalPrinterRepository : BaseRepository<LogicalPrinter>, ILogicalPrinterRepository
    {
        public void Create(LogicalPrinter toCreate)
        {
            toCreate.CreatedDate = DateTime.UtcNow;
            toCreate.UpdatedDate = DateTime.UtcNow;

            DataContext.LogicalPrinters.Add(toCreate);
        }

        public void Update(LogicalPrinter toUpdate)
        {
            toUpdate.UpdatedDate = DateTime.UtcNow;

            // Unlike the criteria repository, nothing is attached here, so toUpdate must already
            // be tracked by DataContext.
            var entry = DataContext.Entry(toUpdate);
            // CreatedDate is absent from this list, so it is never overwritten.
            entry.Property(e => e.AssetNumber).IsModified = true;
            entry.Property(e => e.Equipment).IsModified = true;
            entry.Property(e => e.IpAddress).IsModified = true;
            entry.Property(e => e.LogicalKey).IsModified = true;
            entry.Property(e => e.MacAddress).IsModified = true;
            entry.Property(e => e.UpdatedDate).IsModified = true;
        }

        public bool Exists(string logicalKey)
        {
            // Matches on the logical key only; a printer found here is the one GetByKey would
            // load.
            return DataContext.LogicalPrinters.Any(l => l.LogicalKey == logicalKey);
        }

        public LogicalPrinter GetById(int logicalPrinterId)
        {
            return DataContext.LogicalPrinters.Where(p => p.Id == logicalPrinterId).Include(p => p.Shares).FirstOrDefault();
        }

        public LogicalPrinter GetByKey(string printerKey)
        {
            return DataContext.LogicalPrinters.Where(p => p.LogicalKey == printerKey).Include(p => p.Shares).FirstOrDefault();
        }

        public LogicalPrinter GetByShare(string shareName)
        {
            // Returns a printer whose Shares contain the name, with all of its shares loaded, or
            // null if no share matches.
            return DataContext.LogicalPrinters.Where(p => p.Shares.Any(s => s.ShareName == shareName)).Include(p => p.Shares).FirstOrDefault();
        }

        public void Delete(int id)
        {
            // The stub carries only the key, so removal needs no prior read. Attach fails if that
            // id is already tracked.
            var logicalPrinter = new LogicalPrinter { Id = id };
            DataContext.LogicalPrinters.Attach(logicalPrinter);
            DataContext.LogicalPrinters.Remove(logicalPrinter);
        }

        public void DeleteShare(int logicalPrinterId, string shareName)
        {
            //delete a share from the join
            DataContext.Database.ExecuteSqlCommand("DELETE FROM [dbo].[LogicalPrinterShare] WHERE [LogicalPrinterId] = @p0 AND [Sharename] = @p1", logicalPrinterId, shareName);
        }
    }
}
