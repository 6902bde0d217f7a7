/*
 * Groups six settable string and Uri values kept together for opening and naming a device session:
 * AuthURL and AuthPIN, AuthID and AuthName, and MFPUserID and MFPPassword. Every property is a
 * plain get/set with no checks or defaults, so any of them stays null until a caller sets it.
 */
using System;
using System.Web;

namespace BrareTra.RALNOTEC.LexmarkRegistration.Models
{
    public class AuthSession
    {
        /// <summary>
        /// Backing fields for the four wrapped properties below; there is no constructor, so none
        /// of them starts with a value.
        /// </summary>
        private String authId;
        private String authName;
        private String mfpUserId;
        private String mfpPassword;

        /// <summary>
        /// The device's session service and the PIN (administrator password) it opens a session with.
        /// </summary>
        public Uri AuthURL { get; set; }

        public string AuthPIN { get; set; }

        public string AuthID
        {
            get => authId;
            set
            {
                authId = value;
            }
        }

        public string AuthName
        {
            get => authName;
            set
            {
                authName = value;
            }
        }

        public string MFPUserID
        {
            get => mfpUserId;
            set
            {
                mfpUserId = value;
            }
        }

        public string MFPPassword
        {
            get => mfpPassword;
            set
            {
                mfpPassword = value;
            }
        }
    }
}
