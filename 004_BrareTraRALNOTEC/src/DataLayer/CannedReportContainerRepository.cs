/*
 * Stores and reads canned report containers through the generic base repository, passing each call
 * on and using CannedReportID as the key for lookups and updates.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;
using System.Data.Entity;
using BrareTra.RALNOTEC.DataLayer;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal class CannedReportContainerRepository : BaseRepository<CannedReportContainer>, ICannedReportContainerRepository
    {
        public int ChildCount(int documentId)
        {
            //Not applicable for this implementation
            return 0;
        }

        public void Create(CannedReportContainer toCreate)
        {
            base.Create(toCreate);
        }

        public void Delete(int toDelete)
        {
            base.Delete(toDelete);
        }

        public CannedReportContainer Get(int reportId)
        {
            // Fetch takes a predicate, so this lookup matches on the report id rather than on a
            // separate key argument.
            return Fetch(e => e.CannedReportID == reportId);
        }

        public CannedReportContainer Get(string name)
        {
            return Fetch(e => e.Name == name);
        }

        public List<CannedReportContainer> ListAll(PagingInfo pageInfo, out int totalCount)
        {
            // The filter admits every row with a positive id, so this pages over all stored
            // containers and takes totalCount from ListAllByFilter.
            return ListAllByFilter(r => r.CannedReportID > 0, pageInfo, out totalCount);
        }

        public List<CannedReportContainer> ListForUser(int userId, PagingInfo pageInfo, out int totalCount)
        {
            totalCount = 0;
            return null;
        }

        public void Update(CannedReportContainer toUpdate)
        {
            // The key comes from the object itself, so CannedReportID must be set before calling.
            base.Update(toUpdate, toUpdate.CannedReportID);
        }
    }
}
