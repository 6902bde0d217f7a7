using BrareTra.RALNOTEC.ClientStatusDeploy.Resources;
using BrareTra.RALNOTEC.ClientStatusDeploy.Services;

using BrareTra.RALNOTEC.ClientStatusDeploy.Common;

using System;
using System.Collections.Generic;
using System.Text;

using System.IO.Pipes;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using System.IO;
using BrareTra.RALNOTEC.ClientStatusDeploy.Messaging;
using BrareTra.RALNOTEC.Helpers.DTOCloner;
using BrareTra.RALNOTEC.DTO.Preferences;

namespace BrareTra.RALNOTEC.ClientStatusDeploy.Common
{
    /// <summary>
    ///  Client Status Comms Helper - So the UI can Communicate with the Client Status Tool
    /// </summary>
    internal partial class ClientStatusCommsHelper
    {

        #region Public Methods

        /// <summary>
        /// Repoint the Client Call - Sends a message to the Client Status Tool
        /// </summary>
        public bool Repoint(String ServicesUrl)
        {
            // Performs this Action Asychronously
            var Task = System.Threading.Tasks.Task.Run(() =>
            {

                // Runs on a pool thread, so Repoint returns before this block finishes and any
                // exception here never reaches the caller.
                using (var Pipe = new NamedPipeClientStream(".", PipeName, PipeDirection.InOut))
                {
                    // Connect with a 5 second timeout
                    Pipe.Connect(5000);

                    // Hello with a timeout of 5 seconds
                    if (!Hello(Pipe))
                    {
                        // Could not Handshake at the start - Bailing out !
                        return;
                    }


                    // Require details from Client Status Tool and back out if it fails
                    ClientStatusCallPacket DTO;
                    // The tool's packet is read first and sent back with only Information changed,
                    // so every other field returns as received.
                    if (!GetDTO(Pipe, out DTO)) return;


                    // Push an Informational Message back to the Client - We cant Use Infomsg because the Context of the Main thread is different each time
                    DTO.Information = BrareTra.RALNOTEC.ClientStatusDeploy.Resources.AfterRepointResult.RepointChanges;
                    // The tool is told about the repoint before Agent.exe is relaunched below.
                    SendDTO(Pipe, DTO);

                    // The first entry is always "-silent", so the count check below treats more
                    // than one entry as real parameters supplied.
                    List<string> argumentList = new List<string>();

                    // FORCED silent - no importing
                    argumentList.Add("-silent");

                    //update the client server url if it's different
                    if (Properties.Settings.Default.ClientIsManaged && ServicesUrl != null && ServicesUrl.Length > 0)
                    {
                        // The saved server record is converted, given the new address and
                        // converted back; this only happens for a managed client and a non-empty
                        // address.
                        var TODO = new SystemPreferences();
                        var Cloner = new DTOClone();
                        TODO = Cloner.CopyFromLegacyDTO(Properties.Settings.Default.ClientManagingServer);
                        TODO.ServicesUrl = ServicesUrl;
                        Properties.Settings.Default.ClientManagingServer = Cloner.CopyToLegacyDTO(TODO);
                    }

                    // Now check to see if SystemSettings are set
                    var Doc = Properties.Settings.Default.ClientManagingServer;
                    // Each saved field below is read by property name through reflection, so
                    // renaming a property on the saved type breaks this at run time.
                    if (Doc != null)
                    {
                        // ok either Write the LINI file or use -arguments to Agent.exe

                        var Uri = Convert.ToString(Doc.GetType().GetProperty("ServicesUrl").GetValue(Doc, null));
                        if (!String.IsNullOrEmpty(Uri))
                        {
                            argumentList.Add("--url"); argumentList.Add(Uri);
                        }

                        var UserName = Convert.ToString(Doc.GetType().GetProperty("Username").GetValue(Doc, null));
                        if (!String.IsNullOrEmpty(UserName))
                        {
                            argumentList.Add("--user"); argumentList.Add(UserName);
                        }

                        var Password = Convert.ToString(Doc.GetType().GetProperty("Password").GetValue(Doc, null));
                        if (!String.IsNullOrEmpty(Password))
                        {
                            argumentList.Add("--pass"); argumentList.Add(Password);
                        }

                        // A port of zero or less is treated as unset and left off the command
                        // line.
                        var Port = Convert.ToInt32(Doc.GetType().GetProperty("ServicesPort").GetValue(Doc, null));
                        if (Port > 0)
                        {
                            argumentList.Add("--port"); argumentList.Add(Port.ToString());
                        }

                        var Domain = Convert.ToString(Doc.GetType().GetProperty("Domain").GetValue(Doc, null));
                        if (!String.IsNullOrEmpty(Domain))
                        {
                            argumentList.Add("--domain"); argumentList.Add(Domain);
                        }

                        // These three flags are always added when saved settings exist, even if
                        // false, so the agent never falls back to its own defaults for them.
                        argumentList.Add("--devicePort"); argumentList.Add((convertVisibilityToParameter((Boolean)Doc.GetType().GetProperty("ProvideDevicePort").GetValue(Doc, null))).ToString());

                        argumentList.Add("--autoLaunch"); argumentList.Add((convertVisibilityToParameter((Boolean)Doc.GetType().GetProperty("AutoLaunch").GetValue(Doc, null))).ToString());

                        argumentList.Add("--ssl"); argumentList.Add((convertVisibilityToParameter((Boolean)Doc.GetType().GetProperty("SSLOn").GetValue(Doc, null))).ToString());
                    }

                    // Witness to see the Client Status Tool Closing
                    Process proc = new System.Diagnostics.Process();
                    // Set from the Exited handler so the thread can wait for the exit event as
                    // well as for WaitForExit.
                    AutoResetEvent @event = new AutoResetEvent(false);
                    proc.EnableRaisingEvents = true;
                    proc.Exited += ((sender, e) =>
                    {
                        @event.Set();
                    });

                    // Execute
                    proc.StartInfo.FileName = System.IO.Path.Combine(ProcessExecutor.AppRootFolder, "Agent.exe");

                    // ok have parameters been supplied yet - parameters take preference
                    if (argumentList.Count > 1)
                    {
                        ArgumentListBuilder builder = new ArgumentListBuilder(argumentList, ArgumentSeparatorStringKind.Space);
                        string arr = builder.GetCommandLine();
                        proc.StartInfo.Arguments = arr;
                    }
                    else
                    {
                        // ok just some standard silent ones then.
                        proc.StartInfo.Arguments = "-silent";

                        // Ok Minimize Client Status Tool UI
                        sendMessageToMainWindow(MainWindowMessages.Notify + BrareTra.RALNOTEC.ClientStatusDeploy.Resources.AfterRepointResult.Minimized);
                    }

                    proc.StartInfo.UseShellExecute = false;
                    proc.StartInfo.CreateNoWindow = true;
                    proc.Start();
                    // Waits up to 60 seconds for the agent; the exit event is waited on only if it
                    // actually exited, since an infinite wait on a still-running agent would hang
                    // this thread.
                    var Result_ = proc.WaitForExit(1000 * 60);
                    if (Result_) @event.WaitOne(System.Threading.Timeout.Infinite);

                    // Connect wait for respose of 10 seconds to tell the UI to move on
                    Byte[] ResponseBytes = new Byte[1];
                    // Waits up to 10 seconds for a single byte from the tool before closing the
                    // pipe (a pipe stream takes no read timeout: the read is waited for).
                    if (Pipe.IsConnected)
                    {
                        Pipe.ReadAsync(ResponseBytes, 0, 1).Wait(1000 * 10);

                    }

                    // Clean Shutdown
                    Pipe.Flush();
                    Pipe.Close();
                }

            });

            // Success - It may not actually complete
            return true;
        }


