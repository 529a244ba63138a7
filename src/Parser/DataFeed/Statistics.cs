/*
 * Keeps named integer counters in a static dictionary and writes them once an hour as indented
 * JSON to a daily file in a Logs folder beside the entry assembly. addStat creates a counter or
 * adds to it. A one-second timer, started by Start, checks for a new hour. When one begins, it
 * appends the snapshot and resets counters flagged for reset; at the hour after 23 it also clears
 * them all.
 */
using EasySockets;
using Newtonsoft.Json;
using Parser.DTO.DataStructs;
using Sentry;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Timers;
using Parser.Utils;

namespace Parser.DataFeed
{
    class Statistics
    {
        private String location;
        private String path;
        private String directory;

        /// <summary>
        /// Set at construction, so the first write happens when the clock reaches the next hour.
        /// </summary>
        private int lastHour = DateTime.Now.Hour;

        private String messageStart = "Statistics Initialization";

        private static Dictionary<String, Dictionary<String, int>> statistics = new Dictionary<string, Dictionary<string, int>>();

        public Statistics()
        {
            try
            {
                location = new Uri(Assembly.GetEntryAssembly().CodeBase).LocalPath;
                path = Path.GetDirectoryName(location);
                directory = path + "/Logs/";
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
            }
            catch (Exception e)
            {
                LSAdapterLoggerByDate.Instance.log(e.Message + ". " + e.StackTrace, ConsoleColor.Red, null);
                SentrySdk.CaptureException(e);
            }
        }

        /// <summary>
        /// Inicia el timer de estadisticas.
        /// </summary>
        public void Start()
        {
            try
            {
                LSAdapterLoggerByDate.Instance.log(messageStart, ConsoleColor.DarkYellow, null);

                System.Timers.Timer aTimer = new System.Timers.Timer(1000);
                aTimer.Elapsed += Timer;
                aTimer.Start();
            }
            catch (Exception e)
            {
                LSAdapterLoggerByDate.Instance.log(e.Message + ". " + e.StackTrace, ConsoleColor.Red, null);
                SentrySdk.CaptureException(e);
            }
        }

        private void Timer(Object source, ElapsedEventArgs e)
        {
            try
            {
                bool clean = false;

                // Midnight rollover: lastHour becomes -1 so the check below lets the write
                // through, and all counters are cleared after it. That snapshot lands in the file
                // named for the new date.
                if (this.lastHour == 23 && DateTime.Now.Hour == 0)
                {
                    clean = true;
                    this.lastHour = -1;
                }

                // Every other tick within the same hour returns here, so there is at most one
                // write per hour.
                if (this.lastHour >= DateTime.Now.Hour) return;

                this.lastHour = DateTime.Now.Hour;

                string fileName = "Statistics-" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt";
                File.AppendAllText(Path.Combine(this.directory, fileName), "\n [" + DateTime.Now.ToString("yyyy-MM-dd") + "] \n" + JsonConvert.SerializeObject(statistics, Formatting.Indented));

                foreach (var item in statistics.Keys)
                {
                    // Counters created with delete set to true restart from zero each hour; others
                    // keep accumulating until the midnight clear.
                    if (statistics[item]["delete"] == 1)
                    {
                        statistics[item]["value"] = 0;
                    }
                }

                if (clean)
                {
                    statistics.Clear();
                }
            }
            catch (Exception ex)
            {
                LSAdapterLoggerByDate.Instance.log(ex.Message + ". " + ex.StackTrace, ConsoleColor.Red, null);
                SentrySdk.CaptureException(ex);
            }
        }

        public static void addStat(String statistic, int value, bool delete)
        {
            try
            {
                // The delete flag is fixed by the first call for a name, and later calls only add
                // to the value. For example, addStat("x", 3, true) followed by addStat("x", 2,
                // false) leaves value 5 with delete 1.
                if (!statistics.ContainsKey(statistic))
                {
                    Dictionary<string, int> statisticValue = new Dictionary<string, int>();
                    if (delete)
                    {
                        statisticValue.Add("delete", 1);
                    }
                    else
                    {
                        statisticValue.Add("delete", 0);
                    }
                    statisticValue.Add("value", 0);
                    statistics.Add(statistic, statisticValue);
                }

                statistics[statistic]["value"] += value;
            }
            catch (Exception e)
            {
                LSAdapterLoggerByDate.Instance.log(e.Message + ". " + e.StackTrace, ConsoleColor.Red, null);
                SentrySdk.CaptureException(e);
            }
        }
    }
}
