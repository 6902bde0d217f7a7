using System;
using System.Security.Cryptography;
using System.Text;

namespace BrareTra.RALNOTEC.DataLayer
{
    /// <summary>
    /// The stored form of a user's PIN password: one-way, the same for the same password, so the
    /// stored value can be compared in a query.
    /// </summary>
    public static class PasswordEncoder
    {
        public static string Encode(string password)
        {
            if (password == null)
                return null;
            using (var sha = SHA256.Create())
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(password)));
        }
    }
}
