using System.Runtime.CompilerServices;

// The admin web site binds and calls the core library's internal services (ILicenseService,
// UnitOfWorkFactory, ...), as LicensingController's internal constructor shows.
[assembly: InternalsVisibleTo("BrareTra.RALNOTEC.Web")]
