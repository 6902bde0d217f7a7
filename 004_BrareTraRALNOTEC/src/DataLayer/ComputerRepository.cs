using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using BrareTra.RALNOTEC.DataLayer.Utility;
using BrareTra.RALNOTEC.Enums;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Data access for Computer records. Changes are only staged on the shared Context here.
    /// </summary>
    internal class ComputerRepository : BaseRepository<Computer>, IComputerRepository
    {
        #region IComputerRepository

        /// <summary>
        /// Creates the provided Computer.
        /// </summary>
        /// <param name="toCreate"></param>
        public void Create(Computer toCreate)
        {
            // DateAdded uses local time, not UTC.
            toCreate.DateAdded = DateTime.Now;
            toCreate.LastAvailable = Computer.LastAvailableInit;

            // Every new computer starts with Unknown status and the shared LastAvailable start
            // value, whatever the caller supplied.
            toCreate.Status = ComputerStatus.Unknown;

            //for new computers, the client version should be null, as that identifies whether or not a computer is a local computer or remote one
            toCreate.ClientVersion = null;

            //add the computer
            Context.Computers.Add(toCreate);
        }

        /// <summary>
        /// Updates the provided Computer.
        /// </summary>
        /// <param name="toUpdate"></param>
        public void Update(Computer toUpdate)
        {
            // GetById uses Single, so an unknown ComputerId throws instead of returning null.
            var existing = GetById(toUpdate.ComputerId);

            existing.AuthenticationOption = toUpdate.AuthenticationOption;
            existing.DisconnectedOption = toUpdate.DisconnectedOption;
            existing.DisconnectedUserDefault = toUpdate.DisconnectedUserDefault;
            existing.DisconnectedUserMaximum = toUpdate.DisconnectedUserMaximum;

            // Only the authentication and disconnected settings are copied; fields such as Name
            // and ClientVersion are not changed by Update.
            Context.Computers.SetWithPermissions(existing);
        }

        /// <summary>
        /// Updates the client version of the Computer.
        /// </summary>
        /// <param name="computerId"></param>
        /// <param name="clientVersion"></param>
        public void UpdateLastClient(int computerId, string clientVersion)
        {
            var existing = GetById(computerId);

            existing.ClientVersion = clientVersion;

            Context.Computers.SetWithPermissions(existing);
        }

        /// <summary>
        /// Resets the provided Authentication and Disconnected Options.
        /// </summary>
        /// <param name="authOption"></param>
        /// <param name="disconnectedOption"></param>
        public void ResetAuthDisconnectedOptions(PAAuthenticationOption? authOption, PADisconnectedOption? disconnectedOption)
        {
            IList<Computer> computers = new List<Computer>();

            // If both options are null, computers stays empty and nothing is reset.
            if (authOption != null && disconnectedOption != null)
            {
                computers = Context.Computers.Where(computer => computer.AuthenticationOption.Id == (int)authOption && computer.DisconnectedOption.Id == (int)disconnectedOption).ToList();
            }
            else if(authOption != null && disconnectedOption == null)
            {
                computers = Context.Computers.Where(computer => computer.AuthenticationOption.Id == (int)authOption).ToList();
            }
            else if (authOption == null && disconnectedOption != null)
            {
                computers = Context.Computers.Where(computer => computer.DisconnectedOption.Id == (int)disconnectedOption).ToList();
            }

            foreach (var computer in computers)
            {
                // Matching computers go back to authentication option All and disconnected option
                // UseComputerSetting, with both user counts set to 0.
                computer.AuthenticationOption = Context.AuthenticationOptions.Find((int)PAAuthenticationOption.All);
                computer.DisconnectedOption = Context.DisconnectedOptions.Find((int)PADisconnectedOption.UseComputerSetting);

                computer.DisconnectedUserDefault = 0;
                computer.DisconnectedUserMaximum = 0;

                Context.Computers.SetWithPermissions(computer);
            }
        }

        /// <summary>
        /// Sets the Authentication Option for computers.
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        public void SetAuthOptionFromTo(PAAuthenticationOption @from, PAAuthenticationOption to)
        {
            IList<Computer> computers = new List<Computer>();

            computers = Context.Computers.Where(computer => computer.AuthenticationOption.Id == (int)@from).ToList();
            
            foreach (var computer in computers)
            {
                // Find runs once per computer, but the context cache returns the same tracked
                // entity after the first lookup.
                computer.AuthenticationOption = Context.AuthenticationOptions.Find((int)to);

                Context.Computers.SetWithPermissions(computer);
            }
        }

        /// <summary>
        /// Deletes the Computer with the provided ID.
        /// </summary>
        /// <param name="computerId"></param>
        public void Delete(int computerId)
        {
            var existing = GetById(computerId);

            Context.Computers.Remove(existing);
        }

        /// <summary>
        /// Gets the Computer with the provided ID.
        /// </summary>
        /// <param name="computerId"></param>
        /// <returns></returns>
        public Computer GetById(int computerId)
        {
            // Both option navigations are loaded so callers can read them without lazy loading.
            return Context.Computers.Include(c => c.AuthenticationOption).Include(c => c.DisconnectedOption).Single(c => c.ComputerId == computerId);
        }

        /// <summary>
        /// Gets the Computer with the provided name.
        /// </summary>
        /// <param name="computerName"></param>
        /// <returns></returns>
        public Computer GetByName(string computerName)
        {
            // Names should be unique. When duplicates turn up, the first one returned is kept and
            // the others are marked for delete when this lookup runs.
            var results = Context.Computers.Where(c => c.Name == computerName).ToList();

            //check for duplicate computers
            if (results.Count() > 1)
            {
                //remove duplicate computers
                for (int i = results.Count() - 1; i > 0; i--)
                {
                    Context.Computers.Remove(results[i]);
                }
            }

            // Returns null when no computer has this name.
            return results.FirstOrDefault();
        }

        /// <summary>
        /// Lists all stored Computers.
        /// </summary>
        /// <returns></returns>
        public List<Computer> ListAll()
        {
            return Context.Computers.ToList();
        }

        /// <summary>
        /// Lists Computers matching the provided filter and paging criteria.
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="pageInfo"></param>
        /// <param name="totalCount"></param>
        /// <returns></returns>
        public List<Computer> ListMatching(string filter, PagingInfo pageInfo, out int totalCount)
        {
            // Ordering by Name is required before Skip in LINQ to Entities, and it gives paging a
            // stable order.
            var matching = Context.Computers.Where(c => c.Name.Contains(filter)).OrderBy(c => c.Name);
            // PageNumber is 1-based. For example, PageSize 20 and PageNumber 3 skip 40 rows and
            // take rows 41 to 60.
            var limited = matching.Skip(pageInfo.PageSize * (pageInfo.PageNumber - 1)).Take(pageInfo.PageSize);
            // totalCount is the number of all matches, not just the rows on this page.
            totalCount = matching.Count();

            return limited.ToList();
        }

        #endregion
    }
}
