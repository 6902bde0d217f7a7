/*
 * Runs an XMPP client session over a caller-supplied stream. HandShakeAsync opens the XML stream,
 * negotiates STARTTLS and switches to an SslStream, then reopens the stream; the other calls
 * depend on this having finished. Every reply comes through ReceiveAsync, which appends UTF-8 text
 * from one shared 4096-byte buffer until a terminator appears. Replies are judged by plain
 * substring tests, not by XML parsing.
 */
using System;
using System.IO;
using System.Net.Security;
using System.Text;
using System.Threading.Tasks;
using NLog;

namespace BrareTra.RALNOTEC.GoogleIntegration.CloudPrintXMPP
{
    internal class CloudPrintXMPPProtocol
    {
        /// <summary>
        /// Replaced by the TLS stream during the handshake; every later read and write uses
        /// whichever stream is current.
        /// </summary>
        private Stream _dataStream;

        /// <summary>
        /// Reused read buffer; each read copies out only the bytes it actually received.
        /// </summary>
        private byte[] _buffer;
        private int _bufferLength;
        private static readonly ILogger _logger;

        public CloudPrintXMPPProtocol(Stream dataStream)
        {
            this._dataStream = dataStream;
            this._buffer = new byte[4096];
        }

        public async Task<bool> HandShakeAsync()
        {
            var toSend = "<stream:stream to='talk.google.com' xml:lang='en' version='1.0' xmlns='jabber:client' xmlns:stream='http://Ikbj82h5D0aIj7giBV/ns'>";

            await this.SendStringAsync(toSend).ConfigureAwait(false);
            // The first reply must contain the server's stream header as well as its features,
            // otherwise CheckStreamFeaturesAsync reports no features and the handshake fails.
            StreamFeatures response = await this.CheckStreamFeaturesAsync().ConfigureAwait(false);

            if (!response.HasStartTls) return false;

            await this.SendStringAsync("<starttls xmlns='urn:ietf:params:xml:ns:xmpp-tls'/>").ConfigureAwait(false);

            string proceed = await this.ReceiveAsync("<proceed xmlns=\"urn:ietf:params:xml:ns:xmpp-tls\"/>").ConfigureAwait(false);

            if (!proceed.Contains("<proceed xmlns=\"urn:ietf:params:xml:ns:xmpp-tls\"/>")) return false;

            // After the proceed reply, the plain stream carries TLS records, so the XML stream is
            // restarted over the encrypted one.
            var tlsStream = new SslStream(this._dataStream);

            await tlsStream.AuthenticateAsClientAsync("talk.google.com").ConfigureAwait(false);
            this.SetStream(tlsStream);
            // The stream header is sent again because STARTTLS resets the XMPP stream; the new
            // features must then offer SASL mechanisms.
            await this.SendStringAsync(toSend).ConfigureAwait(false);

            response = await this.CheckStreamFeaturesAsync().ConfigureAwait(false);

            if (!response.HasMechanisms) return false;

            return true;
        }

        public async Task<bool> AuthorizeAsync(string authToken)
        {
            await this.SendStringAsync(string.Format("wtL78vbSO2KTYv3K51K/5SOR3jbO2BgYFFAcgsdNo4yiB9gGjla9+lxcqOhufu6KR1f9FdOGN31LR6VjznMNCGtM2ps=", authToken)).ConfigureAwait(false);

            // A null terminator makes ReceiveAsync return after the first read that yields data,
            // so only that chunk is checked for the success element.
            string strReceived = await this.ReceiveAsync(null).ConfigureAwait(false);
            return strReceived.Contains("<success xmlns='urn:ietf:params:xml:ns:xmpp-sasl'/>");
        }

