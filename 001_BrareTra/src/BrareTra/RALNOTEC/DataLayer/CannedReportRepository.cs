/*
 * Data-access class for CannedReport records, built on BaseRepository over the shared
 * BrareTraUnitOfWork. Lookups by id, name or document return null and the per-document count
 * returns 0, while create, update and delete return without effect.
 */
namespace BrareTra.RALNOTEC.DataLayer
{
    using BrareTra.RALNOTEC.Models;
    using System.Collections.Generic;
    using System.Data.Entity;

    internal class CannedReportRepository : BaseRepository<CannedReport>, ICannedReportRepository
    {
        /// <summary>
        /// Only forwards the unit of work to BaseRepository; this class keeps no state of its own.
        /// </summary>
        public CannedReportRepository(BrareTraUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public int CountReportsForDocument(int documentId)
        {
            return 0;
        }

        public void Create(CannedReport toCreate)
        {
        }

        public void Delete(int toDelete)
        {
        }

        public CannedReport Get(int reportId)
        {
            return null;
        }

        public CannedReport Get(string name)
        {
            return null;
        }

        public List<CannedReport> ListReportsForDocument(int documentId)
        {
            return null;
        }

        public void Update(CannedReport toUpdate)
        {
        }
    }
}
