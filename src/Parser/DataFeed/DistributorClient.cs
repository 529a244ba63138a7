/*
 * One background thread owns the connection and loops forever: it connects, appends every chunk it
 * reads to the static DataParser.serverDataListReceive under a lock on that list, and after the
 * stream ends or anything throws it logs, reports to Sentry, waits five seconds and connects
 * again. Any other reader of the list must lock the same object.
 */
using Sentry;
using System;
using System.Net.Sockets;
using System.Threading;
using Parser.Utils;

namespace Parser.DataFeed
{
    /// <summary>
    /// Reads the distributor's feed over TCP and appends every read to
    /// DataParser.serverDataListReceive; on a failed connect or a dropped connection it tries again
    /// after a pause.
    /// </summary>
    public class DistributorClient
    {
        /// <summary>
        /// Size of the reused read buffer, so no single read appends more than 8192 bytes; tests
        /// use it to build input longer than one read.
        /// </summary>
        public const int RECEPTIONBUFFERSIZE = 8192;
        private const int RECONNECTMILLISECONDS = 5000;

        private readonly string host;
        private readonly int port;

        public DistributorClient(string host_, int port_)
        {
            host = host_;
            port = port_;
        }

        public void Start()
        {
            LSAdapterLoggerByDate.Instance.log("Distributor Client Initialization " + host + ":" + port, ConsoleColor.DarkYellow);
            // A background thread never keeps the process alive, so the program has to block
            // elsewhere for the client to keep running.
            Thread oReceiveThread = new Thread(new ThreadStart(Receive))
            {
                IsBackground = true,
                Name = "DistributorThread"
            };
            oReceiveThread.Start();
        }

        private void Receive()
        {
            // One buffer serves every read and every reconnect, and each read's bytes are added to
            // the list before the next Read overwrites them.
            byte[] buffer = new byte[RECEPTIONBUFFERSIZE];
            while (true)
            {
                try
                {
                    using (TcpClient client = new TcpClient(host, port))
                    {
                        LSAdapterLoggerByDate.Instance.log("Conectado al distribuidor " + host + ":" + port, ConsoleColor.Green);
                        NetworkStream stream = client.GetStream();
                        int read;
                        // Read returns 0 once the distributor closes the connection, which ends
                        // the loop and disposes the client.
                        while ((read = stream.Read(buffer, 0, RECEPTIONBUFFERSIZE)) > 0)
                        {
                            lock (DataParser.serverDataListReceive)
                            {
                                DataParser.serverDataListReceive.AddRange(new ArraySegment<byte>(buffer, 0, read));
                            }
                        }
                    }
                    LSAdapterLoggerByDate.Instance.log("Conexion con el distribuidor cerrada", ConsoleColor.DarkYellow);
                }
                catch (Exception ex)
                {
                    LSAdapterLoggerByDate.Instance.log("DistributorClient: " + ex.Message, ConsoleColor.Red);
                    SentrySdk.CaptureException(ex);
                }
                // Runs after a clean close as well as after a failure, so every reconnect waits
                // five seconds.
                Thread.Sleep(RECONNECTMILLISECONDS);
            }
        }
    }
}
