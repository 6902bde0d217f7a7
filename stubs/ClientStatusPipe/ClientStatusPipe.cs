// Stand-in for the Client Status tool's pipe server (the client-side tool is not in the tree): it
// serves the tool's named pipe on this computer. Each connection: the
// greeting is echoed, the tool's packet (client version, services URL, product) is sent, and a packet
// sent back is kept (the deploy tool's Information: a repoint, a message for the tool's window) and
// answered with one byte.
using System;
using System.Collections.Concurrent;
using System.IO.Pipes;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using BrareTra.RALNOTEC.ClientStatusDeploy.Services;

namespace ClientStatusPipeStandIn
{
    public class ClientStatusPipe : IDisposable
    {
        private readonly string _pipeName;
        private readonly string _hello;
        private readonly ClientStatusCallPacket _packet;
        private readonly Thread _thread;
        private volatile bool _stopped;

        public ClientStatusPipe(string pipeName, string hello, ClientStatusCallPacket packet)
        {
            _pipeName = pipeName;
            _hello = hello;
            _packet = packet;
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        /// <summary>
        /// The packets sent back to the tool, in order.
        /// </summary>
        public BlockingCollection<ClientStatusCallPacket> Received { get; } = new BlockingCollection<ClientStatusCallPacket>();

        /// <summary>
        /// Each connection is answered on a thread of its own while the next one is awaited, so the
        /// pipe is always served.
        /// </summary>
        private void Serve()
        {
            while (!_stopped)
            {
                var pipe = new NamedPipeServerStream(_pipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances);
                pipe.WaitForConnection();
                if (_stopped)
                    pipe.Dispose();
                else
                    new Thread(() => Answer(pipe)) { IsBackground = true }.Start();
            }
        }

        private void Answer(NamedPipeServerStream pipe)
        {
            int size = Marshal.SizeOf(typeof(ClientStatusCallPacket));
            var memory = Marshal.AllocHGlobal(size);
            try
            {
                var hello = new byte[Encoding.Unicode.GetByteCount(_hello)];
                if (pipe.Read(hello, 0, hello.Length) == 0)
                    return;
                pipe.Write(hello, 0, hello.Length);
                var buffer = new byte[size];
                Marshal.StructureToPtr(_packet, memory, false);
                Marshal.Copy(memory, buffer, 0, size);
                pipe.Write(buffer, 0, size);
                pipe.Flush();
                if (pipe.Read(buffer, 0, size) == size)
                {
                    Marshal.Copy(buffer, 0, memory, size);
                    Received.Add((ClientStatusCallPacket)Marshal.PtrToStructure(memory, typeof(ClientStatusCallPacket)));
                    pipe.WriteByte(1);
                    pipe.Flush();
                }
            }
            catch (System.IO.IOException)
            {
                // the other end went away
            }
            finally
            {
                Marshal.FreeHGlobal(memory);
                pipe.Dispose();
            }
        }

        public void Dispose()
        {
            _stopped = true;
            try
            {
                // wakes the waiting server up
                using (var client = new NamedPipeClientStream(".", _pipeName))
                    client.Connect(1000);
            }
            catch (TimeoutException)
            {
            }
        }
    }
}
