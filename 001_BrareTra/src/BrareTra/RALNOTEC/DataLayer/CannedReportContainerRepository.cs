/*
 * Data-access class for CannedReportContainer records, built on BaseRepository over the shared
 * BrareTraUnitOfWork. Lookups by id or name return null and ChildCount returns 0. The paged lists
 * return null with a total of 0, and create, update and delete return without effect.
 */
namespace BrareTra.RALNOTEC.DataLayer
{
    using BrareTra.RALNOTEC.Models;
    using System.Collections.Generic;

    internal class CannedReportContainerRepository : BaseRepository<CannedReportContainer>, ICannedReportContainerRepository
    {
        public CannedReportContainerRepository(BrareTraUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public int ChildCount(int documentId)
        {
            return 0;
        }

        public void Create(CannedReportContainer toCreate)
        {
        }

        public void Delete(int toDelete)
        {
        }

        public CannedReportContainer Get(int reportId)
        {
            return null;
        }

        public CannedReportContainer Get(string name)
        {
            return null;
        }

        /// <summary>
        /// C# requires an out parameter to be assigned on every return path, so totalCount is set
        /// to 0 before the null list is returned.
        /// </summary>
        public List<CannedReportContainer> ListAll(PagingInfo pageInfo, out int totalCount)
        {
            totalCount = 0;
            return null;
        }

        /// <summary>
        /// Same out-parameter rule as ListAll: totalCount is 0 for any userId or page.
        /// </summary>
        public List<CannedReportContainer> ListForUser(int userId, PagingInfo pageInfo, out int totalCount)
        {
            totalCount = 0;
            return null;
        }

        public void Update(CannedReportContainer toUpdate)
        {
        }
    }
}
