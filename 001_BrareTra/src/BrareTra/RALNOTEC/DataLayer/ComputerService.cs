/*
 * Manages the records of computers that print clients run on, through IComputerRepository. Read
 * and Write hand a repository delegate and the repository factory to _unitOfWorkFactory. Create
 * and Update check the name into a ValidateResult and stamp times before writing. AddUpdate and
 * Store are built from Get plus those two. List pages in memory unless a search term is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The computers print clients run on, over the computer repository: each call opens its own
    /// unit of work.
    /// </summary>
    public class ComputerService : BaseService, IComputerService
    {
        /// <summary>
        /// Builds its own factories, so a caller needs no injected dependencies.
        /// </summary>
        public ComputerService()
            : base(new UnitOfWorkFactory(), new RepositoryFactory())
        {
        }

        public ComputerService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
            : base(unitOfWorkFactory, repositoryFactory)
        {
        }

        private T Read<T>(Func<IComputerRepository, T> read)
        {
            return _unitOfWorkFactory.Read(_repositoryFactory, read);
        }

        private void Write(Action<IComputerRepository> write)
        {
            _unitOfWorkFactory.Write(_repositoryFactory, write);
        }

        public ValidateResult Create(Computer toCreate)
        {
            var result = new ValidateResult();
            if (string.IsNullOrWhiteSpace(toCreate.Name))
                result.AddError("Computer Name is required.", "Name");
            else if (Get(toCreate.Name) != null)
                result.AddError("A computer with this name exists.", "Name");
            if (!result.Success)
                return result;

            // Both fields get the same local-time value.
            toCreate.LastActivity = toCreate.DateModified = DateTime.Now;
            Write(r => r.Create(toCreate));
            return result;
        }

        /// <summary>
        /// A computer seen for the first time is recorded; a known one gets the client version it
        /// runs now and its activity time.
        /// </summary>
        public ValidateResult AddUpdate(string computerName, string clientVersion)
        {
            // A blank name skips the lookup and goes to Create, which then returns the "Computer
            // Name is required." error.
            var existing = string.IsNullOrWhiteSpace(computerName) ? null : Get(computerName);
            if (existing == null)
                return Create(new Computer { Name = computerName, ClientVersion = clientVersion });

            Write(r =>
            {
                r.UpdateLastClient(existing.ComputerId, clientVersion);
                // Reloads the row inside the same unit of work after UpdateLastClient and sets
                // LastActivity on that reloaded instance, which existing now refers to.
                existing = r.GetById(existing.ComputerId);
                existing.LastActivity = DateTime.Now;
            });
            return new ValidateResult();
        }

        /// <summary>
        /// Checks only that the name is not blank.
        /// </summary>
        public ValidateResult Update(Computer toUpdate)
        {
            var result = new ValidateResult();
            if (string.IsNullOrWhiteSpace(toUpdate.Name))
                result.AddError("Computer Name is required.", "Name");
            if (!result.Success)
                return result;

            toUpdate.DateModified = DateTime.Now;
            Write(r => r.Update(toUpdate));
            return result;
        }

        public ValidateResult UpdateAllComputers(PAAuthenticationOption? authOption, PADisconnectedOption? disconnectedOption)
        {
            // One repository call applies both options, nullable as passed, across all computers,
            // and the result never carries an error.
            Write(r => r.ResetAuthDisconnectedOptions(authOption, disconnectedOption));
            return new ValidateResult();
        }

        public Computer Get(int computerId)
        {
            return Read(r => r.GetById(computerId));
        }

        public Computer Get(string computerName)
        {
            return Read(r => r.GetByName(computerName));
        }

        public List<Computer> SearchComputers(string filter, PagingInfo pageInfo, out int totalCount)
        {
            int count = 0;
            // A lambda cannot assign an out parameter, so the count goes through a local first.
            var computers = Read(r => r.ListMatching(filter, pageInfo, out count));
            totalCount = count;
            return computers;
        }

        public ValidateResult DeleteComputers(List<int> ids)
        {
            // All deletes run inside one Write call, and the result is always empty of errors.
            Write(r => ids.ForEach(r.Delete));
            return new ValidateResult();
        }

        public List<Computer> List(PagingInfo pageInfo, out int totalCount)
        {
            // A non-empty Term hands paging to ListMatching, not to the code below.
            if (!string.IsNullOrEmpty(pageInfo.Term))
                return SearchComputers(pageInfo.Term, pageInfo, out totalCount);
            var all = Read(r => r.ListAll());
            totalCount = all.Count;
            // PageIndex counts from zero: index 2 with size 25 skips 50 names and returns the 51st
            // to 75th, while totalCount holds the count of all rows loaded before paging.
            return all.OrderBy(c => c.Name).Skip(pageInfo.PageIndex * pageInfo.PageSize).Take(pageInfo.PageSize).ToList();
        }

        public Computer GetComputerForEdit(int id, System.Security.Principal.IIdentity user)
        {
            // Ignores user and returns the same as Get(id).
            return Get(id);
        }

        public bool CanAlsoApprove(System.Security.Principal.IIdentity user, int id)
        {
            // Returns false for every user and id.
            return false;
        }

        public ValidateResult Store(Computer toStore, System.Security.Principal.IIdentity user, bool approve)
        {
            var stored = Get(toStore.ComputerId);
            if (stored == null)
            {
                var result = new ValidateResult();
                result.AddError("The computer is not found.", "ComputerId");
                return result;
            }

            // Only these three settings and UserModified are copied onto the stored row; any other
            // edited field in toStore is dropped.
            stored.AuthOption = toStore.AuthOption;
            stored.DisconnectedOption = toStore.DisconnectedOption;
            stored.DisableAutoUpdate = toStore.DisableAutoUpdate;
            // A null user leaves UserModified null.
            stored.UserModified = user?.Name;
            return Update(stored);
        }

        public int Delete(List<int> ids, int? userId)
        {
            // Each id costs its own read; ids with no row are dropped, so the log line and the
            // returned count cover only computers that were found.
            var found = ids.FindAll(id => Get(id) != null);
            DeleteComputers(found);
            NLog.LogManager.GetCurrentClassLogger().Info("User {0} deleted the computers {1}", userId, string.Join(", ", found));
            return found.Count;
        }
    }
}
