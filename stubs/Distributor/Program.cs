// Stand-in for the feed distributor, which cannot be had here. It frames records as the feed's
// datagrams (../shared/FEED.md: header, CRC, cipher, parts) and sends every record of a text
// file to each client that connects.
//   dotnet run --project stubs/Distributor -- <records file> <port> [part size] [chunk size]
// Record file: one record a line, "<type code> <symbol> <record bytes in hex>", '#' starts a comment.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Distributor
{
    public static class Feed
    {
        public static byte[] Key = Encoding.Latin1.GetBytes("MELROVO");

        /// <summary>
        /// CRC-16/CCITT-FALSE over data[0..length).
        /// </summary>
        public static ushort Crc(byte[] data, int length)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= (ushort)(data[i] << 8);
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
                }
            }
            return crc;
        }

        /// <summary>
        /// The datagrams of one message: usTipo, usLongDatos and the record, split into parts of at
        /// most partSize payload bytes (0: one datagram), each part encrypted on its own.
        /// </summary>
        public static List<byte[]> Frame(ushort tipo, string symbol, byte[] record, uint folio, int partSize = 0, byte version = 7)
        {
            byte[] payload = new byte[4 + record.Length];
            BitConverter.GetBytes(tipo).CopyTo(payload, 0);
            BitConverter.GetBytes((ushort)record.Length).CopyTo(payload, 2);
            record.CopyTo(payload, 4);
            int size = partSize > 0 ? partSize : payload.Length;
            int total = (payload.Length + size - 1) / size;
            List<byte[]> datagrams = new List<byte[]>();
            for (int part = 0; part < total; part++)
            {
                byte[] chunk = payload.Skip(part * size).Take(size).ToArray();
                datagrams.Add(Datagram(symbol, chunk, folio, (ushort)(part + 1), (ushort)total, version));
            }
            return datagrams;
        }

        /// <summary>
        /// One datagram around a part's payload, version 7 (6-byte header) or 6 (14-byte header).
        /// </summary>
        public static byte[] Datagram(string symbol, byte[] payload, uint folio, ushort part, ushort total, byte version = 7)
        {
            byte[] sym = Encoding.Latin1.GetBytes(symbol);
            int headerSize = version == 6 ? 14 : 6;
            ushort longitud = (ushort)(12 + sym.Length + 9 + payload.Length);
            byte[] d = new byte[headerSize + longitud + 2];
            d[0] = 0x01;
            d[1] = version;
            int o = 2;
            if (version == 6)
            {
                BitConverter.GetBytes(folio).CopyTo(d, 2);
                BitConverter.GetBytes(folio).CopyTo(d, 6);
                o = 10;
            }
            BitConverter.GetBytes(longitud).CopyTo(d, o);
            BitConverter.GetBytes(Crc(d, o + 2)).CopyTo(d, o + 2);
            o = headerSize;
            BitConverter.GetBytes(1u).CopyTo(d, o);
            BitConverter.GetBytes(2u).CopyTo(d, o + 4);
            d[o + 11] = (byte)sym.Length;
            o += 12;
            sym.CopyTo(d, o);
            o += sym.Length;
            BitConverter.GetBytes(folio).CopyTo(d, o + 1);
            BitConverter.GetBytes(part).CopyTo(d, o + 5);
            BitConverter.GetBytes(total).CopyTo(d, o + 7);
            o += 9;
            for (int i = 0; i < payload.Length; i++)
            {
                d[o + i] = (byte)(payload[i] ^ Key[i % Key.Length]);
            }
            o += payload.Length;
            BitConverter.GetBytes(Crc(d, o)).CopyTo(d, o);
            return d;
        }

        /// <summary>
        /// All the datagrams of a record file, folios from 1.
        /// </summary>
        public static byte[] FrameFile(string path, int partSize)
        {
            List<byte> bytes = new List<byte>();
            uint folio = 1;
            foreach (string raw in File.ReadLines(path))
            {
                string line = raw.Split('#')[0].Trim();
                if (line.Length == 0)
                {
                    continue;
                }
                string[] fields = line.Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
                byte[] record = Convert.FromHexString(fields.Length > 2 ? string.Concat(fields[2].Where(c => !char.IsWhiteSpace(c))) : "");
                foreach (byte[] datagram in Frame(ushort.Parse(fields[0]), fields[1], record, folio++, partSize))
                {
                    bytes.AddRange(datagram);
                }
            }
            return bytes.ToArray();
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: Distributor <records file> <port> [part size] [chunk size]");
                return;
            }
            int partSize = args.Length > 2 ? int.Parse(args[2]) : 0;
            int chunkSize = args.Length > 3 ? int.Parse(args[3]) : 0;
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[1]));
            listener.Start();
            Console.WriteLine("Distributor listening on port " + args[1]);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client, args[0], partSize, chunkSize)) { IsBackground = true }.Start();
            }
        }

        private static void Serve(TcpClient client, string path, int partSize, int chunkSize)
        {
            try
            {
                byte[] bytes = Feed.FrameFile(path, partSize);
                NetworkStream stream = client.GetStream();
                int step = chunkSize > 0 ? chunkSize : bytes.Length;
                for (int sent = 0; sent < bytes.Length; sent += step)
                {
                    stream.Write(bytes, sent, Math.Min(step, bytes.Length - sent));
                    stream.Flush();
                    if (chunkSize > 0)
                    {
                        Thread.Sleep(20);
                    }
                }
                Console.WriteLine("Sent " + bytes.Length + " bytes to " + client.Client.RemoteEndPoint);
                // The connection stays open, as the distributor's does, until the client leaves.
                while (stream.Read(new byte[1], 0, 1) > 0)
                {
                }
            }
            catch (IOException ex)
            {
                Console.WriteLine(ex.Message);
            }
            client.Close();
        }
    }
}
