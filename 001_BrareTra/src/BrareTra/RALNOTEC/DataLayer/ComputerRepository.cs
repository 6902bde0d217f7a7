/*
 * Reads and writes Computer entities for the data layer. Create only stages the entity through the
 * base repository's Insert. Update and the read methods use DbContext or DB.Db, while
 * UpdateLastClient, ResetAuthDisconnectedOptions, SetAuthOptionFromTo and Delete each open a
 * context from DB.NewDb, change and save through it, and dispose it at the end of the block.
 * Update keeps the stored StitchLastClient, which UpdateLastClient is the method here that changes
 * it.
 */
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal class ComputerRepository : BaseRepository<Computer>, IComputerRepository
    {
        public ComputerRepository(BrareTraUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        #region Public methods

        public void Create(Computer toCreate)
        {
            AddComputer(toCreate);
        }

        public void Update(Computer toUpdate)
        {
            // An unknown id makes the update a no-op.
            var computer = DbContext.Computers.Find(toUpdate.Id);
            if (computer != null)
            {
                // do not update stitchLastClient
                toUpdate.StitchLastClient = computer.StitchLastClient;

                // SetValues copies every scalar of toUpdate onto the tracked computer, which is
                // why StitchLastClient was first overwritten with the stored value.
                DbContext.Entry(computer).CurrentValues.SetValues(toUpdate);

                // The computer was found through DbContext but is saved through DB.Db; the change
                // is stored only if both refer to the context tracking it.
                DB.Db.SaveChanges();
            }
        }

        public void UpdateLastClient(int computerId, string clientVersion)
        {
            // The context from DB.NewDb is disposed when the block ends; an unknown id leaves
            // everything unchanged.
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

        public void ResetAuthDisconnectedOptions(PAAuthenticationOption? authOption, PADisconnectedOption? disconnectedOption)
        {
            using (var db = DB.NewDb())
            {
                List<Computer> computerList;
                // Every computer gets each option that is passed.
                if (authOption != null || disconnectedOption != null)
                    computerList = db.Computers.ToList();
                else
                    computerList = new List<Computer>();

                foreach (var computer in computerList)
                {
                    bool needsUpdate = false;
                    if (authOption != null)
                    {
                        if (computer.AuthOption != authOption.Value)
                        {
                            computer.AuthOption = authOption.Value;
                            needsUpdate = true;
                        }

                    }
                    
                    if(disconnectedOption != null)
                    {
                        if (computer.DisconnectedOption != disconnectedOption.Value)
                        {
                            computer.DisconnectedOption = disconnectedOption.Value;
                            needsUpdate = true;
                        }
                    }

                    // SaveChanges runs once per changed computer, so each is committed as soon as
                    // it changes, and computers already at the target values cause no write.
                    if (needsUpdate)
                        db.SaveChanges();
                    
                }
            }
        }

        /// <summary>
        /// Only computers currently on from are selected, so when from equals to the inner check
        /// finds nothing to change.
        /// </summary>
        public void SetAuthOptionFromTo(PAAuthenticationOption from, PAAuthenticationOption to)
        {
            using (var db = DB.NewDb())
            {
                var computerList = (from cmp in db.Computers
                                    where cmp.AuthOption == @from
                                    select cmp).ToList();

                foreach (var computer in computerList)
                {
                    if (computer.AuthOption != to)
                    {
                        computer.AuthOption = to;
                        db.SaveChanges();
                    }
                }
            }
        }

        public void Delete(int computerId)
        {
            using (var db = DB.NewDb())
            {
                var computer = (from cmp in db.Computers
                                where cmp.Id == computerId
                                select cmp).FirstOrDefault();
                // An unknown id is ignored rather than reported.
                if (computer != null)
                {
                    db.Computers.Remove(computer);
                    db.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Returns null when no computer has the id.
        /// </summary>
        public Computer GetById(int computerId)
        {
            return DB.Db.Computers
              .FirstOrDefault(e => e.Id == computerId);
        }

        /// <summary>
        /// Uniqueness of names is not checked here; with several matches the first row the query
        /// returns is used.
        /// </summary>
        public Computer GetByName(string computerName)
        {
            return DB.Db.Computers
              .FirstOrDefault(e => e.Name == computerName);
        }

        public List<Computer> ListAll()
        {
            return DB.Db.Computers
                     .OrderBy(c => c.Name)
                     .ToList();
        }

        /// <summary>
        /// A null or empty filter yields no rows and a total of 0 instead of listing everything.
        /// totalCount counts name matches before paging. PageIndex is zero-based: PageIndex 2 with
        /// PageSize 20 skips 40 rows and returns up to 20.
        /// </summary>
        public List<Computer> ListMatching(string filter, PagingInfo pageInfo, out int totalCount)
        {
            if (string.IsNullOrEmpty(filter))
            {
                totalCount = 0;
                return new List<Computer>();
            }
            var query = from c in DbContext.Computers
                        where c.Name.Contains(filter)
                        select c;

            totalCount = query.Count();

            // Ordering by name before Skip is needed because Entity Framework pages only sorted
            // queries; it also keeps pages stable between calls.
            return query.OrderBy(c => c.Name).Skip(pageInfo.PageIndex * pageInfo.PageSize)
                                    .Take(pageInfo.PageSize)
                                    .ToList();
        }

        #endregion

        /// <summary>
        /// Stages a new computer on the unit of work's context; the unit of work saves it.
        /// </summary>
        private void AddComputer(Computer toAdd)
        {
            Insert(toAdd);
        }
    }
}
