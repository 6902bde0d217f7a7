// Stand-in for the FTP server an FTP upload destination stores its file on, which is outside the
// program: a plain FTP server on 127.0.0.1 (a free port) for one user, that keeps each file stored
// (STOR, passive mode) under its path and refuses other credentials (530).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace FtpServerStandIn
{
    public class FtpServer : IDisposable
    {
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly string _username;
        private readonly string _password;

        /// <summary>
        /// The files stored, by path (e.g. /reports/prints.pdf).
        /// </summary>
        public Dictionary<string, byte[]> Files { get; } = new Dictionary<string, byte[]>();

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        public FtpServer(string username, string password)
        {
            _username = username;
            _password = password;
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            try
            {
                // Clients are served one after another on this thread, so a second connection
                // waits until the first one quits or closes, where an FTP server would normally
                // serve sessions side by side.
                while (true)
                    using (var client = _listener.AcceptTcpClient())
                        Session(client.GetStream());
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private void Session(NetworkStream control)
        {
            var reader = new StreamReader(control);
            var writer = new StreamWriter(control) { AutoFlush = true, NewLine = "\r\n" };
            string user = null, cwd = "/";
            var signedIn = false;
            TcpListener passive = null;
            writer.WriteLine("220 stand-in FTP server");
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                var space = line.IndexOf(' ');
                var command = (space < 0 ? line : line.Substring(0, space)).ToUpperInvariant();
                var argument = space < 0 ? "" : line.Substring(space + 1);
                if (command == "USER") { user = argument; writer.WriteLine("331 password please"); continue; }
                if (command == "PASS")
                {
                    signedIn = user == _username && argument == _password;
                    writer.WriteLine(signedIn ? "230 signed in" : "530 not signed in");
                    continue;
                }
                if (command == "QUIT") { writer.WriteLine("221 bye"); return; }
                if (!signedIn) { writer.WriteLine("530 not signed in"); continue; }
                switch (command)
                {
                    case "PWD": writer.WriteLine("257 \"" + cwd + "\""); break;
                    case "CWD": cwd = Combine(cwd, argument); writer.WriteLine("250 " + cwd); break;
                    case "TYPE": case "OPTS": case "MODE": case "STRU": writer.WriteLine("200 ok"); break;
                    case "SYST": writer.WriteLine("215 UNIX"); break;
                    case "PASV":
                    case "EPSV":
                        passive = new TcpListener(IPAddress.Loopback, 0);
                        passive.Start();
                        var port = ((IPEndPoint)passive.LocalEndpoint).Port;
                        writer.WriteLine(command == "PASV" ? "227 passive (127,0,0,1," + port / 256 + "," + port % 256 + ")" : "229 passive (|||" + port + "|)");
                        break;
                    case "STOR":
                        if (passive == null) { writer.WriteLine("425 no data connection"); break; }
                        writer.WriteLine("150 sending");
                        using (var data = passive.AcceptTcpClient())
                        using (var content = new MemoryStream())
                        {
                            data.GetStream().CopyTo(content);
                            lock (Files) Files[Combine(cwd, argument)] = content.ToArray();
                        }
                        passive.Stop();
                        passive = null;
                        writer.WriteLine("226 stored");
                        break;
                    // Active mode (PORT) and every command not listed, such as RETR, LIST or DELE,
                    // get 502 here, where an FTP server would carry them out.
                    default: writer.WriteLine("502 not served"); break;
                }
            }
        }

        private static string Combine(string cwd, string path)
        {
            var combined = path.StartsWith("/") ? path : cwd.TrimEnd('/') + "/" + path;
            return combined.Length > 1 ? combined.TrimEnd('/') : combined;
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }
}
