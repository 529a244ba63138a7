/*
 * Operational tests against the shared parser. A record older than the last time kept for its key
 * is dropped, and those times survive in Logs/iBulkDictionary.txt. Statistics files are written
 * when the hour changes, trace settings select which records are echoed to the output, and the
 * logger writes to the console, the day's file and, when the DSN points somewhere, Sentry. Several
 * tests set private fields by reflection, so renaming those fields breaks these tests.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Parser.DataFeed;
using Parser.Utils;
using Sentry;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using Xunit;

namespace Parser.Tests
{
    [Collection("Parser")]
    public class OperationsTests
    {
        private readonly ParserFixture parser;
        private static readonly string logs = Path.Combine(AppContext.BaseDirectory, "Logs");

        public OperationsTests(ParserFixture fixture)
        {
            parser = fixture;
        }

        /// <summary>
        /// A TORRIRIA trade (Muestra 0) of the symbol at the given last-trade time (HHMMSScc).
        /// </summary>
        private static byte[] Trade(string symbol, uint horaUltimo, ushort tipoMercadoNuevo = 1, short hora = 1030)
        {
            return ParserFixture.Datagram(0, symbol, Record.Of(181, 0, (short)1, 2, symbol.PadRight(14), 26, hora, 30, 100, 42, 1000f, 60, (short)'A',
                90, tipoMercadoNuevo, 174, (ushort)23000, 176, horaUltimo));
        }

        /// <summary>
        /// Expected key of a Trade record: 1.1.0. followed by the symbol padded to 14, as Trade
        /// writes it.
        /// </summary>
        private static string Key(string symbol)
        {
            return "1.1.0." + symbol.PadRight(14);
        }

        [Fact]
        public void OlderRecordForAKeyIsDroppedAndTheTimesAreKeptInTheFile()
        {
            // Times 10:30:15, 10:30:14, 10:30:15, 10:30:16: only 10:30:14 is older than the last
            // kept time, so three lines come out, and an equal time is still published.
            List<JObject> lines = parser.Publish(Trade("STALE1", 10301500), Trade("STALE1", 10301400), Trade("STALE1", 10301500), Trade("STALE1", 10301600));
            Assert.Equal(new[] { "10:30:15", "10:30:15", "10:30:16" }, lines.Select(l => (string)l["HoraUltimo"]));

            // A sector index (Muestra 64) goes by its "Hora" H:MM.
            lines = parser.Publish(Trade("IDXSTALE", 0, 64, 1431), Trade("IDXSTALE", 0, 64, 1430), Trade("IDXSTALE", 0, 64, 1431));
            // 1431, 1430, 1431: the 14:30 record is dropped.
            Assert.Equal(new[] { "14:31", "14:31" }, lines.Select(l => (string)l["Hora"]));

            string file = Path.Combine(logs, "iBulkDictionary.txt");
            // The file maps each key to its last kept time as JSON.
            Dictionary<string, DateTime> saved = JsonConvert.DeserializeObject<Dictionary<string, DateTime>>(File.ReadAllText(file));
            Assert.Equal(new TimeSpan(10, 30, 16), saved[Key("STALE1")].TimeOfDay);

            // As at a new start: the times are read back from the file before the first check.
            saved[Key("STALE2")] = saved[Key("STALE1")];
            // STALE2 gets STALE1's saved 10:30:16, and clearing the private static dictionary
            // makes the parser read the file again; then 10:30:15 is dropped and 10:30:16, equal
            // to the saved time, is kept.
            File.WriteAllText(file, JsonConvert.SerializeObject(saved));
            typeof(DataParser).GetField("iBulkDictionary", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new Dictionary<string, DateTime>());
            lines = parser.Publish(Trade("STALE2", 10301500), Trade("STALE2", 10301600));
            Assert.Equal(new[] { "10:30:16" }, lines.Select(l => (string)l["HoraUltimo"]));

            // An empty file starts with no times.
            File.WriteAllText(file, "");
            typeof(DataParser).GetField("iBulkDictionary", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new Dictionary<string, DateTime>());
            // With nothing loaded, 10:30:16 is kept, and the 10:30:15 after it is older, so it is
            // dropped.
            lines = parser.Publish(Trade("STALE3", 10301600), Trade("STALE3", 10301500));
            Assert.Equal(new[] { "10:30:16" }, lines.Select(l => (string)l["HoraUltimo"]));
        }

        [Fact]
        public void StatisticsAreCountedAndWrittenWhenTheHourChanges()
        {
            parser.Publish(ServiceTests.Tick(40));
            Assert.Contains("Procesados: ", ParserFixture.Output.ToString());

            Statistics statistics = new Statistics();
            // Setting lastHour to the previous hour makes Start see an hour change at once and
            // write the counters; at midnight this gives -1, which still differs from 0.
            typeof(Statistics).GetField("lastHour", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(statistics, DateTime.Now.Hour - 1);
            string file = Path.Combine(logs, "Statistics-" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt");
            // Growth past this length, not just the file's existence, shows that a new write
            // happened.
            long before = File.Exists(file) ? new FileInfo(file).Length : 0;
            statistics.Start();
            Assert.True(SpinWait.SpinUntil(() => File.Exists(file) && new FileInfo(file).Length > before, 5000));
            string written = File.ReadAllText(file);
            foreach (string counter in new[] { "TickReloj", "TickReloj-PKG", "TotalBytes", "TotalPackages" })
            {
                Assert.Contains("\"" + counter + "\"", written);
            }
        }

        [Fact]
        public void TraceSettingsWriteTheMatchingRecordsToTheLog()
        {
            parser.Publish(Trade("TRACED", 10301500));
            // Nothing is traced until the settings below name this key.
            Assert.DoesNotContain("|UniqueKey|" + Key("TRACED"), ParserFixture.Output.ToString());

            // Only constructed, never started: the test relies on the constructor setting trace
            // filters (data type 0, exchange TORRIRIA, the TRACED key) that the running parser
            // reads.
            new DataParser(false, 0, new int[0], new[] { 0 }, new[] { (int)Catalogo.BolsaEnum.TORRIRIA }, new[] { Key("TRACED") }, 0);
            // NOTRACE matches the type and the exchange but not the symbol list, so only TRACED is
            // traced.
            parser.Publish(Trade("TRACED", 10301600), Trade("NOTRACE", 10301600));
            string output = ParserFixture.Output.ToString();
            Assert.Contains("|UniqueKey|" + Key("TRACED"), output);
            Assert.DoesNotContain("|UniqueKey|" + Key("NOTRACE"), output);
        }

        [Fact]
        public void LogsGoToTheConsoleAndTheDaysFileAndExceptionsToSentryWhenADsnIsSet()
        {
            LSAdapterLoggerByDate.Instance.log("linea de prueba", ConsoleColor.Gray);
            Assert.Contains("linea de prueba", ParserFixture.Output.ToString());
            Assert.Contains("linea de prueba", File.ReadAllText(Path.Combine(logs, "Parser-" + DateTime.Now.ToString("yyyy-MM-dd") + ".log")));

            // A local HTTP endpoint on port 9301 that counts every request and answers with an
            // empty response.
            HttpListener sentry = new HttpListener();
            sentry.Prefixes.Add("http://127.0.0.1:9301/");
            sentry.Start();
            int received = 0;
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = sentry.GetContext();
                        Interlocked.Increment(ref received);
                        context.Response.Close();
                    }
                }
                catch (HttpListenerException)
                {
                }
            }) { IsBackground = true }.Start();
            // An empty US equities list fails in the parser, which reports the exception.
            byte[] emptyList = ParserFixture.Datagram(52, "USA", new byte[2]);
            parser.Publish(emptyList);
            SentrySdk.Flush(TimeSpan.FromSeconds(2));
            // With the DSN from settings, nothing reaches this endpoint.
            Assert.Equal(0, received);

            // Points Sentry at the local endpoint, then flushes so the event is sent before the
            // settings DSN is restored; restoring before the assertion means a failure cannot
            // leave later tests pointed here.
            SentrySdk.Init("http://key@127.0.0.1:9301/1");
            parser.Publish(ParserFixture.Datagram(52, "USA", new byte[2]));
            SentrySdk.Flush(TimeSpan.FromSeconds(5));
            SentrySdk.Init(Properties.Settings.Default.SentryDsn);
            Assert.True(SpinWait.SpinUntil(() => received > 0, 5000));
            sentry.Stop();
        }
    }
}
