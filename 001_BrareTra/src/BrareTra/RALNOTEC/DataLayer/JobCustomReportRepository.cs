/*
 * Manages custom job reports: create, update, delete by id, lookup by id or name, and listing.
 * Listing for a user follows the user's group memberships to the report-group links and then to
 * the reports. It also adds reports whose creator id is zero, which every user receives. Single
 * reads return null when nothing matches, and writes save immediately. Database exceptions inside
 * the try blocks are caught only to be rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrareTra.RALNOTEC.Models;
namespace BrareTra.RALNOTEC.DataLayer
{
    class JobCustomReportRepository : BaseRepository<JobCustomReport>, IJobCustomReportRepository 
    {
        public void Create(JobCustomReport toCreate)
        {

            LogAction("Creating custom report", GetDatabase());

            try
            {

                GetDatabase().JobCustomReports.Add(toCreate);
                GetDatabase().SaveChanges();

                LogAction("Created custom report", GetDatabase());

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        public void Delete(int reportId)
        {

            LogAction("Deleting custom report (" + reportId + ")", GetDatabase());

            try
            {

                // RemoveRange loads the matching rows and marks them deleted; an unknown id
                // removes nothing and raises no error.
                GetDatabase().JobCustomReports.RemoveRange(GetDatabase().JobCustomReports.Where(x => x.ReportId == reportId));
                GetDatabase().SaveChanges();

                LogAction("Deleted custom report (" + reportId + ")", GetDatabase());

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        public JobCustomReport GetById(int id)
        {

            JobCustomReport toReturn = null;

            LogAction("Retrieving custom report by id (" + id + ")", GetDatabase());

            try
            {

                toReturn = GetDatabase().JobCustomReports.Where(x => x.ReportId == id).FirstOrDefault();

                LogAction("Retrieved custom report by id (" + id + ")", GetDatabase());

            }
            catch (Exception ex)
            {
                throw ex;
            }

            return toReturn;
        }

        public JobCustomReport GetByName(string name)
        {

            JobCustomReport toReturn = null;

            LogAction("Retrieving custom report by name (" + name + ")", GetDatabase());

            try
            {

                // Names are not checked for uniqueness here, so when several reports share a name
                // only one is returned, and no match gives null.
                toReturn = GetDatabase().JobCustomReports.Where(x => x.Name == name).FirstOrDefault();

                LogAction("Retrieved custom report by name (" + name + ")", GetDatabase());

            }
            catch (Exception ex)
            {
                throw ex;
            }

            return toReturn;

        }

        public List<JobCustomReport> ListAll()
        {

            List<JobCustomReport> toReturn = null;

            LogAction("Retrieving all custom reports", GetDatabase());

            try
            {

                toReturn = GetDatabase().JobCustomReports.ToList();

                LogAction("Retrieved all custom reports", GetDatabase());

            }
            catch (Exception ex)
            {
                throw ex;
            }

            return toReturn;
        }

        public List<JobCustomReport> ListAllForUser(int userId)
        {

            // This runs outside the try block. A user with no memberships skips the group lookup
            // but still receives the zero-creator reports appended below.
            List<int> groupIds = GetDatabase().UserGroupMemberships.Where(x => x.UserId == userId).Select(x => x.GroupId).Distinct().ToList();

            List<JobCustomReport> toReturn = new List<JobCustomReport>();

            try
            {

                if (groupIds.Count > 0)
                {

                    // Distinct keeps a report shared by several of the user's groups from being
                    // added twice: if groups 3 and 5 both link report 11, it appears once.
                    List<int> reportIds = GetDatabase().ReportGroupMemberships.Where(x => groupIds.Contains(x.GroupId)).Select(x => x.ReportId).Distinct().ToList();

                    foreach (int reportId in reportIds)
                    {

                        // Each id costs its own query and pair of log lines through GetById. Ids
                        // whose report no longer exists come back null and are skipped.
                        JobCustomReport toAdd = GetById(reportId);

                        if (toAdd != null)
                        {
                            toReturn.Add(toAdd);
                        }

                    }

                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

            //Add old reports from pre 200 upgrade
            List<JobCustomReport> oldReports = GetDatabase().JobCustomReports.Where(x => x.CreatedByUserId == 0).ToList();
            // Skips any zero-creator report already reached through a group. With group reports 10
            // and 11 and zero-creator reports 11 and 20, the result is 10, 11, 20.
            toReturn.AddRange(oldReports.Where(x => !toReturn.Any(r => r.ReportId == x.ReportId)).ToList());

            return toReturn;
        }

        public void Update(JobCustomReport toUpdate)
        {

            LogAction("Updating custom report with id (" + toUpdate.ReportId + ")", GetDatabase());

            try
            {

                // Setting the state to Modified attaches the object if needed and overwrites every
                // column of the row from it.
                GetDatabase().Entry<JobCustomReport>(toUpdate).State = System.Data.Entity.EntityState.Modified;

                GetDatabase().SaveChanges();

                LogAction("Updated custom report with id (" + toUpdate.ReportId + ")", GetDatabase());

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
    }
}
