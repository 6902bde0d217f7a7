using System;
using System.IO;
using System.Linq;

namespace BrareTra.RALNOTEC.Reporting
{
    /// <summary>
    /// Wraps a stream and provides it a name
    /// </summary>
    public class NamedStream : Stream
    {
        /// <summary>
        /// Only the name is added here. Every read, write, seek and length call goes straight to
        /// the wrapped stream, with no state kept in this class.
        /// </summary>
        private readonly string _name;
        /// <summary>
        /// The wrapped stream is not disposed by this class, because Dispose is not overridden.
        /// Whoever created the stream keeps ownership and must close it.
        /// </summary>
        private readonly Stream _stream;

        /// <summary>
        /// Constructs a new instance of the <see cref="NamedStream"/> class
        /// </summary>
        /// <param name="name"></param>
        /// <param name="stream"></param>
        public NamedStream(string name, Stream stream)
        {
            // Neither argument is checked. A null name is stored as is, and a null stream fails
            // only when a member is first used.
            _name = name;
            _stream = stream;
        }

        /// <summary>
        /// The name of the stream
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        #region Overrides of Stream

        /// <summary>
        /// Flushes the underlying stream
        /// </summary>
        public override void Flush()
        {
            // Flushing only forwards to the wrapped stream, because no bytes are buffered in this
            // class.
            _stream.Flush();
        }

        /// <summary>
        /// Seeks to the specified position in the underlying stream
        /// </summary>
        /// <param name="offset"></param>
        /// <param name="origin"></param>
        /// <returns></returns>
        public override long Seek(long offset, SeekOrigin origin)
        {
            // Seek keeps the wrapped stream's rules. A non-seekable inner stream throws here just
            // as it would when used directly.
            return _stream.Seek(offset, origin);
        }

        /// <summary>
        /// Sets the length of the underlying stream
        /// </summary>
        /// <param name="value"></param>
        public override void SetLength(long value)
        {
            _stream.SetLength(value);
        }

        /// <summary>
        /// Reads bytes from the underlying stream
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public override int Read(byte[] buffer, int offset, int count)
        {
            // The returned count comes straight from the wrapped stream and may be less than the
            // count asked for. Zero means the end of the stream.
            return _stream.Read(buffer, offset, count);
        }

        /// <summary>
        /// Writes bytes to the underlying stream
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        /// <param name="count"></param>
        public override void Write(byte[] buffer, int offset, int count)
        {
            // A write moves the position of the wrapped stream itself. Anyone else holding that
            // stream sees the new position.
            _stream.Write(buffer, offset, count);
        }

        /// <summary>
        /// When overridden in a derived class, gets a value indicating whether the current stream supports reading.
        /// </summary>
        /// <returns>true if the stream supports reading; otherwise, false.</returns>
        public override bool CanRead => _stream.CanRead;

        /// <summary>
        /// When overridden in a derived class, gets a value indicating whether the current stream supports seeking.
        /// </summary>
        /// <returns>true if the stream supports seeking; otherwise, false.</returns>
        public override bool CanSeek => _stream.CanSeek;

        /// <summary>
        /// When overridden in a derived class, gets a value indicating whether the current stream supports writing.
        /// </summary>
        /// <returns>true if the stream supports writing; otherwise, false.</returns>
        public override bool CanWrite => _stream.CanWrite;

        /// <summary>
        /// When overridden in a derived class, gets the length in bytes of the stream.
        /// </summary>
        /// <returns>A long value representing the length of the stream in bytes.</returns>
        /// <exception cref="T:System.NotSupportedException">A class derived from Stream does not support seeking. </exception>
        /// <exception cref="T:System.ObjectDisposedException">Methods were called after the stream was closed. </exception>
        public override long Length => _stream.Length;

        /// <summary>
        /// When overridden in a derived class, gets or sets the position within the current stream.
        /// </summary>
        /// <returns>The current position within the stream.</returns>
        /// <exception cref="T:System.IO.IOException">An I/O error occurs.</exception>
        /// <exception cref="T:System.NotSupportedException">The stream does not support seeking. </exception>
        /// <exception cref="T:System.ObjectDisposedException">Methods were called after the stream was closed. </exception>
        public override long Position { get => _stream.Position; set => _stream.Position = value; }

        #endregion
    }
}
