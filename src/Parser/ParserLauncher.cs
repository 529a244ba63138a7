/*
 * Reads Settings and initializes Sentry first so later failures can be reported, then starts
 * statistics, the EasySocket server on the clients port, the parser, the distributor client and
 * the news puller, in that order, and blocks.
 */
using EasySockets;
using Parser.DataFeed;
using Parser.Properties;
using Sentry;
using System;
using System.Linq;
using System.Threading;

namespace Parser
{
    public class ParserLauncher
    {
        /// <summary>
        /// The decorator prints "...Emitting..." on the first clock tick and clears this.
        /// </summary>
        public static bool isFirstClockTick = true;

        public static void Main(string[] args)
        {
            Settings settings = Settings.Default;
            SentrySdk.Init(settings.SentryDsn);

            new Statistics().Start();
            EasySocket.Start(settings.ClientsPort);
            new DataParser(settings.Contained, settings.SaveFrequencyMinutes, toIntArray(settings.AllowedDataTypes),
                toIntArray(settings.TraceDataTypes), toIntArray(settings.TraceExchanges),
                settings.TraceSymbols.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries),
                settings.SummaryReportMinutes).Start();
            new DistributorClient(settings.DistributorHost, settings.DistributorPort).Start();
            new NewsPuller(settings.NewsAccount, settings.NewsPassword, settings.NewsServices).Start();

            // The distributor thread is a background thread, so returning from Main would end it
            // along with the process.
            Thread.Sleep(Timeout.Infinite);
        }

        private static int[] toIntArray(string list)
        {
            // Splits on commas, trims and drops empty entries, so " 1, ,2" gives [1, 2] and an
            // empty string gives an empty array; a non-number makes int.Parse throw and stops
            // startup.
            return list.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).Select(int.Parse).ToArray();
        }
    }
}
