/*
 * Record-level tests: each one builds datagrams of one feed message type with the ParserFixture
 * and Record helpers, publishes them through the shared parser and checks the JSON lines, mostly
 * UniqueKey, Muestra and formatted values. The private helpers build the bodies that are not plain
 * offset records: elements, most-changed list items, US equity and dollar items (optionally
 * deflated) and alarms. Keys keep fixed-width symbols as they were sent, so padding spaces or NULs
 * appear in the expected keys.
 */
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

        /// <summary>
        /// A most-changed list item: the symbol prefixed by its length, bytes 10 and 30 that the
        /// test expects back as HoraCampo and MinutosCampo, the price, and 75 zero bytes.
        /// </summary>
        private static byte[] ListItem(string simbolo, float precio)
        {
            return Record.Seq((ushort)1, (ushort)1, (ushort)0, (byte)simbolo.Length, simbolo, (ushort)23000, (byte)10, (byte)30, precio, new byte[75]);
        }

        /// <summary>
        /// A US equity item: a length of 19 + 1 + the data size, the symbol padded with NULs to 13,
        /// and a flag byte that is 1 when the data is deflated.
        /// </summary>
        private static byte[] UsaItem(string simbolo, float precio, bool compressed)
        {
            byte[] data = Record.Seq((byte)1, (byte)0x03, (byte)'A', precio);
            data = compressed ? Record.Deflate(data) : data;
            return Record.Seq((ushort)(19 + 1 + data.Length), simbolo.PadRight(13, '\0'), (ushort)32, (ushort)1, (ushort)74, (byte)(compressed ? 1 : 0), data);
        }

        /// <summary>
        /// A dollar item whose data holds the buy price and a sell price 0.1 higher; size counts
        /// every byte written, including its own two.
        /// </summary>
        private static byte[] DolarItem(string proveedor, byte indicadorCierre, float compra, bool compressed)
        {
            byte[] data = Record.Seq((byte)1, (byte)0x07, indicadorCierre, compra, compra + 0.1f);
            data = compressed ? Record.Deflate(data) : data;
            int size = 2 + 1 + 10 + 1 + proveedor.Length + data.Length;
            return Record.Seq((ushort)size, (byte)(compressed ? 1 : 0), (ushort)0, (ushort)0, (ushort)1030, (ushort)8, (ushort)4096, (byte)proveedor.Length, proveedor, data);
        }

        /// <summary>
        /// An alarm datagram for a user; 99 and 103015 are the fields read back later as IDAlarma
        /// and HoraAlarma.
        /// </summary>
        private static byte[] Alarma(string usuario, byte grupo, byte[] chunk)
        {
            return ParserFixture.Datagram(53, "ALR", Record.Seq((ushort)(21 + usuario.Length), (ushort)usuario.Length, usuario, grupo, (ushort)23000, 103015u, 99u, (ushort)1, (ushort)1, (ushort)0, chunk));
        }

        /// <summary>
        /// A field missing from a line gives null, which the tests use to check that it is absent.
        /// </summary>
        private static string[] Field(List<JObject> lines, string name)
        {
            return lines.Select(l => (string)l[name]).ToArray();
        }

        [Fact]
        public void ClockTickIsPublishedWithItsFormattedDate()
        {
            JObject tick = parser.Publish(ServiceTests.Tick(1)).Single();
            // Tick(1) gives second 01 of 11:05 in both the long and the short time format.
            Assert.Equal(new[] { "TickReloj", "17", "11:05:01", "11:05", "21-diciembre-23" }, new[] { "UniqueKey", "Muestra", "HoraFormateada", "Hora", "FechaFormateada" }.Select(f => (string)tick[f]));
        }

        [Fact]
        public void TradesOfEveryExchangeAndTheSectorIndexArePublished()
        {
            List<JObject> lines = parser.Publish(
                ParserFixture.Datagram(129, "BIVA", Record.Of(214, 0, (ushort)1, 2, (ushort)3, 4, "ACC", 17, (ushort)17, 19, "BIVASYM", 47, (ushort)23000, 49, 10301500u, 61, 25.5d, 69, 300d, 127, (short)'A', 175, 300d, 183, 7650d, 191, (ushort)23000, 193, 10301500u))
                .Concat(ParserFixture.Datagram(135, "INTG", Record.Of(219, 0, (ushort)1, 2, (ushort)3, 17, (ushort)2, 19, "INTSYM", 47, (ushort)23000, 49, 10301500u, 61, 30.25d, 69, 400u, 107, 16.5d, 115, 15.25d, 123, (byte)'A', 198, 400u, 212, 10301500u)))
                .Concat(ParserFixture.Datagram(132, "CRIP", Record.Of(181, 0, (short)10, 2, (short)1, 4, (short)1010, 6, "BTCUSD", 27, 0.5d, 35, 43000d, 43, (short)23000)))
                .Concat(ParserFixture.Datagram(0, "IDX", Record.Of(181, 0, (short)1, 2, "INDSECT", 26, (short)1431, 42, 1050f, 46, 1000f, 90, (ushort)64))).ToArray());
            // Each exchange has its own key shape: the crypto symbol field keeps its 15 trailing
            // NULs, and the index gets prefix IS. and Muestra 64 although its datagram type is 0.
            Assert.Equal(new[] { "1.3.17.BIVASYM", "1.3.2.INTSYM", "10.1.1010.BTCUSD" + new string('\0', 15), "IS.64.1.0.INDSECT" }, Field(lines, "UniqueKey"));
            Assert.Equal(new[] { "129", "135", "132", "64" }, Field(lines, "Muestra"));
            // The crypto line names its price Price rather than Precio; 25.5 is shown with two
            // decimals as 25.50, and the crypto 43000 with one.
            Assert.Equal(new[] { "25.50", "30.25", "43000.0", "1050" }, Field(lines, "Precio").Take(2).Concat(Field(lines, "Price").Skip(2).Take(1)).Concat(Field(lines, "Precio").Skip(3)));
            Assert.Equal(new[] { "300", "400", "0.5" }, new[] { (string)lines[0]["VolumenUltimo"], (string)lines[1]["Volumen"], (string)lines[2]["Amount"] });
            Assert.Equal(new[] { "10:30:15", "10:30:15" }, Field(lines, "HoraUltimo").Take(2));
            // 1050 against 1000 is a 5 % change, shown as 5.00.
            Assert.Equal("5.00", (string)lines[3]["VariacionPorcentual"]);
            Assert.Equal(new[] { "16.50", "15.25" }, new[] { (string)lines[1]["PrecioMaxDia"], (string)lines[1]["PrecioMinDia"] });
        }

        [Fact]
        public void QuotesOfEveryExchangeArePublished()
        {
            List<JObject> lines = parser.Publish(
                ParserFixture.Datagram(4, "POST", Record.Of(42, 0, (short)1, 4, (short)23000, 6, 1000u, 10, 17500f, 14, 2000u, 18, 17400f, 22, (ushort)1030, 26, (ushort)1, 28, "AMXL"))
                .Concat(ParserFixture.Datagram(130, "BIVP", Record.Of(64, 0, (ushort)1, 2, (ushort)3, 4, (ushort)17, 6, "BIVASYM", 26, (ushort)23000, 28, 10301500u, 32, 25.4d, 40, 100d, 48, 25.6d, 56, 200d)))
                .Concat(ParserFixture.Datagram(136, "INTP", Record.Of(57, 0, (ushort)1, 2, (ushort)3, 4, (ushort)2, 6, "INTSYM", 26, (ushort)23000, 28, 10301500u, 32, 30.2d, 40, 100u, 44, 30.3d, 52, 200u)))
                .Concat(ParserFixture.Datagram(133, "CRIP", Record.Of(181, 0, (short)10, 2, (short)1, 4, (short)1010, 6, "BTCUSD", 27, (short)1, 29, 42999d, 37, 0.25d, 45, (short)23000))).ToArray());
            // Quote keys carry prefix P.; the POST quote's 17400 and 17500 come out as 17.40 and
            // 17.50.
            Assert.Equal(new[] { "P.1.1.0.AMXL", "P.1.3.17.BIVASYM", "P.1.3.2.INTSYM", "P.10.1.1010.BTCUSD" + new string('\0', 15) }, Field(lines, "UniqueKey"));
            Assert.Equal(new[] { "4", "130", "136", "133" }, Field(lines, "Muestra"));
            Assert.Equal(new[] { "17.40", "25.40", "30.20" }, Field(lines, "CompraPostura").Take(3));
            Assert.Equal(new[] { "17.50", "25.60", "30.30" }, Field(lines, "VentaPostura").Take(3));
            // Only the POST volume gets a thousands separator: 2000 becomes 2,000.
            Assert.Equal(new[] { "2,000", "100", "100" }, Field(lines, "VolCompraPostura").Take(3));
            // Spread is 17.50 - 17.40 = 0.10.
            Assert.Equal("0.10", (string)lines[0]["Spread"]);
            Assert.Equal(new[] { "42999.0", "0.25" }, new[] { (string)lines[3]["Price"], (string)lines[3]["Amount"] });
        }

        [Fact]
        public void MarketDepthOfEachKindIsPublished()
        {
            List<JObject> lines = parser.Publish(
                ParserFixture.Datagram(137, "PP10", Record.Seq((ushort)1, (ushort)3, (ushort)2, "INTSYM".PadRight(16, '\0'), (ushort)1, new byte[] { 0xFF }, (ushort)23000, 10301500u, 7u, (byte)'C', (byte)'A', 30.2d, (ushort)3, 500u))
                .Concat(Elemento(32780, 120, 0, "AMXL", new byte[] { 0x3F }, (ushort)23000, 10301500u, (ushort)1, 17.4f, (ushort)2, 1500u))
                .Concat(Elemento(32779, 120, 0, "AMXL", new byte[] { 0x3F }, (ushort)23000, 10301500u, (ushort)1, (byte)'C', (byte)'A', 17.45d))
                .Concat(Elemento(32779, 120, 1010, "BTCUSD", new byte[] { 0x01 }, new byte[8], (ushort)23000, 10301500u, (ushort)1, 43000d, 0.5d, new byte[800])).ToArray());
            string amxl = "AMXL".PadRight(13);
            // The INTSYM depth and the AMXL 32779 depth each give two lines, one of them with a
            // PP.1. key; the crypto symbol is padded with spaces, not NULs.
            Assert.Equal(new[] { "PP.1.3.2.INTSYM", "PP.1.1.3.2.INTSYM", "PP.32780.120.0." + amxl, "PP.32779.120.0." + amxl, "PP.1.32779.120.0." + amxl, "PP.32779.120.1010.BTCUSD" + new string(' ', 7) }, Field(lines, "UniqueKey"));
            // Muestra depends on the kind of depth, not on the datagram type: the type-54 elements
            // give 124, 127 and 134.
            Assert.Equal(new[] { "137", "137", "124", "127", "127", "134" }, Field(lines, "Muestra"));
            // Depth prices carry no fixed number of decimals, unlike trades.
            Assert.Equal(new[] { "30.2", "17.45" }, new[] { (string)lines[0]["Precio1"], (string)lines[3]["Precio1"] });
            Assert.Equal(new[] { "500", "3" }, new[] { (string)lines[0]["VolAcumulado1"], (string)lines[0]["NumOrdenes1"] });
            Assert.Equal(new[] { "17.4", "2", "1500" }, new[] { "PrecioCompra1", "NumOpCompra1", "VolAcCompra1" }.Select(f => (string)lines[2][f]));
        }

        [Fact]
        public void InternalInstrumentsArePublishedByValueType()
        {
            // Muestra expected for each internal value type.
            Dictionary<ushort, string> muestras = new Dictionary<ushort, string>
            {
                [1] = "549", [3] = "5411", [5] = "544", [6] = "5412", [7] = "545", [9] = "541", [10] = "5414",
                [11] = "542", [16] = "546", [20] = "547", [112] = "5410", [119] = "543", [310] = "548"
            };
            List<JObject> lines = parser.Publish(muestras.Keys.SelectMany(valor => Elemento(4, valor, 0, "INSTRUMENTO" + valor, new byte[] { 0x03 }, (ushort)23000, 103015u)).ToArray());
            // Symbols are cut or padded to 13 characters: INSTRUMENTO310, which has 14, becomes
            // INSTRUMENTO31, and INSTRUMENTO1 gets one trailing space.
            Assert.Equal(muestras.Keys.Select(valor => "4." + valor + ".0." + ("INSTRUMENTO" + valor).PadRight(13).Substring(0, 13)), Field(lines, "UniqueKey"));
            Assert.Equal(muestras.Values, Field(lines, "Muestra"));
            Assert.All(lines, l => Assert.Equal(new[] { "23000", "103015" }, new[] { (string)l["Fecha"], (string)l["Hora"] }));
            // BONDES carries a string followed by two floats, read back as Apertura and
            // PrimaPonderada.
            JObject bondes = parser.Publish(Elemento(4, 9, 0, "BONDES", new byte[] { 0x13, 0x24 }, (ushort)23000, 103015u, "M280101", 13.5f, 16.5f)).Single();
            Assert.Equal(new[] { "13.5", "16.5" }, new[] { (string)bondes["Apertura"], (string)bondes["PrimaPonderada"] });

            // Eight-byte coupon, days to maturity and COMMON, each followed by the next field.
            lines = parser.Publish(Elemento(4, 9, 0, "BONDESD", new byte[] { 0x04 }, 5000000000L)
                .Concat(Elemento(4, 310, 0, "DEUDA", new byte[] { 0x9C, 0x01 }, "BI  ", "CETES     ", "260101 ", 90L, 101.5d))
                .Concat(Elemento(4, 20, 0, "EUROBONO", new byte[] { 0, 0, 0, 0, 0x0C }, 123456789012L, "US1234567890123")).ToArray());
            Assert.Equal(new[] { "5000000000", "90", "101.5", "123456789012", "US1234567890123" },
                new[] { (string)lines[0]["Cupon"], (string)lines[1]["DeudaDiasPorVencer"], (string)lines[1]["DeudaPrecioApertura"], (string)lines[2]["COMMON"], (string)lines[2]["ISIN"] });
        }

        [Fact]
        public void IpcIndexIsPublished()
        {
            JObject ipc = parser.Publish(ParserFixture.Datagram(46, "IPC", Record.Of(66, 0, (ushort)1, 2, (ushort)1, 4, (ushort)1431, 6, (ushort)23000, 8, 52000.5f, 12, 500.5f, 16, 0.97f, 20, 123456u, 46, (ushort)1, 48, "IPC", 62, 14302512u))).Single();
            // The IPC symbol keeps 11 trailing NULs; the price shows six decimals with separators,
            // the unit change shows two, and volume 123456 shows as 123,456.
            Assert.Equal(new[] { "1.1.0.IPC" + new string('\0', 11), "46", "14:31", "14:30:25", "52,000.500000", "500.50", "123,456" }, new[] { "UniqueKey", "Muestra", "Hora", "HoraCompleta", "Precio", "VariacionUnitaria", "Volumen" }.Select(f => (string)ipc[f]));
        }

        [Fact]
        public void MostChangedListIsOneRecordPerList()
        {
            byte[] packed = Record.Deflate(Record.Seq(ListItem("ALFAA", 21.5f), ListItem("GMEXICOB", 98.25f)));
            // Two items deflated together still give one record: CuantosValores and Orden are 2,
            // and the Campo fields hold the last item, GMEXICOB.
            JObject list = parser.Publish(ParserFixture.Datagram(121, "VMC", Record.Seq((ushort)1, (ushort)1, (ushort)0, (byte)5, "ALZAS", (byte)2, (ushort)packed.Length, packed))).Single();
            Assert.Equal(new[] { "ALZAS", "121", "2", "2", "GMEXICOB", "98.25", "10", "30" }, new[] { "UniqueKey", "Muestra", "CuantosValores", "Orden", "SimboloCampo", "PrecioCampo", "HoraCampo", "MinutosCampo" }.Select(f => (string)list[f]));
        }

        [Fact]
        public void UsEquitiesAreOneRecordPerItemCompressedOrNot()
        {
            // The first item is sent as it is and the second deflated; both must parse the same
            // way.
            List<JObject> lines = parser.Publish(ParserFixture.Datagram(52, "USA", Record.Seq((ushort)2, UsaItem("AAPL", 190.5f, false), UsaItem("MSFT", 410.25f, true))));
            Assert.Equal(new[] { "32.1.74.AAPL", "32.1.74.MSFT" }, Field(lines, "UniqueKey"));
            Assert.Equal(new[] { "52", "52" }, Field(lines, "Muestra"));
            Assert.Equal(new[] { "190.5", "410.25" }, Field(lines, "PosturaVenta_Precio"));
            // 65 is 'A', the character in each item's data.
            Assert.Equal(new[] { "65", "65" }, Field(lines, "TipoMovimiento"));
        }

        [Fact]
        public void DollarIsOneRecordPerItemCompressedOrNot()
        {
            // Here the first item is deflated and the second is not.
            List<JObject> lines = parser.Publish(ParserFixture.Datagram(43, "DLR", Record.Seq((ushort)23000, (byte)2, DolarItem("BANXICO", 0, 17.25f, true), DolarItem("FIX", 2, 17.3f, false))));
            Assert.Equal(new[] { "4096.8.0.BANXICO", "4096.8.0.FIX" }, Field(lines, "UniqueKey"));
            Assert.Equal(new[] { "43", "43" }, Field(lines, "Muestra"));
            // IndicadorCierre passes through as given, and VentaCash below is CompraCash plus 0.1.
            Assert.Equal(new[] { "0", "2" }, Field(lines, "IndicadorCierre"));
            Assert.Equal(new[] { "17.25", "17.3" }, Field(lines, "CompraCash"));
            Assert.Equal(new[] { "17.35", "17.4" }, Field(lines, "VentaCash"));
            // Both items carry 1030, shown as 10:30.
            Assert.Equal(new[] { "10:30", "10:30" }, Field(lines, "Hora"));
        }

        [Fact]
        public void PageTemplateValuesAndRemovalArePublished()
        {
            // A field value record, sent both at the end of the template and as the body of the
            // update.
            byte[] last = Record.Seq((ushort)0x8005, (byte)4, (byte)1, (byte)2, "18.5");
            byte[] template = ParserFixture.Datagram(45, "PAG", Record.Seq((ushort)23000, (byte)0, (byte)1,
                (ushort)3, (ushort)12, new byte[2], (ushort)2, (ushort)0, (ushort)1, (ushort)0, "PAGINA".PadRight(60), "CLASE".PadRight(50),
                (ushort)4, (ushort)0, (byte)1, (byte)2, (byte)3, (byte)4, (byte)10, (byte)6, "TITULO",
                (ushort)5, (ushort)0, (byte)1, (byte)2, (byte)3, (byte)20, (byte)10, (byte)4, "PESO",
                last));
            byte[] update = ParserFixture.Datagram(45, "PAG", Record.Seq((ushort)23000, (byte)2, (byte)1, (ushort)3, (ushort)12, new byte[2], (ushort)1, (ushort)last.Length, last));
            byte[] removal = ParserFixture.Datagram(45, "PAG", Record.Seq((ushort)23000, (byte)3, (byte)1, (ushort)3, (ushort)12, new byte[2]));
            List<JObject> lines = parser.Publish(template.Concat(update).Concat(removal).ToArray());
            // The template gives one line per field (4 and 5, Muestra 47) plus one for its
            // trailing value, the update gives another value line (48), and the removal gives a
            // page key with no field (49).
            Assert.Equal(new[] { "T.12.3.4", "T.12.3.5", "T.12.3.5", "T.12.3.5", "T.12.3" }, Field(lines, "UniqueKey"));
            Assert.Equal(new[] { "47", "47", "48", "48", "49" }, Field(lines, "Muestra"));
            // The removal line has no Texto.
            Assert.Equal(new[] { "TITULO", "PESO", "18.5", "18.5", null }, Field(lines, "Texto"));
            Assert.Equal(new[] { "4", "20" }, Field(lines, "Columna").Take(2));
        }

        [Fact]
        public void NoteAndSymbolAlarmsArePublished()
        {
            List<JObject> lines = parser.Publish(Alarma("ana", 2, Record.Seq((ushort)0, (byte)1, (byte)0x14, 555u, (ushort)7))
                .Concat(Alarma("luis", 1, Record.Seq((ushort)0, (byte)1, (byte)0x1E, (ushort)1, (ushort)3, (ushort)0, (ushort)4, "AMXL", (byte)1, (byte)0x01, 17.5f)))
                .Concat(Alarma("eva", 1, Record.Seq((ushort)0, (byte)1, (byte)0x1E, (ushort)4096, (ushort)8, (ushort)0, (ushort)3, "FIX", (byte)3, (byte)0, (byte)0xA0, (byte)0x10, 17.25f, 17.45f, 17.6f))).ToArray());
            // Note, symbol and dollar alarms get the prefixes AN., AS. and AD, the last one
            // without a dot.
            Assert.Equal(new[] { "AN.ana", "AS.luis", "ADeva" }, Field(lines, "UniqueKey"));
            Assert.Equal(new[] { "532", "533", "534" }, Field(lines, "Muestra"));
            Assert.Equal(new[] { "99", "99", "99" }, Field(lines, "IDAlarma"));
            Assert.Equal(new[] { "103015", "103015", "103015" }, Field(lines, "HoraAlarma"));
            // GrupoAlarmas is 3, although the group byte passed to Alarma was 1.
            Assert.Equal(new[] { "3", "17.25", "17.45", "17.6" }, new[] { "GrupoAlarmas", "fPrecioCompraCash", "fPrecioVentaCash", "fPrecioVenta24Hrs" }.Select(f => (string)lines[2][f]));
            Assert.Equal("555", (string)lines[0]["IDNota"]);
            Assert.Equal(new[] { "AMXL", "1", "3", "17.5" }, new[] { "szSimbolo", "usTipoMercado", "usTipoValor", "fUltimoPrecioValor" }.Select(f => (string)lines[1][f]));
        }
    }
}
