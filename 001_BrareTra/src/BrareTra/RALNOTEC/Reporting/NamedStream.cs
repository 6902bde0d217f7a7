/*
 * Wraps another stream and gives it a fixed name, forwarding every read, write, seek, flush,
 * length and position call to the wrapped stream unchanged. The wrapper keeps no position or
 * buffer of its own, so all stream state lives in the inner stream. Anything that moves or changes
 * the inner stream directly is seen through the wrapper, and the reverse also holds.
 */
using System.IO;
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.Reporting
{
    /// <summary>
    /// Data model of a single rendering stream from the ReportViewer
    /// </summary>
    public class NamedStream : Stream
    {
        private readonly string name;
        /// <summary>
        /// Inner stream that receives every forwarded call. The constructor does not check it, so a
        /// null here makes each stream member throw a NullReferenceException on first use.
        /// </summary>
        private readonly Stream stream;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NamedStream(string name, Stream stream)
        {
            this.name = name;
            this.stream = stream;
        }

        /// <summary>
        /// Set only by the constructor, so a stream's name cannot change after it is created.
        /// </summary>
        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.name;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Flush()
        {
            this.stream.Flush();
        }

        /// <summary>
        /// Seeking here moves the inner stream's position, which Position also reads, so the two
        /// always agree.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override long Seek(long offset, SeekOrigin origin)
        {
            return this.stream.Seek(offset, origin);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetLength(long value)
        {
            this.stream.SetLength(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int Read(byte[] buffer, int offset, int count)
        {
            return this.stream.Read(buffer, offset, count);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Write(byte[] buffer, int offset, int count)
        {
            this.stream.Write(buffer, offset, count);
        }

        /// <summary>
        /// The capability flags come straight from the inner stream. Under the usual Stream
        /// contract, a Read, Write, Seek or SetLength call that the inner stream does not support
        /// throws from that stream.
        /// </summary>
        public override bool CanRead
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.stream.CanRead;
            }
        }

        public override bool CanSeek
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.stream.CanSeek;
            }
        }

        public override bool CanWrite
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.stream.CanWrite;
            }
        }

        public override long Length
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.stream.Length;
            }
        }

        public override long Position
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.stream.Position;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.stream.Position = value;
            }
        }
    }
}
