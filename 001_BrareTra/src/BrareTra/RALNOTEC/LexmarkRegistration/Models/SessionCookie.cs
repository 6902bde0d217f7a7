/*
 * Holds a device session and turns it into a cookie header: Key names the header, and Value joins
 * sessionName and sessionid with an equals sign. The one-argument constructor trims the id and
 * sets the name, so new SessionCookie(" abc ") gives the Value sessionid=abc. The parameterless
 * constructor leaves both fields null, and C# concatenation then yields just "=".
 */
using System;
using System.Xml.Serialization;


namespace BrareTra.RALNOTEC.LexmarkRegistration.Models
{
    public class SessionCookie
    {
        private string _sessionid;
        private string _sessionKey;
        private String _sessionName;
        private string _status;
        private string _access_token;


        public string sessionid
        {
            get => _sessionid;
            set
            {
                _sessionid = value;
            }
        }

        public string sessionKey
        {
            get => _sessionKey;
            set
            {
                _sessionKey = value;
            }
        }

        public string sessionName
        {
            get => _sessionName;
            set
            {
                _sessionName = value;
            }
        }

        public string status
        {
            get => _status;
            set
            {
                _status = value;
            }
        }

        public SessionCookie()
        {
        }

        /// <summary>
        /// The session the device answered (its session id), sent back as a cookie.
        /// </summary>
        public SessionCookie(string sessionid)
        {
            // The ?. operator keeps a null id as null instead of throwing.
            _sessionid = sessionid?.Trim();
            _sessionName = "sessionid";
        }

        /// <summary>
        /// The header that carries the session, and its value.
        /// </summary>
        public string Key => "Cookie";

        /// <summary>
        /// Recomputed on every read, so later changes to sessionName or sessionid show up in it; no
        /// escaping is applied to either part.
        /// </summary>
        public string Value => sessionName + "=" + sessionid;

        public string access_token
        {
            get => _access_token;
            set
            {
                _access_token = value;
            }
        }
    }
}
