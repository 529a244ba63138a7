using EasySockets;
using Newtonsoft.Json.Linq;
using Parser.DataFeed;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Parser.Tests
{
    /// <summary>
    /// Starts Parser once, as ParserLauncher.Main joins it, with the distributor stand-in serving
    /// the example records, and keeps one client connected to its socket server.
    /// </summary>
    public class ParserFixture
    {
        public static readonly StringWriter Output = new StringWriter();
        public readonly List<JObject> ExampleLines;
        private readonly BlockingCollection<string> lines = new BlockingCollection<string>();
        private static uint folio = 1000;

        public ParserFixture()
        {
            Console.SetOut(TextWriter.Synchronized(Output));
            if (Directory.Exists("Logs"))
            {
                Directory.Delete("Logs", true);
            }
            Properties.Settings settings = Properties.Settings.Default;
            // Save the record times and log the summary on every record instead of every few minutes.
            settings["SaveFrequencyMinutes"] = 0;
            settings["SummaryReportMinutes"] = 0;
            new Thread(() => ParserLauncher.Main(new string[0])) { IsBackground = true }.Start();
            TcpClient client = null;
            for (int i = 0; client == null; i++)
            {
                try
                {
                    client = new TcpClient("127.0.0.1", settings.ClientsPort);
                }
                catch (SocketException) when (i < 100)
                {
                    Thread.Sleep(100);
                }
            }
            StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8);
            new Thread(() =>
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    lines.Add(line);
                }
            }) { IsBackground = true }.Start();
            SpinWait.SpinUntil(() => EasySocket.clients.Count > 0, 5000);
            new Thread(() => Distributor.Program.Main(new[] { "example.records", settings.DistributorPort.ToString() })) { IsBackground = true }.Start();
            ExampleLines = Collect(20000);
        }

        /// <summary>
        /// Feeds each read to the parser as DistributorClient does, waiting until the parser
        /// thread has taken it, and returns what the client received.
        /// </summary>
        public List<JObject> Publish(params byte[][] reads)
        {
            Collect(100);
            foreach (byte[] read in reads)
            {
                lock (DataParser.serverDataListReceive)
                {
                    DataParser.serverDataListReceive.AddRange(read);
                }
                SpinWait.SpinUntil(() => { lock (DataParser.serverDataListReceive) { return DataParser.serverDataListReceive.Count == 0; } }, 5000);
            }
            return Collect(2000);
        }

        public static uint NextFolio()
        {
            return folio++;
        }

        /// <summary>
        /// Frames one record as the distributor does, with a folio of its own.
        /// </summary>
        public static byte[] Datagram(int tipo, string symbol, byte[] record, byte version = 7)
        {
            return Distributor.Feed.Frame((ushort)tipo, symbol, record, NextFolio(), 0, version)[0];
        }

        /// <summary>
        /// The lines received until none comes for a while; the first may take up to firstWait.
        /// </summary>
        public List<JObject> Collect(int firstWait, int quietMilliseconds = 400)
        {
            List<JObject> received = new List<JObject>();
            string line;
            int wait = firstWait;
            while (lines.TryTake(out line, wait))
            {
                received.Add(JObject.Parse(line));
                wait = quietMilliseconds;
            }
            return received;
        }
    }

    [CollectionDefinition("Parser")]
    public class ParserCollection : ICollectionFixture<ParserFixture>
    {
    }
}
