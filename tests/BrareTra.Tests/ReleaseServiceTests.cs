using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.ReleaseProcessor;
using BrareTra.RALNOTEC.ReleaseService;
using Xunit;

namespace BrareTra.Tests
{
    /// <summary>
    /// The release service's card reader (a network reader on this machine) and its print
    /// engines (printing to the spooler stand-in's printer folders).
    /// </summary>
    public class ReleaseServiceTests : IDisposable
    {
        private readonly string _work = Path.Combine(Path.GetTempPath(), "braretra-release-" + Guid.NewGuid().ToString("N"));
        private readonly string _printers = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "printers");

        public ReleaseServiceTests()
        {
            Directory.CreateDirectory(_work);
        }

        public void Dispose()
        {
            Directory.Delete(_work, true);
            if (Directory.Exists(_printers))
                Directory.Delete(_printers, true);
        }

        private class SwipeHandler : ICardHandler
        {
            public readonly BlockingCollection<string> Cards = new BlockingCollection<string>();

            public Task ProcessCardSwipeAsync(CardReader currentReader, string cardData)
            {
                Cards.Add(currentReader.QueueId + ":" + cardData);
                return Task.CompletedTask;
            }
        }

        [Fact]
        public void ASwipeAtANetworkReaderReachesTheCardHandlerWithItsQueue()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var handler = new SwipeHandler();
            var reader = new CardReader(handler) { QueueId = 7, Address = "127.0.0.1", Port = ((IPEndPoint)listener.LocalEndpoint).Port };
            reader.Connect();
            using (var device = listener.AcceptTcpClient())
            {
                var stream = device.GetStream();
                var prompt = Encoding.ASCII.GetBytes("\n\rCustomer:");
                stream.Write(prompt, 0, prompt.Length);
                // the reader reads the prompt after its start-up wait, then the swipes
                System.Threading.Thread.Sleep(8000);
                var swipe = Encoding.ASCII.GetBytes("0042");
                stream.Write(swipe, 0, swipe.Length);
                stream.Write(Encoding.ASCII.GetBytes("17\r"), 0, 3);

                string card;
                Assert.True(handler.Cards.TryTake(out card, 5000));
                Assert.Equal("7:004217", card);
            }
            reader.Disconnect();
            listener.Stop();
        }

        [Fact]
        public void EmfPackageIsPrintedToTheQueuePrinterAndItsFilesRemoved()
        {
            var package = Path.Combine(_work, "job1.zip");
            using (var zip = ZipFile.Open(package, ZipArchiveMode.Create))
            {
                using (var writer = new StreamWriter(zip.CreateEntry("job1.xml").Open()))
                    writer.Write("<MetaData><Property Name=\"PdlType\" Value=\"Pcl\"/></MetaData>");
                using (var writer = new StreamWriter(zip.CreateEntry("job1.emf").Open()))
                    writer.Write("EMF DATA");
            }
            var submission = new JobSubmission { JobDescription = "Report" };

            uint spoolJobId;
            Assert.True(new EMFJobRelease().Release("Floor2", "Report.docx", package, submission, out spoolJobId));

            Assert.NotEqual(0u, spoolJobId);
            Assert.Equal(PdlType.Pcl, submission.PDLType);
            var printed = Directory.GetFiles(Path.Combine(_printers, "Floor2")).Single();
            Assert.Equal("EMF DATA", File.ReadAllText(printed));
            Assert.Empty(Directory.GetFiles(_work));
        }
    }
}
