namespace BrareTra.RALNOTEC.GoogleIntegration.CloudPrintXMPP
{
    using System.Security.Cryptography;
    using System.Threading;
    using System.Xml.Linq;

    /// <summary>
    /// Defines the abstract base class for all façades on XML messages exchanged in
    /// an XMPP client-to-server connection.
    /// </summary>
    internal abstract class XmlMessage
    {
        #region Protected Members ..............................................

        /// <summary>
        /// An XDocument that contains the XmlMessage.
        /// </summary>
        protected XDocument _xmlDocument;

        #endregion Protected Members ...........................................

        #region Private Members ................................................

        /// <summary>
        /// A shared cryptographic random number generator used to generate the message ids.
        /// </summary>
        private static readonly RandomNumberGenerator _randomNumberGenerator = RandomNumberGenerator.Create();

        #endregion Private Members .............................................

        #region Instance Methods ................................................

        /// <summary>
        /// Written unformatted on one line so the text can be sent on the connection exactly as
        /// built.
        /// </summary>
        public override string ToString()
        {
            return _xmlDocument.ToString(SaveOptions.DisableFormatting);
        }

        #endregion Instance Methods .............................................

        #region Properties .....................................................

        /// <summary>
        /// Subclasses whose message has no closing tag override this.
        /// </summary>
        public virtual string EndTag
        {
            get
            {
                return XmlMessages.MessageEndTag;
            }
        }

        #endregion Properties ..................................................

        #region Helper Methods .................................................

        /// <summary>
        /// Gets a unique string suitable for use as an id.
        /// </summary>
        /// <returns>A unique string suitable for use as an id.</returns>
        protected string GenerateId()
        {
            // Two random bytes become the last four hex digits of the id.
            byte[] randByte = new byte[2];

            _randomNumberGenerator.GetBytes(randByte);

            // Context id plus a shared counter, formatted to 16 hex digits; characters 6 to 15 are
            // kept. For a sum of 0x1F that gives "000000001F", and with bytes 0xAB and 0x05 the id
            // is "000000001FAB05". Interlocked makes the counter increment safe across threads.
            var retVal =
                (Thread.CurrentContext.ContextID +
                    Interlocked.Increment(ref XmlMessages.LastId))
                        .ToString("X16")
                            .Substring(6, 10) + randByte[0].ToString("X2") + randByte[1].ToString("X2");

            return retVal;
        }

        #endregion Helper Methods ...............................................
    }
}
