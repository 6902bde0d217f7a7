using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Data access for computers and their rules owner; mixes the shared context with short-lived
    /// contexts.
    /// </summary>
    internal class ComputerRepository : BaseRepository<Computer>, IComputerRepository
    {
        #region Public methods

        public void Create(Computer toCreate)
        {
            AddComputer(toCreate);
        }

        public void Update(Computer toUpdate)
        {
            // RulesOwner is included so UpdateRulesOwner receives a loaded owner; an unknown id
            // makes the update a no-op.
            var computer = DB.Db.Computers.Include("RulesOwner").FirstOrDefault(f => f.Id == toUpdate.Id);
            if (computer != null)
            {
                // do not update stitchLastClient
                toUpdate.StitchLastClient = computer.StitchLastClient;

                // The incoming values, with the stored client version copied back, go into
                // OriginalValues before the rules merge.
                DB.Db.Entry(computer).OriginalValues.SetValues(toUpdate);

                UpdateRulesOwner(computer.RulesOwner, toUpdate.RulesOwner);

                DB.Db.SaveChanges();
            }
        }

        public void UpdateLastClient(int computerId, string clientVersion)
        {
            // A separate short-lived context so only the client version is saved, independent of
            // pending changes on the shared one.
            using (var db = DB.NewDb())
            {
                var computer = (from cmp in db.Computers
                                where cmp.Id == computerId
                                select cmp).FirstOrDefault();
                if (computer != null)
                {
                    computer.StitchLastClient = clientVersion;
                    db.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Resets computers set to USE_GROUP back to INHERIT for whichever options are non-null;
        /// both null changes nothing.
        /// </summary>
        public void ResetAuthDisconnectedOptions(PAAuthenticationOption? authOption, PADisconnectedOption? disconnectedOption)
        {
            using (var db = DB.NewDb())
            {
                List<Computer> computerList;
                // With both options given, only computers using the group value for both are
                // selected.
                if (authOption != null && disconnectedOption != null)
                    computerList = db.Computers.Where(e => e.AuthOption == PAAuthenticationOption.USE_GROUP && e.DisconnectedOption == PADisconnectedOption.USE_GROUP).ToList();
                else if (authOption != null)
                    computerList = db.Computers.Where(e => e.AuthOption == PAAuthenticationOption.USE_GROUP).ToList();
                else if (disconnectedOption != null)
                    computerList = db.Computers.Where(e => e.DisconnectedOption == PADisconnectedOption.USE_GROUP).ToList();
                else
                    computerList = new List<Computer>();

                foreach (var computer in computerList)
                {
                    bool needsUpdate = false;
                    if (authOption != null)
                    {
                        var oldAuthOption = (byte)authOption;
                        var newAuthOption = (byte)PAAuthenticationOption.INHERIT;
                        if (db.Entry(computer).OriginalValues.GetValue<byte>("AuthOption") != newAuthOption)
                        {
                            // The original value is overwritten with the passed option and the
                            // current set to INHERIT, so the change tracker sees a difference and
                            // writes the column.
                            db.Entry(computer).OriginalValues.SetValues(new { AuthOption = oldAuthOption });
                            db.Entry(computer).CurrentValues.SetValues(new { AuthOption = newAuthOption });
                            needsUpdate = true;
                        }

                    }
                    
                    if(disconnectedOption != null)
                    {
                        var oldOption = (byte)disconnectedOption;
                        var newOption = (byte)PADisconnectedOption.INHERIT;
                        if (db.Entry(computer).OriginalValues.GetValue<byte>("DisconnectedOption") != newOption)
                        {
                            db.Entry(computer).OriginalValues.SetValues(new { DisconnectedOption = oldOption });
                            db.Entry(computer).CurrentValues.SetValues(new { DisconnectedOption = newOption });
                            needsUpdate = true;
                        }
                    }

                    // Saved per computer, so one failing save leaves earlier computers already
                    // changed.
                    if (needsUpdate)
                        db.SaveChanges();
                    
                }
            }
        }

        /// <summary>
        /// Moves every computer from one authentication option to another, saving each row
        /// separately.
        /// </summary>
        public void SetAuthOptionFromTo(PAAuthenticationOption from, PAAuthenticationOption to)
        {
            using (var db = DB.NewDb())
            {
                var oldAuthOption = (byte)from;
                var newAuthOption = (byte)to;
                var computerList = (from cmp in db.Computers
                                    where cmp.AuthOption == @from
                                    select cmp).ToList();

                foreach (var computer in computerList)
                {
                    // When from equals to, nothing is written.
                    if (db.Entry(computer).OriginalValues.GetValue<byte>("AuthOption") != newAuthOption)
                    {
                        db.Entry(computer).OriginalValues.SetValues(new { AuthOption = oldAuthOption });
                        db.Entry(computer).CurrentValues.SetValues(new { AuthOption = newAuthOption });
                        db.SaveChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Loads the rules owner with the computer so DeleteComputer can reach it.
        /// </summary>
        public void Delete(int computerId)
        {
            using (var db = DB.NewDb())
            {
                var computer = (from cmp in db.Computers.Include("RulesOwner")
                                where cmp.Id == computerId
                                select cmp).FirstOrDefault();
                if (computer != null)
                {
                    DeleteComputer(computer);
                    db.SaveChanges();
                }
            }
        }

        public Computer GetById(int computerId)
        {
            return DB.Db.Computers
              .Include("RulesOwner.PaperRules.Pages")
              .Include("RulesOwner.PaperRules.PriceProfile")
              .Include("RulesOwner.CounterRules.Limit")
              .Include("RulesOwner.CounterRules.PriceProfile")
              .Include("RulesOwner.Limits")
              .FirstOrDefault(e => e.Id == computerId);
        }

        public Computer GetByName(string computerName)
        {
            return DB.Db.Computers
              .Include("RulesOwner.PaperRules.PriceProfile")
              .Include("RulesOwner.CounterRules.PriceProfile")
              .Include("RulesOwner.Limits")
              .Include("RulesOwner.Usages")
              .FirstOrDefault(e => e.Name == computerName);
        }

        public List<Computer> ListAll()
        {
            return DB.Db.Computers
                     .Include("RulesOwner.Limits")
                     .OrderBy(c => c.Name)
                     .ToList();
        }

        /// <summary>
        /// An empty or null filter returns no computers and a count of 0 rather than all of them.
        /// </summary>
        public List<Computer> ListMatching(string filter, PagingInfo pageInfo, out int totalCount)
        {
            if (string.IsNullOrEmpty(filter))
            {
                totalCount = 0;
                return new List<Computer>();
            }
            var query = from c in DB.Db.Computers.Include("RulesOwner.Limits")
                        where c.Name.Contains(filter)
                        select c;

            // Total is counted before paging so callers get the full match count.
            totalCount = query.Count();
            

            // currentPage is 1-based: page 3 with 20 per page skips 40 and takes 20.
            return query.OrderBy(c=>c.Name).Skip((pageInfo.currentPage - 1) * pageInfo.itemsPerPage)
                                    .Take(pageInfo.itemsPerPage)
                                    .ToList();
        }

        #endregion
    }
}
