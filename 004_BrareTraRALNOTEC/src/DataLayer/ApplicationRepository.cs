/*
 * Data access for application records: creating, reading, listing, deleting and switching the
 * track option. Insert and Modify persist single records. Delete and UpdateAllTrackOption also
 * reach the detail repository obtained from the shared unit of work, using the application id as
 * the detail key.
 */
using BrareTra.Common.DataLayer;
using BrareTra.RALNOTEC.Models;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal class ApplicationRepository : BasicRulesRepository<Models.Application>, IApplicationRepository
    {
        public void Create(Models.Application toCreate)
        {
            Insert(toCreate);
        }

        public void Update(Models.Application toUpdate)
        {
            Modify(toUpdate);
        }

        /// <summary>
        /// Loading first puts matching rows into Local, so the Local query covers stored rows and
        /// rows already in memory. Marking entries Unchanged before assigning makes the current
        /// values the baseline, so the option switch registers as the pending change. This method
        /// issues no commit; details without a record are skipped.
        /// </summary>
        public void UpdateAllTrackOption(BrareTra.RALNOTEC.Models.PATrackOption from, BrareTra.RALNOTEC.Models.PATrackOption to)
        {
            // Matching applications are loaded into the context's Local cache first, so both
            // stored and already loaded applications are switched.
            this._rootSet.Where(a => a.TrackPAOption == from).Load();
            var clients = this._rootSet.Local.Where(a => a.TrackPAOption == from).ToList();

            IgnoreAll(clients);

            foreach (var client in clients)
                client.TrackPAOption = to;

            ApplicationDetailRepository details = this._unitOfWork.GetRepository<ApplicationDetailRepository>();

            ApplicationDetail detail = null;

            foreach (var client in clients)
            {
                detail = details.Get(client.Id);

                if (detail != null)
                    detail.PATrackOption = to;
            }
        }

        /// <summary>
        /// The application is removed first, then its detail under the same id. Neither step
        /// commits here.
        /// </summary>
        public void Delete(int applicationId)
        {
            var current = Get(applicationId);

            Remove(current);

            ApplicationDetailRepository detailsRepo = this._unitOfWork.GetRepository<ApplicationDetailRepository>();

            detailsRepo.Delete(applicationId);
        }

        /// <summary>
        /// Returns the first application whose name matches exactly, or null if none does.
        /// </summary>
        public Models.Application Get(string appName)
        {
            return (from app in this._rootSet
                    where app.Name == appName
                    select app).FirstOrDefault();
        }

        public Models.Application Get(int id)
        {
            return GetApplication(id);
        }

        /// <summary>
        /// Applications with status "E" are left out; the rest are sorted by name, A to Z.
        /// </summary>
        public List<Models.Application> ListAll()
        {
            return (from app in this._rootSet
                    where app.Status != "E"
                    orderby app.Name  ascending
                    select app).ToList() ;
        }
        
        private Models.Application GetApplication(int id, bool trackingChanges = false)
        {
            return GetBasic(id); 
        }
    }
}
