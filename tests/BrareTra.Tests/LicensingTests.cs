using System;
using BrareTra.RALNOTEC.Licensing;
using BrareTra.RALNOTEC.Models;
using License = BrareTra.RALNOTEC.Licensing.License;
using Xunit;

namespace BrareTra.Tests
{
    public class LicensingTests
    {
        [Fact]
        public void FreshInstallRunsAsTrialWithItsLimits()
        {
            var record = new License { DateCreated = DateTime.UtcNow.Date };

            var license = new LicenseManager().DbToProductLicense(record);
            var result = license.Validate();

            Assert.True(result.Success);
            Assert.Equal(PALicenseState.Trial, result.ValidState);
            Assert.True(license.IsTrial);
            Assert.Equal(License.TrialDocumentCount, license.DocumentsMonthly);
            Assert.Equal(License.TrialPrinterCount, license.PrinterLimit);
            Assert.Equal(License.TrialUserCount, license.UserCount);
            Assert.Equal(record.DateCreated.AddDays(License.TrialDays), license.ValidTo);
        }

        [Fact]
        public void TrialPastItsDaysIsRefusedAsExpired()
        {
            var record = new License { DateCreated = DateTime.UtcNow.Date.AddDays(-License.TrialDays - 1) };

            var result = new LicenseManager().DbToProductLicense(record).Validate();

            Assert.False(result.Success);
            Assert.Equal(PALicenseState.Expired, result.ValidState);
        }
    }
}
