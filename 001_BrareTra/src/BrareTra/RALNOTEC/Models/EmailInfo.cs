using System;
using System.Net.Mail;

namespace BrareTra.RALNOTEC.Models
{
    /// <summary>
    /// The e-mail address check the rule e-mail action and its settings validate with.
    /// </summary>
    public static class EmailInfo
    {
        public static bool IsEmailValid(string address)
        {
            if (string.IsNullOrWhiteSpace(address))
                return false;
            try
            {
                return new MailAddress(address).Address == address.Trim();
            }
            catch (FormatException)
            {
                return false;
            }
        }
    }
}
