/*
 * Keeps logical printers in the inherited dataset and finds them by id, by printer key or by share
 * name. Update and DeleteShare change the stored printer in place, and share lookups search each
 * printer's LogicalPrinterShares collection.
 */
using System;

using System.Collections.Generic;

using System.Linq;



using BrareTra.RALNOTEC.Models;



namespace BrareTra.RALNOTEC.DataLayer

{
    internal class LogicalPrinterRepository : BaseRepository<LogicalPrinter>, ILogicalPrinterRepository

    {

        #region Repository Abstraction



        public void Create(LogicalPrinter toCreate)

        {

            dataset.Add(toCreate);

        }



        public void Update(LogicalPrinter toUpdate)

        {

            // Copies the editable fields onto the stored printer found by id, and LogicalPrinterID
            // keeps its stored value.
            LogicalPrinter target = GetById(toUpdate.LogicalPrinterID);



            target.Description = toUpdate.Description;

            target.Location = toUpdate.Location;

            target.PrinterKey = toUpdate.PrinterKey;

            target.GroupID = toUpdate.GroupID;

            // The old share collection is cleared only when the caller passed a different
            // instance, because clearing the same instance would also empty the incoming shares
            // before they are assigned.
            if (!ReferenceEquals(target.LogicalPrinterShares, toUpdate.LogicalPrinterShares))
            {
                target.LogicalPrinterShares.Clear();

                target.LogicalPrinterShares = toUpdate.LogicalPrinterShares;
            }

        }



        public bool Exists(string logicalKey)

        {

            // Returns true when at least one printer has this key.
            return dataset.Count(p => p.PrinterKey == logicalKey) > 0;

        }



        public LogicalPrinter GetById(int logicalPrinterId)

        {

            return dataset.FirstOrDefault(

                lp => lp.LogicalPrinterID == logicalPrinterId);

        }



        public LogicalPrinter GetByKey(string printerKey)

        {

            return dataset.FirstOrDefault(lp => lp.PrinterKey == printerKey);

        }



        public LogicalPrinter GetByShare(string shareName)

        {

            // Returns the first printer that owns a share with this name, or null when no printer
            // does.
            return dataset.FirstOrDefault(lp => lp.LogicalPrinterShares.Any(s => s.ShareName == shareName));

        }



        public void Delete(int id)

        {

            dataset.Remove(GetById(id));

        }

        #endregion



        public void DeleteShare(int logicalPrinterId, string shareName)

        {

            // The printer must exist, since its shares are read directly. The first share with the
            // given name is then removed from that printer's collection.
            var logicalPrinter = dataset.FirstOrDefault(p => p.LogicalPrinterID == logicalPrinterId);

            var share = logicalPrinter.LogicalPrinterShares.FirstOrDefault(s => s.ShareName == shareName);

            logicalPrinter.LogicalPrinterShares.Remove(share);

        }

    }

}
