using BrareTra.RALNOTEC.Models;
using System;
using System.Linq;

namespace BrareTra.RALNOTEC.DataLayer
{
    internal class LicenseRepository : BaseRepository<License>, ILicenseRepository
    {
        public bool Exists()
        {
            return (Get() != null);
        }

        public License Get()
        {
            // The table is expected to hold at most one license row; a second row makes this
            // throw.
            return PA7Query<License>().SingleOrDefault();
        }

        public void Update(License toUpdate)
        {
            base.Update(toUpdate);
        }

        public void UpdateInfo(byte[] licenseInfo)
        {
            // Requires an existing license, since Get returns null when none is stored.
            var license = Get();
            license.SystemInfo = licenseInfo;
            Update(license);
        }

        public void UpdateNotified(bool resetDate = false)
        {
            var license = Get();
            // Passing true clears the notice date to null, otherwise it stamps the local time.
            license.ExpiryLastNotified = resetDate ? null : (DateTime?)DateTime.Now;
            Update(license);
        }
    }
}
