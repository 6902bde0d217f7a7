// Stand-in for the desktop client on the user's workstation (not in the tree), at the other end of
// the release service's named pipe (DesktopClientCommunicator). It takes the print server's commands
// (ClientCommandShell documents, each holding a ClientCommand with a name) and answers the requests:
// a job's start or end info (the job unchanged), the messages shown (0: none chosen), the user
// (this account), the question whether a job goes on (the answer it was started with) and a held job
// sent to the printer (OK). It keeps the names of the commands it got. By hand:
//   mcs stubs/DesktopClient/DesktopClient.cs -r:System.Xml.Linq -out:/tmp/DesktopClient.exe
//   mono /tmp/DesktopClient.exe [pipe name, default BrareTra.DesktopClient] [answer, default 1]
using System;
using System.Collections.Concurrent;
using System.IO.Pipes;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace BrareTra.StandIns
{
    public class DesktopClientStandIn
    {
        readonly string pipeName;
        readonly string answer;
        readonly CancellationTokenSource stop = new CancellationTokenSource();

        public DesktopClientStandIn(string pipeName = "BrareTra.DesktopClient", string answer = "1")
        {
            this.pipeName = pipeName;
            this.answer = answer;
        }

        /// <summary>
        /// The names of the commands received, in order.
        /// </summary>
        public BlockingCollection<string> Commands { get; } = new BlockingCollection<string>();

        public static void Main(string[] args)
        {
            var client = new DesktopClientStandIn(args.Length > 0 ? args[0] : "BrareTra.DesktopClient", args.Length > 1 ? args[1] : "1");
            client.Start();
            foreach (var command in client.Commands.GetConsumingEnumerable())
                Console.WriteLine(command);
        }

        public void Start()
        {
            Task.Run(async () =>
            {
                while (!stop.IsCancellationRequested)
                {
                    using (var pipe = new NamedPipeServerStream(pipeName, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous))
                    {
                        try
                        {
                            await pipe.WaitForConnectionAsync(stop.Token).ConfigureAwait(false);
                            await ServeAsync(pipe).ConfigureAwait(false);
                        }
                        catch (Exception) when (!stop.IsCancellationRequested)
                        {
                        }
                        catch (Exception)
                        {
                            return;
                        }
                    }
                }
            });
        }

        public void Stop()
        {
            stop.Cancel();
        }

        async Task ServeAsync(NamedPipeServerStream pipe)
        {
            const string end = "</ClientCommandShell>";
            var received = new StringBuilder();
            var buffer = new byte[4096];
            int read;
            while ((read = await pipe.ReadAsync(buffer, 0, buffer.Length, stop.Token).ConfigureAwait(false)) > 0)
            {
                received.Append(Encoding.UTF8.GetString(buffer, 0, read));
                int at;
                while ((at = received.ToString().IndexOf(end, StringComparison.Ordinal)) >= 0)
                {
                    string shell = received.ToString(0, at + end.Length);
                    received.Remove(0, at + end.Length);
                    string reply = Answer(XElement.Parse(XDocument.Parse(shell).Root.Element("Command").Value));
                    if (reply != null)
                    {
                        var data = Encoding.UTF8.GetBytes(reply);
                        await pipe.WriteAsync(data, 0, data.Length, stop.Token).ConfigureAwait(false);
                    }
                }
            }
        }

        string Answer(XElement command)
        {
            string name = (string)command.Attribute("name");
            Commands.Add(name);
            switch (name)
            {
                case "GetJobStartInfo":
                case "GetJobEndInfo":
                    var job = command.Element("Parameters")?.Elements().FirstOrDefault();
                    return new XElement("ClientResponse", new XAttribute("success", "true"),
                        new XElement("Job", job?.Elements().Where(e => e.Name.LocalName == "Copies" || e.Name.LocalName == "Duplex" || e.Name.LocalName == "Color"))).ToString();
                case "DisplayMessages":
                    return "0";
                case "ValidateUser":
                    return Environment.UserName;
                case "AskClient":
                    return answer;
                case "SendJobToPrinter":
                    return "OK";
                default:
                    return null;
            }
        }
    }
}
