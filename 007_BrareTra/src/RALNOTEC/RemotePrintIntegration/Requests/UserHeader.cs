/*
 * Adds a user email to BaseHeader and turns the whole object into one Base64 string of its XML
 * serialization.
 */
using System.Net.Http;
using System.Text;
using NLog;
using System;
using System.Net.Http.Headers;
using BrareTra.RALNOTEC.RemotePrintIntegration.Models;
using Newtonsoft.Json;
using System.Xml.Serialization;
using System.IO;

namespace BrareTra.RALNOTEC.RemotePrintIntegration.Requests
{
    public class UserHeader : BaseHeader
    {
        private string _userEmail;

        public string UserEmail
        {
            get
            {
                return _userEmail;
            }

            set
            {
                _userEmail = value;
            }
        }

        public string Serialize()
        {
            var sw = new StringWriter();
            var serializer = new XmlSerializer(typeof(UserHeader));
            serializer.Serialize(sw, this);
            // Encoding.Default sets the bytes that get encoded, so the Base64 output depends on
            // the runtime's default encoding.
            return Convert.ToBase64String(Encoding.Default.GetBytes(sw.ToString()));
        }
    }
}
