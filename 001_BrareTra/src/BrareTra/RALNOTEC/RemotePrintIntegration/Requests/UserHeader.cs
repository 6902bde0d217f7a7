/*
 * Adds a user email to the inherited header fields. Serialize turns the whole object, including
 * the public members it inherits, into a JSON string using Newtonsoft's default settings.
 */
using Newtonsoft.Json;
using BrareTra.RALNOTEC.RemotePrintIntegration.Requests;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Requests
{
    public class UserHeader : BaseHeader
    {
        #region Variables

        string _userEmail;

        #endregion

        #region Properties

        public string UserEmail
        {
            get { return _userEmail; }
            set { _userEmail = value; }
        }

        #endregion

        #region Public methods

        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
        #endregion
    }
}
