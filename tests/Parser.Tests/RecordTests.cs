using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Parser.Tests
{
    [Collection("Parser")]
    public class RecordTests
    {
        private readonly ParserFixture parser;

        public RecordTests(ParserFixture fixture)
        {
            parser = fixture;
        }

        /// <summary>
        /// An element (type 54): market, value type, exchange, 13-byte symbol, mask, then the
        /// fields the mask names.
        /// </summary>
        private static byte[] Elemento(ushort mercado, ushort valor, ushort bolsa, string simbolo, byte[] mask, params object[] fields)
        {
            return ParserFixture.Datagram(54, "ELEM", Record.Seq(mercado, valor, bolsa, simbolo.PadRight(13).Substring(0, 13), (ushort)mask.Length, mask, Record.Seq(fields)));
        }

        private List<JObject> Publish(params byte[][] datagrams)
        {
            List<JObject> lines = parser.Publish(datagrams.SelectMany(d => d).ToArray());
            File.AppendAllText("/tmp/dump.txt", string.Join("\n", lines.Select(l => l.ToString(Newtonsoft.Json.Formatting.None))) + "\n----\n");
            return lines;
        }

        [Fact]
        public void Dump()
        {
            // job 8
            Publish(ParserFixture.Datagram(129, "BIVA", Record.Of(214, 0, (ushort)1, 2, (ushort)3, 4, "ACC", 17, (ushort)17, 19, "BIVASYM", 47, (ushort)23000, 49, 10301500u, 61, 25.5d, 69, 300d, 127, (short)'A', 175, 300d, 183, 7650d, 191, (ushort)23000, 193, 10301500u)),
                ParserFixture.Datagram(135, "INTG", Record.Of(219, 0, (ushort)1, 2, (ushort)3, 17, (ushort)2, 19, "INTSYM", 47, (ushort)23000, 49, 10301500u, 61, 30.25d, 69, 400u, 123, (byte)'A', 198, 400u, 212, 10301500u)),
                ParserFixture.Datagram(132, "CRIP", Record.Of(181, 0, (short)10, 2, (short)1, 4, (short)1010, 6, "BTCUSD", 27, 0.5d, 35, 43000d, 43, (short)23000, 45, 103015f)),
                ParserFixture.Datagram(0, "IDX", Record.Of(181, 0, (short)1, 2, "INDSECT", 26, (short)1431, 42, 1050f, 46, 1000f, 90, (ushort)64)));
            // job 9
            Publish(ParserFixture.Datagram(4, "POST", Record.Of(42, 0, (short)1, 4, (short)23000, 6, 1000u, 10, 17.5f, 14, 2000u, 18, 17.4f, 22, (ushort)1030, 26, (ushort)1, 28, "AMXL")),
                ParserFixture.Datagram(130, "BIVP", Record.Of(64, 0, (ushort)1, 2, (ushort)3, 4, (ushort)17, 6, "BIVASYM", 26, (ushort)23000, 28, 10301500u, 32, 25.4d, 40, 100d, 48, 25.6d, 56, 200d)),
                ParserFixture.Datagram(136, "INTP", Record.Of(57, 0, (ushort)1, 2, (ushort)3, 4, (ushort)2, 6, "INTSYM", 26, (ushort)23000, 28, 10301500u, 32, 30.2d, 40, 100u, 44, 30.3d, 52, 200u)),
                ParserFixture.Datagram(133, "CRIP", Record.Of(181, 0, (short)10, 2, (short)1, 4, (short)1010, 6, "BTCUSD", 27, (short)1, 29, 42999d, 37, 0.25d, 45, (short)23000, 47, 103015f)));
            // job 10
            Publish(ParserFixture.Datagram(137, "PP10", Record.Seq((ushort)1, (ushort)3, (ushort)2, "INTSYM".PadRight(16, '\0'), (ushort)1, new byte[] { 0xFF }, (ushort)23000, 10301500u, 7u, (byte)'C', (byte)'A', 30.2d, (ushort)3, 500u)),
                Elemento(32780, 120, 0, "AMXL", new byte[] { 0x3F }, (ushort)23000, 10301500u, (ushort)1, 17.4f, (ushort)2, 1500u),
                Elemento(32779, 120, 0, "AMXL", new byte[] { 0x3F }, (ushort)23000, 10301500u, (ushort)1, (byte)'C', (byte)'A', 17.45d),
                Elemento(32779, 120, 1010, "BTCUSD", new byte[] { 0x01 }, new byte[8], (ushort)23000, 10301500u, (ushort)1, 43000d, 0.5d, new byte[800]));
            // job 11
            foreach (ushort valor in new ushort[] { 1, 3, 5, 6, 7, 9, 10, 11, 16, 20, 112, 119, 310 })
            {
                Publish(Elemento(4, valor, 0, "INSTRUMENTO" + valor, new byte[] { 0x03 }, (ushort)23000, 103015u));
            }
            // job 12
            Publish(ParserFixture.Datagram(46, "IPC", Record.Of(66, 0, (ushort)1, 2, (ushort)1, 4, (ushort)1431, 6, (ushort)23000, 8, 52000.5f, 12, 500.5f, 16, 0.97f, 20, 123456u, 46, (ushort)1, 48, "IPC", 62, 14310000u)));
        }
    }
}
