/*
 * Holds the fields of a proxy registration poll reply: a success flag, an authorization code, an
 * XMPP JID, the user email, a confirmation page URL and a message.
 */
using System;

namespace BrareTra.RALNOTEC.GoogleIntegration
{
    class GoogleCloudPrintRegisterPollResponse
    {
        public Boolean success { get; set; }
        public String authorization_code { get; set; }
        public String xmpp_jid { get; set; }
        public string user_email { get; set; }
        public string confirmation_page_url { get; set; }
        public String message { get; set; }
    }
}
