/*
 * Adds, edits, deletes and reads Application records through the base repository's root set and
 * context. Create picks a paper size from the already listed applications and then adds the
 * record. Update copies the incoming values onto the stored record, after fixing its status, page
 * count and dates. Reads go through GetApp and GetApps, which filter the root set and pass it to
 * QueryApplication. None of these methods call SaveChanges themselves.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Collections.Generic;

using BrareTra.RALNOTEC.Models;



namespace BrareTra.RALNOTEC.DataLayer
{
    internal class ApplicationRepository : BasicRulesRepository<Models.Application>, IApplicationRepository
    {
        /// <summary>
        /// Being a true constant, the record's UpdateDate is always used as the edit date in Update
        /// and UpdateAllTrackOption.
        /// </summary>
        private const bool TAKE_UPDATEDATE_FROM_RECORD = true;//Should we prefer the Update Date from the record or the time the record was saved
        #region IApplicationRepository Members


        public void Create(Application toCreate)
        {
            Log.Debug(string.Format("CREATE {0}", toCreate.Name));

            LogRepository.Instance.Create(toCreate);

            //Determine the Paper Size as if it doesnt exist then plug in the page count instead...
            int pageCount = toCreate.DebugPages.GetValueOrDefault(0);
            // When DebugPages is null or below 1, PageCount is converted and truncated instead, so
            // 3.7 becomes 3.
            if (pageCount < 1) pageCount = (int)Convert.ToDouble(toCreate.PageCount);
            // Takes the PaperSize of the application with the largest PageCount not above
            // pageCount. With entries for 1 and 5 pages and pageCount 4, the 1-page size wins.
            // When nothing matches, PaperSizeX keeps its value.
            toCreate.PaperSizeX = ((from p in ListAll()
                                    where p.PageCount <= pageCount && p.PaperSize != null
                                    orderby p.PageCount descending
                                    select p.PaperSize).FirstOrDefault()
                                   ) ?? toCreate.PaperSizeX;

            Insert(toCreate);
        }

        public void Update(Application toUpdate)
        {
            // The stored record is loaded first so its PageCount can be kept; a missing id makes
            // existing null, and the read below throws.
            Application existing = Get(toUpdate.Id);
            Log.Info(string.Format("UPDATE {0}", toUpdate.Name));
            toUpdate.Status = PAStatusType.Active;//If for some reason its set to Pending it must be reset now
            toUpdate.PageCount = existing.PageCount;
            // Dates before 2000-01-01, including default(DateTime), are replaced with local server
            // time.
            if (toUpdate.UpdateDate < new DateTime(2000, 1, 1))
            {
                Log.Debug(string.Format("UPDATE: The existing date ({0}) is invalid for the update logic, forcing server time", toUpdate.UpdateDate));
                toUpdate.UpdateDate = DateTime.Now;
            }
            if (TAKE_UPDATEDATE_FROM_RECORD)
                ((Models.PAEditableGeneric)toUpdate).EditDate = toUpdate.UpdateDate;
            // SetValues copies matching scalar values onto the tracked entity; Modify() then runs
            // DetectChanges to record them.
            DBContext.Entry(existing).CurrentValues.SetValues(toUpdate);
            Modify();
        }

        public void UpdateAllTrackOption(Models.PATrackOption from, Models.PATrackOption to)
        {
            // ListAll builds the full list first, so changing entries inside the loop does not
            // disturb the query.
            foreach (var existing in ListAll().Where(tx => tx.TrackOption == from))
            {
                Log.Info(string.Format("UPDATE Track Option on {0}", existing.Name));
                existing.TrackOption = to;
                if (TAKE_UPDATEDATE_FROM_RECORD)
                    EditHelper.ApplyEditDates(existing, existing.UpdateDate);
                Modify(existing);
            }
        }

        public void Delete(int applicationId)
        {
            // An unknown id returns null, and the log line then throws.
            var toDel = Get(applicationId);
            Log.Debug(string.Format("DELETE {0}", toDel.Name));
            Remove(toDel);
        }

        public Application Get(string appName)
        {
            // Yields null when no name matches, and the first row when several do.
            return _rootSet.Where(a => a.Name == appName).IncludeBasicRules().FirstOrDefault();
        }

        public Application Get(int id)
        {
            return GetApp(id);
        }

        public List<RALNOTEC.Models.Application> ListAll()
        {
            return GetApps();
        }
        #endregion

        #region Root Get Methods specific to root (Application is top of the tree)
        /// <summary>
        /// Gets the Application by the Unique property
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private Application GetApp(int id, bool noEditDate = false)
        {
            IQueryable<Application> apps = _rootSet.Where(a => a.Id == id);
            return QueryApplication(apps, noEditDate).FirstOrDefault();
        }

        private List<Application> GetApps()
        {
            // Root applications are those with no parent or with a Deleted parent.
            IQueryable<Application> apps = _rootSet.Where(a => a.Parent == null || a.Parent.Status == PAStatusType.Deleted);
            return QueryApplication(apps).ToList();
        }

        #endregion
    }
}
