using System;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Licensing
{
    /// <summary>
    /// Outcome of PAInstallation.Validate: the licence state and, when refused, why.
    /// </summary>
    internal sealed class PALicenseValidation
    {
        public PALicenseState LicenseState { get; set; }

        public PALicenseValidationError ErrorType { get; set; }
    }

    internal enum PALicenseValidationError
    {
        None = 0,
        Unlicensed,
        NoConnectors,
        InvalidHost,
        Expired
    }

    /// <summary>
    /// Seats licensed for one connector (copier) type.
    /// </summary>
    internal sealed class PAConnector
    {
        public PAConnector()
        {
        }

        public PAConnector(PACopierType copierType, int seatCount)
        {
            CopierType = copierType;
            SeatCount = seatCount;
        }

        public PACopierType CopierType { get; set; }

        public int SeatCount { get; set; }
    }

    /// <summary>
    /// Clock used by the licence decision.
    /// </summary>
    internal static class PAPlatform
    {
        public static DateTime GetCurrentDateTime()
        {
            return DateTime.Now;
        }

        public static TimeSpan GetDateDifference(DateTime later, DateTime earlier)
        {
            return later - earlier;
        }
    }

    /// <summary>
    /// The routine that unscrambles the seat part of a licence key is hidden in the maker's build
    /// and is not part of these sources. It is not rewritten here: reading a key's seats fails, so
    /// a keyed licence is refused (ProductLicense.Validate reports BadLicense).
    /// </summary>
    internal static class PAObfuscator
    {
        public static void A(ref string value)
        {
            throw new NotSupportedException("The licence key decoder is not part of this build.");
        }
    }
}
