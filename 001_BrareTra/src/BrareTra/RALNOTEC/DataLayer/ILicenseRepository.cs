using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Interface to the <see cref="License"/> data store.
    /// </summary>
    public interface ILicenseRepository
    {
        /// <summary>
        /// Updates a specified <see cref="License"/> in the data store.
        /// </summary>
        void Update(License toUpdate);

        /// <summary>
        /// Updates the license for a given instance of the applciation, to the value specified.
        /// </summary>
        /// <remarks>This method performs a blind upfate on the data store, regardless of any pre-existig records in the License table.</remarks>
        void UpdateInfo(byte[] licenseInfo);
		
        /// <summary>
        /// Updates the special "Notified" field on a license for a given instance of the application, to the value specified.
        /// </summary>
        /// <remarks>The only valid values are TODAY (the current date), and NIL (the notifed date is removed)</remarks>
        void UpdateNotified(bool resetDate = false);
		
        /// <summary>
        /// Gets the license for the present application instance, from the data store.
        /// </summary>
        License Get();

        /// <summary>
        /// Determines if any licenses exist in the data store, having been applied to the instance of the application.
        /// </summary>
        /// <remarks>A given installation on an instance will only ever have one license entry, even if multiple ones are assigned during its lifefime.</remarks>
        bool Exists();

    }
}