        #endregion

        #region Private Handshake

        #region Core

        /// <summary>
        /// Sends a string of Data
        /// </summary>
        private Boolean SendDTO(NamedPipeClientStream Context, ClientStatusCallPacket DTO)
        {
            // The buffer size is the unmanaged size of the packet, so both ends must agree on its
            // struct layout byte for byte.
            var FormattedCall = Marshal.SizeOf(typeof(ClientStatusCallPacket));

            byte[] DataBuffer = new byte[FormattedCall];
            var memPointer = Marshal.AllocHGlobal(FormattedCall);
            // The third argument frees any unmanaged data already at the pointer; the memory came
            // fresh from AllocHGlobal.
            Marshal.StructureToPtr(DTO, memPointer, true);
            Marshal.Copy(memPointer, DataBuffer, 0, FormattedCall);
            Marshal.FreeHGlobal(memPointer);

            //// Circuit breaker on the front in case the pipe isnt there
            if (!Context.IsConnected) return false;

            // Write data to the pipe.
            Context.Write(DataBuffer, 0, DataBuffer.Length);
            // Flushing pushes the packet out before the caller moves on to relaunching the agent.
            Context.Flush();

            // Acknowledge
            return true;
        }

        /// <summary>
        /// Tries to receive a DTO
        /// </summary>
        private bool GetDTO(NamedPipeClientStream Context, out ClientStatusCallPacket DTO)
        {
            // Send hello and try to receive response  
            if (!Context.IsConnected)
            {
                // The out parameter must be assigned on every path, so it is set to an empty packet
                // when the pipe is gone.
                DTO = default(ClientStatusCallPacket);
                return false;
            }

            var FormattedCall = Marshal.SizeOf(typeof(ClientStatusCallPacket));

            Byte[] DataBuffer = new Byte[FormattedCall];
            // A single Read, waited for up to 10 seconds (a pipe stream takes no read timeout), is
            // assumed to fill the whole packet; a shorter read leaves the remaining bytes zero
            // before they are unmarshalled.
            Context.ReadAsync(DataBuffer, 0, DataBuffer.Length).Wait(1000 * 10);

            // The buffer is pinned so the garbage collector cannot move it while PtrToStructure
            // reads from its address.
            GCHandle handle = GCHandle.Alloc(DataBuffer, GCHandleType.Pinned);
            DTO = (ClientStatusCallPacket)Marshal.PtrToStructure(
                handle.AddrOfPinnedObject(),
                typeof(ClientStatusCallPacket));
            handle.Free();

            return true;
        }

        /// <summary>
        /// Does a hello with the Hello Handle and Reads its response
        /// </summary>
        /// <returns>True for success or False</returns>
        private Boolean Hello(NamedPipeClientStream Context)
        {
            // Send hello and try to receive response  
            if (!Context.IsConnected) return false;
            // UTF-16 encoding, so the reply buffer below is sized to the same byte count as the
            // greeting.
            var HelloBytes = Encoding.Unicode.GetBytes(HelloHandle);
            Context.Write(HelloBytes, 0, HelloBytes.Length);
            if (!Context.IsConnected) return false;
            Byte[] ResponseBytes = new Byte[HelloBytes.Length];
            var ResponseIsCorrectHandle = Context.Read(ResponseBytes, 0, ResponseBytes.Length);
            var Response = Encoding.Unicode.GetString(ResponseBytes);
            // The reply matches case-insensitively after removing NUL characters, so a padded or
            // differently cased echo still counts as a successful handshake.
            return Response.ToUpper().Replace("\0", "") == HelloHandle.ToUpper();
        }


        #endregion

        #endregion
    }

}
