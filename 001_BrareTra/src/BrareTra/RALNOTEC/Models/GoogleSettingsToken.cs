/*
 * Keeps an access token, a refresh token and the access token's expiry time. IsValid needs both
 * tokens to be non-null. IsAuthTokenExpired compares the expiry with the current UTC time, which
 * is why SetExpiration also works in UTC.
 */
using System;
using System.Data.SqlTypes;
using System.Web;

namespace BrareTra.RALNOTEC.Models
{
    public class GoogleSettingsToken
    {
        private string m_authToken;
        private string m_refreshToken;
        /// <summary>
        /// Stays at DateTime.MinValue until SetExpiration sets it, so a new token reports itself as
        /// expired.
        /// </summary>
        private DateTime m_authTokenExpires;

        public string AuthToken
        {
            get { return m_authToken; }
            set { m_authToken = value; }
        }

        public string RefreshToken
        {
            get { return m_refreshToken; }
            set { m_refreshToken = value; }
        }

        public DateTime AuthTokenExpires { //datetime when authtoken expires - not serialized - for display purposes only.
            get { return m_authTokenExpires; }
            set { m_authTokenExpires = value; }
        }

        public bool IsValid()
        {
            // Only null fails here; an empty string counts as present.
            if (m_authToken == null)
                return false;
            if (m_refreshToken == null)
                return false;
            return true;
        }

        //returns true if the authtoken has expired
        public bool IsAuthTokenExpired()
        {
            if (m_authTokenExpires < DateTime.UtcNow)
                return true;
            return false;
        }


        /// <summary>
        /// For example "3600" sets the expiry one hour after the current UTC time, while "0" or a
        /// negative number sets SqlDateTime.MinValue, which is in the past and so reads as expired.
        /// Text that does not parse leaves the expiry unchanged.
        /// </summary>
        public void SetExpiration(String seconds)
        {
            try
            {
                Int32 timeInSeconds = 0;
                if (Int32.TryParse(seconds, out timeInSeconds))
                {
                    if (timeInSeconds > 0)
                    {
                        m_authTokenExpires = DateTime.UtcNow.AddSeconds(timeInSeconds);
                    }
                    else
                    {
                        m_authTokenExpires = SqlDateTime.MinValue.Value;
                    }
                }
            }
            catch
            { }
        }
    }
}
