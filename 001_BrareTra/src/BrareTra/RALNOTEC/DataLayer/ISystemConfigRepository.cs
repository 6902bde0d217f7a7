using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// Interface for the System Config Repository.
    /// </summary>
    public interface ISystemConfigRepository
    {
        /// <summary>
        /// Returns the single system configuration record.
        /// </summary>
        SystemConfig Get();

        /// <summary>
        /// Retrieves the data for the email logo currently set in the database.
        /// </summary>
        /// <returns></returns>
        byte[] GetEmailLogo();

        /// <summary>
        /// Retrieves the data for the report logo currently set in the database.
        /// </summary>
        /// <returns></returns>
        byte[] GetReportLogo();

        /// <summary>
        /// Writes back the system configuration record.
        /// </summary>
        void Update(SystemConfig toUpdate);

        /// <summary>
        /// Replaces the stored email logo with the given image bytes.
        /// </summary>
        void UpdateEmailLogo(byte[] imageData);

        /// <summary>
        /// Replaces the stored report logo with the given image bytes.
        /// </summary>
        void UpdateReportLogo(byte[] imageData);                
    }
}
