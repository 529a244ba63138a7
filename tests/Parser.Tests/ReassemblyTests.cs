/*
 * Checks that the parser rebuilds datagrams split across separate reads and messages split across
 * several datagrams, and that it publishes each record exactly once and loses nothing after the
 * split.
 */
using Newtonsoft.Json.Linq;
using Parser.DataFeed;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Parser.Tests
{
    [Collection("Parser")]
    public class ReassemblyTests
    {
        private readonly ParserFixture parser;

        public ReassemblyTests(ParserFixture fixture)
        {
            parser = fixture;
        }

        [Theory]
        [InlineData(1)]   // after the start byte
        [InlineData(2)]   // after the version
        [InlineData(4)]   // inside the version-7 header
        [InlineData(10)]  // inside the routing header
        [InlineData(19)]  // inside the symbol
        [InlineData(25)]  // inside the information header
        [InlineData(33)]  // inside the payload
        [InlineData(47)]  // inside the trailing CRC
        public void DatagramCutAcrossReadsIsPublishedOnce(int cut)
        {
            // The first read ends with the first cut bytes of tick 22 and the second starts with
            // the rest of it; ticks 21, 22 and 23 must each appear once.
            byte[] second = ServiceTests.Tick(22);
            byte[] first = ServiceTests.Tick(21).Concat(second.Take(cut)).ToArray();
            byte[] rest = second.Skip(cut).Concat(ServiceTests.Tick(23)).ToArray();
            Assert.Equal(new[] { "21", "22", "23" }, ServiceTests.Seconds(parser.Publish(first, rest)));
        }

        [Fact]
        public void CutInsideABufferLongerThanTheReceptionBufferIsPublishedOnce()
        {
            List<byte> first = new List<byte>();
            int count = 0;
            // Whole ticks, with seconds cycling 0 to 59, are added until the first chunk is at
            // least 100 bytes longer than RECEPTIONBUFFERSIZE, and then 30 bytes of one last tick.
            while (first.Count < DistributorClient.RECEPTIONBUFFERSIZE + 100)
            {
                first.AddRange(ServiceTests.Tick(count++ % 60));
            }
            byte[] cut = ServiceTests.Tick(59);
            first.AddRange(cut.Take(30));
            List<JObject> lines = parser.Publish(first.ToArray(), cut.Skip(30).ToArray());
            // count whole ticks plus the cut one.
            Assert.Equal(count + 1, lines.Count);
            Assert.Equal("59", ServiceTests.Seconds(lines).Last());
        }

        [Theory]
        [InlineData(2)]
        [InlineData(3)]
        public void MessageInPartsGivesOneRecordAndTheNextDatagramIsStillPublished(int parts)
        {
            // Packs hour 11, minute 6 and second parts as hour << 12 | minute << 6 | second, which
            // comes out as 11:06:0N.
            byte[] tick = Record.Of(16, 8, (uint)((11 << 12) | (6 << 6) | parts), 12, (ushort)23000);
            // (20 + parts - 1) / parts rounds up, giving 10 bytes a piece for two parts and 7 for
            // three, which makes exactly parts datagrams.
            List<byte[]> datagrams = Distributor.Feed.Frame(17, "TICK", tick, ParserFixture.NextFolio(), (20 + parts - 1) / parts);
            Assert.Equal(parts, datagrams.Count);
            List<JObject> lines = parser.Publish(datagrams.SelectMany(d => d).Concat(ServiceTests.Tick(30)).ToArray());
            // The reassembled message gives one record, and the tick that follows it is still
            // read.
            Assert.Equal(new[] { "11:06:0" + parts, "11:05:30" }, lines.Select(l => (string)l["HoraFormateada"]));
        }
    }
}
