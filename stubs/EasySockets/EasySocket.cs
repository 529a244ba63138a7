// Stand-in for the maker's EasySockets library, which cannot be had here: a small TCP server
// compiled into Parser. It accepts clients on a port and writes each broadcast message to them
// as one UTF-8 line.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace EasySockets
{
    public static class EasySocket
    {
        public static readonly List<TcpClient> clients = new List<TcpClient>();

        /// <summary>
        /// Listens on the port and adds each client that connects, on a background thread.
        /// </summary>
        public static void Start(int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Any, port);
            listener.Start();
            Thread acceptThread = new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    lock (clients)
                    {
                        clients.Add(client);
                    }
                }
            })
            {
                IsBackground = true,
                Name = "EasySocketAccept"
            };
            acceptThread.Start();
        }

        /// <summary>
        /// Writes the message and a newline to each client; a client whose write fails is dropped.
        /// </summary>
        public static void Broadcast(string message, List<TcpClient> clientList)
        {
            byte[] line = Encoding.UTF8.GetBytes(message + "\n");
            lock (clientList)
            {
                foreach (TcpClient client in clientList.ToArray())
                {
                    try
                    {
                        client.GetStream().Write(line, 0, line.Length);
                    }
                    catch (Exception)
                    {
                        client.Close();
                        clientList.Remove(client);
                    }
                }
            }
        }
    }
}
