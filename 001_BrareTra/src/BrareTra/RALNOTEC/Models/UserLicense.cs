/*
 * Ties a user id to its license bytes and the time it was licensed.
 */
using System;
namespace BrareTra.RALNOTEC.Models
{       
    public class UserLicense
    {
        public int UserId { get; set; }
        public byte[] License { get; set; }
        public DateTime LicensedOn { get; set; }
    }

}
