/*
 * Keeps one license record. Get reads it as the only row of the set, and every write goes through
 * Update, which stores it at once.
 */
using BrareTra.RALNOTEC.Models;
using System;
using System.Linq;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal class LicenseRepository : BaseRepository<License>, ILicenseRepository
    {
        public LicenseRepository(BrareTraUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
        }

        public bool Exists()
        {
            return (Get() != null);
        }

        public License Get()
        {
            // SingleOrDefault gives null on an empty table and throws if more than one license row
            // exists.
            return _rootSet.SingleOrDefault();
        }

        public void Update(License toUpdate)
        {
            // a record not stored yet (id 0) is added
            if (toUpdate.LicenseId == 0)
                Insert(toUpdate);
            else if (DbContext.Entry(toUpdate).State == System.Data.Entity.EntityState.Detached)
                Modify(toUpdate);
            // An entity the context already tracks is not inserted or marked modified, because
            // SaveChanges alone writes its changes.
            DbContext.SaveChanges();
        }

        public void UpdateInfo(byte[] licenseInfo)
        {
            // Expects a stored license, since Get returns null when there is none.
            var license = Get();
            license.LicenseData = licenseInfo;
            Update(license);
        }

        public void UpdateNotified(bool resetDate = false)
        {
            var license = Get();
            license.LastNotified = resetDate ? null : (DateTime?)DateTime.Now;
            Update(license);
        }
    }
}