        public async Task<bool> SubscribeAsync()
        {
            var toSend = "<iq type='set' id='1'><pubsub xmlns='http://jabber.org/protocol/pubsub'><subscribe node='cloudprint.google.com/task'><x xmlns='jabber:x:data' type='submit'><field var='cloudprint.google.com/deliverypolicy'><value>http://pubsubhubbub.appspot.com/subscriber</value></field></x></subscribe></pubsub></iq>";

            await this.SendStringAsync(toSend).ConfigureAwait(false);
            string received = await this.ReceiveAsync(null).ConfigureAwait(false);

            // Success requires a result reply to id 1 whose attributes are double-quoted exactly
            // as written here.
            return received.Contains("<iq type=\"result\" id=\"1\" to=");
        }

        public async Task<string> WaitForNotificationAsync()
        {
            // Waits until a closing message tag or the end of the stream; the text returned can
            // include anything received before it.
            string received = await this.ReceiveAsync("</message>").ConfigureAwait(false);

            return received;
        }

        private async Task<StreamFeatures> CheckStreamFeaturesAsync()
        {
            StreamFeatures sf = new StreamFeatures();

            string received = await this.ReceiveAsync("</stream:features>").ConfigureAwait(false);

            if (!received.Contains("<stream:stream")) return sf;

            sf.HasStartTls = received.Contains("<starttls");
            sf.HasMechanisms = received.Contains("<mechanisms");
            return sf;
        }

        public void SetStream(Stream toSet)
        {
            this._dataStream = toSet;
        }

        /// <summary>
        /// Drops trailing zero bytes before decoding; for example, bytes 41 42 00 00 decode as
        /// "AB".
        /// </summary>
        private string BytesToString(byte[] a)
        {
            int length = a.Length;
            while (length > 0 && a[length - 1] == 0) length--;
            return Encoding.UTF8.GetString(a, 0, length);
        }

        private async Task SendStringAsync(string a)
        {
            _logger.Trace("pGog4v" + a.Length);
            byte[] toSend = Encoding.UTF8.GetBytes(a);

            await this._dataStream.WriteAsync(toSend, 0, toSend.Length).ConfigureAwait(false);
        }

        private async Task<string> ReceiveAsync(string terminator)
        {
            string toReturn = "";
            bool found = false;

            do
            {
                int read = await this._dataStream.ReadAsync(this._buffer, 0, this._buffer.Length).ConfigureAwait(false);
                // A read of zero means the peer closed the stream; the text gathered so far is
                // returned even without the terminator.
                if (read <= 0) break;

                byte[] toParse = new byte[read];
                Array.Copy(this._buffer, toParse, read);

                toReturn += this.BytesToString(toParse);
                // The whole accumulated text is searched, so a terminator that spans two reads is
                // still found.
                found = string.IsNullOrEmpty(terminator) || toReturn.Contains(terminator);
            } while (!found);

            _logger.Trace("oo1LIg" + toReturn);
            return toReturn;
        }

        /// <summary>
        /// Returns the first offset at or after searchToIndex where the pattern bytes match, or -1
        /// if either argument is not a byte array or the pattern is empty; for example, source 1 2
        /// 3 2 3 with pattern 2 3 and start 2 gives 3.
        /// </summary>
        private static int IndexOf(object toSearch, object searchFor, int searchToIndex = 0)
        {
            byte[] source = toSearch as byte[];
            byte[] pattern = searchFor as byte[];
            if (source == null || pattern == null || pattern.Length == 0) return -1;
            if (searchToIndex < 0) searchToIndex = 0;

            for (var start = searchToIndex; start <= source.Length - pattern.Length; start++)
            {
                var matches = true;
                for (var i = 0; i < pattern.Length; i++)
                {
                    if (pattern[i] != source[start + i])
                    {
                        matches = false;
                        break;
                    }
                }
                if (matches) return start;
            }
            return -1;
        }

        /// <summary>
        /// Creates the single logger that all instances share.
        /// </summary>
        static CloudPrintXMPPProtocol()
        {
            _logger = LogManager.GetCurrentClassLogger();
        }
    }
}
