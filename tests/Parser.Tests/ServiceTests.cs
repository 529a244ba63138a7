/*
 * Tests the running parser service end to end through the shared ParserFixture: they build framed
 * clock-tick datagrams, publish them, and read back the JSON lines that connected clients receive.
 * Tick packs the time into bit fields, and Seconds pulls the seconds out of each returned line, so
 * assertions can name datagrams by their second. The tests cover startup, datagram versions 6 and
 * 7, skipping corrupted input, and delivery to several clients.
 */
using EasySockets;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace Parser.Tests
{
    /// <summary>
    /// Tests in one xUnit collection share the fixture and never run in parallel, which matters
    /// because EasySocket.clients is static and counted below.
    /// </summary>
    [Collection("Parser")]
    public class ServiceTests
    {
        private readonly ParserFixture parser;

        public ServiceTests(ParserFixture fixture)
        {
            parser = fixture;
        }

        /// <summary>
        /// A clock tick at 11:05 and the given second, which names it in what the client gets.
        /// </summary>
        public static byte[] Tick(int second, byte version = 7)
        {
            // The time is packed as hour << 12 | minute << 6 | second, so Tick(12) gives 45056 +
            // 320 + 12 = 45388 and is read back as 11:05:12.
            return ParserFixture.Datagram(17, "TICK", Record.Of(16, 8, (uint)((11 << 12) | (5 << 6) | second), 12, (ushort)23000), version);
        }

        public static IEnumerable<string> Seconds(List<JObject> lines)
        {
            // HoraFormateada is in hh:mm:ss form, so the text from index 6 is the two-digit
            // second, for example "07".
            return lines.Select(l => ((string)l["HoraFormateada"]).Substring(6));
        }

        [Fact]
        public void StartJoinsEveryPartAndPublishesTheDistributorsRecords()
        {
            // Output holds what the service wrote while the fixture started it, so each start-up
            // message must appear there.
            string output = ParserFixture.Output.ToString();
            foreach (string started in new[] { "Statistics Initialization", "Data Parser Initialization", "Distributor Client Initialization", "News Puller Initialization", "...Emitting..." })
            {
                Assert.Contains(started, output);
            }
            Assert.True(Directory.Exists(Path.Combine(System.AppContext.BaseDirectory, "Logs")));
            Assert.Equal(new[] { "TickReloj", "1.1.0.AMXL          " }, parser.ExampleLines.Select(l => (string)l["UniqueKey"]));
            Assert.Equal("10:30:15", (string)parser.ExampleLines[0]["HoraFormateada"]);
            Assert.Equal("1500", (string)parser.ExampleLines[1]["Volumen"]);
            // Parsing with the invariant culture keeps the check from depending on the machine's
            // decimal separator.
            Assert.Equal(17m, decimal.Parse((string)parser.ExampleLines[1]["Precio"], System.Globalization.CultureInfo.InvariantCulture));
        }

        [Fact]
        public void VersionSixAndSevenAreDecoded()
        {
            List<JObject> lines = parser.Publish(Tick(6, 6).Concat(Tick(7)).ToArray());
            Assert.Equal(new[] { "06", "07" }, Seconds(lines));
        }

        [Fact]
        public void BadDatagramsAreSkippedAndTheNextIsStillDecoded()
        {
            // Each damaged datagram is followed by a good Tick(9), so the parser has to
            // resynchronise and still emit exactly one line, "09".
            byte[] badHeaderCrc = Tick(1);
            badHeaderCrc[4] ^= 0xFF;
            byte[] badTrailerCrc = Tick(2);
            badTrailerCrc[badTrailerCrc.Length - 1] ^= 0xFF;
            // Five stray bytes that do not form a full datagram.
            byte[] stray = { 0x55, 0x07, 0x00, 0xAA, 0x04 };
            byte[] version8 = Tick(3);
            // Index 1 holds the version byte, and 8 is outside the decoded versions 6 and 7.
            version8[1] = 8;
            foreach (byte[] bad in new[] { badHeaderCrc, badTrailerCrc, stray, version8 })
            {
                List<JObject> lines = parser.Publish(bad.Concat(Tick(9)).ToArray());
                Assert.Equal(new[] { "09" }, Seconds(lines));
            }
        }

        [Fact]
        public void EveryClientGetsTheLineAndAFailedClientIsDropped()
        {
            Properties.Settings settings = Properties.Settings.Default;
            using (TcpClient second = new TcpClient("127.0.0.1", settings.ClientsPort))
            {
                // The fixture already holds one client, so a count of 2 shows the new connection
                // was accepted; the wait gives up after 5000 ms.
                Xunit.Assert.True(System.Threading.SpinWait.SpinUntil(() => EasySocket.clients.Count == 2, 5000));
                List<JObject> lines = parser.Publish(Tick(12));
                StreamReader reader = new StreamReader(second.GetStream(), Encoding.UTF8);
                Assert.Equal(lines.Single().ToString(), JObject.Parse(reader.ReadLine()).ToString());
            }
            // Once the second client is closed, sends to it start to fail. The first send to a
            // closed peer can still succeed, so two publishes are made before checking that only
            // one client is left.
            parser.Publish(Tick(13));
            parser.Publish(Tick(14));
            Assert.Single(EasySocket.clients);
        }
    }
}
