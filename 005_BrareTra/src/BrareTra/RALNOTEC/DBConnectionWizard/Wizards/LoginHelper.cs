using System;
using System.Data.SQLite;
using System.Net;
using System.Security;
using BrareTra.RALNOTEC.DataLayer;

namespace BrareTra.RALNOTEC.DBConnectionWizard.Wizards
{
    /// <summary>
    /// The administrator gate of the interactive wizard.
    /// </summary>
    internal static class LoginHelper
    {
        /// <summary>
        /// True when the password is the PIN password of an active user of the administrators'
        /// security profile (1) in the wizard's database.
        /// </summary>
        public static bool CheckAdminPassword(SecureString password)
        {
            try
            {
                using (var connection = new SQLiteConnection(DBConnWizard.Settings.ConnectionString))
                using (var command = new SQLiteCommand("SELECT COUNT(*) FROM User WHERE SecurityProfileId = 1 AND IsActive = 1 AND Password = @Password", connection))
                {
                    command.Parameters.AddWithValue("@Password", PasswordEncoder.Encode(new NetworkCredential("", password).Password));
                    connection.Open();
                    return Convert.ToInt32(command.ExecuteScalar()) > 0;
                }
            }
            catch (SQLiteException)
            {
                return false;
            }
        }
    }
}
