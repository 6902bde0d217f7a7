/*
 * Holds a client logo's bytes and name, exposes the bytes as a PNG data URI for display, and
 * stamps the UTC time on every logo assignment.
 */
using System;
using System.ComponentModel.DataAnnotations;

// ReSharper disable CheckNamespace
namespace BrareTra.RALNOTEC.Web.ViewModels.ClientSettings
// ReSharper restore CheckNamespace
{
    public class ClientLogoViewModel
    {
        private byte[] _logo;
        public string EncodedImageData => (Logo == null) ? string.Empty : "data:image/png;base64," + Convert.ToBase64String(Logo);

        public byte[] Logo
        {
            get { return _logo; }
            set
            {
                _logo = value;
                // Any assignment, including null or identical bytes, updates this timestamp.
                LastChanged = DateTime.UtcNow;
            }
        }
        public DateTime? LastChanged { get; set; }
        public string Name { get; set; }

        public int MaxLogoSize { get; set; } = 1000000; //1MB
    }
}
