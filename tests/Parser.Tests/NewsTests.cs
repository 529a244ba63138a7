/*
 * End-to-end tests of news. Feed headlines and notes must come out as N. and NN. lines and be
 * logged to the daily news files. The NewsPuller must stop after a rejected login, and on later
 * pulls it must send only gateway items it had not seen at its first pull and that did not already
 * come on the feed.
 */
using Newtonsoft.Json.Linq;
using Parser.DataFeed;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Xunit;

namespace Parser.Tests
{
    /// <summary>
    /// Tests of one xUnit collection never run in parallel, which matters here because they share
    /// the parser fixture, its captured output and static state such as NewsPuller.newsIds.
    /// </summary>
    [Collection("Parser")]
    public class NewsTests
    {
        private readonly ParserFixture parser;
        private readonly Uri gateway = new Uri(Properties.Settings.Default.NewsGatewayUrl);

        public NewsTests(ParserFixture fixture)
        {
            parser = fixture;
        }

        private static JObject Item(int newsId, string header)
        {
            return new JObject
            {
                ["newsId"] = newsId, ["serviceId"] = 7, ["header"] = header, ["abstract"] = "Resumen " + header,
                ["tags"] = "mercados", ["priority"] = 2, ["time"] = DateTime.Now.ToString("HH:mm:ss"), ["date"] = "2026-12-14"
            };
        }

        /// <summary>
        /// A feed note datagram with sample 123 and the given note number, used both to check
        /// publishing and to mark an id as already seen.
        /// </summary>
        private static byte[] Note(uint numNota)
        {
            return ParserFixture.Datagram(123, "NEWS", Record.Of(1190, 0, (ushort)7, 2, numNota, 8, (ushort)930, 10, (ushort)1, 18, "Nota del feed", 390, "Resumen de la nota"));
        }

        [Fact]
        public void FeedHeadlineAndNoteArePublishedAndLogged()
        {
            byte[] headline = ParserFixture.Datagram(112, "NEWS", Record.Of(784, 0, (ushort)7, 2, 4411, 10, (byte)9, 11, (byte)5, 13, (byte)17, 14, "Encabezado de hoy"));
            List<JObject> lines = parser.Publish(headline, Note(4412));
            Assert.Equal(new[] { "N.7", "NN.7" }, lines.Select(l => (string)l["UniqueKey"]));
            Assert.Equal("Encabezado de hoy", (string)lines[0]["Encabezado"]);
            // Hour and minute bytes 9 and 5 give "9:05" with the hour unpadded, while the note's
            // 930 gives "09:30".
            Assert.Equal("9:05", (string)lines[0]["Hora"]);
            Assert.Equal(new[] { "4412", "Nota del feed", "Resumen de la nota", "09:30", "ADD" }, new[] { "NumNota", "Encabezado", "Resumen", "Hora", "command" }.Select(f => (string)lines[1][f]));

            Assert.Contains(4412, NewsPuller.newsIds);
            string logs = Path.Combine(AppContext.BaseDirectory, "Logs");
            // The day's News json counts published lines per key; N.7 need only be there at least
            // once, since other tests may publish it too.
            Assert.True((int)JObject.Parse(File.ReadAllText(Path.Combine(logs, "News-" + DateTime.Now.ToString("yyyy-MM-dd") + ".json")))["N.7"] >= 1);
            Assert.Contains("Resumen de la nota", File.ReadAllText(Directory.GetFiles(logs, "News-*.txt").Single()));
        }

        [Fact]
        public void FailedLoginStopsThePullerAndANewGatewayHeadlineIsBroadcastOnce()
        {
            // Only output written after this point belongs to this test.
            int from = ParserFixture.Output.ToString().Length;
            File.WriteAllText("news-failed.json", new JArray(Item(7001, "No llega")).ToString());
            // This gateway accepts only otra/cuenta, so the puller's parser/parser login gets 401.
            HttpListener failed = NewsGateway.Program.Start(gateway.Port, gateway.AbsolutePath, "otra", "cuenta", "news-failed.json");
            new NewsPuller("parser", "parser", "7").Start();
            Thread.Sleep(3000);
            failed.Stop();
            Assert.Empty(parser.Collect(100));
            string output = ParserFixture.Output.ToString().Substring(from);
            Assert.Contains("POST " + gateway.AbsolutePath + "login 401", output);
            // A rejected login must stop the puller before it makes any news request.
            Assert.DoesNotContain("GET " + gateway.AbsolutePath + "news", output);

            // Ids seen at the first pull, and notes that came on the feed, are not sent.
            parser.Publish(Note(8003));
            // 8001 is on the gateway before the first pull and 8003 came on the feed just above,
            // so of the three items only 8002 may be sent.
            JArray items = new JArray(Item(8001, "Ya estaba"));
            File.WriteAllText("news.json", items.ToString());
            HttpListener listener = NewsGateway.Program.Start(gateway.Port, gateway.AbsolutePath, "parser", "parser", "news.json");
            Properties.Settings settings = Properties.Settings.Default;
            new NewsPuller(settings.NewsAccount, settings.NewsPassword, settings.NewsServices).Start();
            // Gives the puller time for its first pull before the new items are written.
            Thread.Sleep(2000);
            items.Add(Item(8002, "Nueva nota"));
            items.Add(Item(8003, "Vino por el feed"));
            File.WriteAllText("news.json", items.ToString());

            List<JObject> lines = parser.Collect(70000, 2000);
            listener.Stop();
            // Single fails unless exactly one line came out, which shows that 8001 and 8003 were
            // both skipped.
            JObject line = lines.Single();
            Assert.Equal("NN.7", (string)line["UniqueKey"]);
            Assert.Equal("123", (string)line["Muestra"]);
            Assert.Equal("8002", (string)line["NumNota"]);
            Assert.Equal("Nueva nota", (string)line["Encabezado"]);
            Assert.Equal("Resumen Nueva nota", (string)line["Resumen"]);
            Assert.Equal("MELROVO", (string)line["Fuente"]);
            Assert.Equal("ADD", (string)line["command"]);
        }
    }
}
