using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Parser.Tests
{
    /// <summary>
    /// Builds a record's bytes: size, then pairs of offset and value (short, ushort, int, uint,
    /// long, float, double, byte or ASCII string), little-endian.
    /// </summary>
    public static class Record
    {
        public static byte[] Of(int size, params object[] fields)
        {
            byte[] record = new byte[size];
            for (int i = 0; i < fields.Length; i += 2)
            {
                Bytes(fields[i + 1]).CopyTo(record, (int)fields[i]);
            }
            return record;
        }

        /// <summary>
        /// The values one after another.
        /// </summary>
        public static byte[] Seq(params object[] values)
        {
            List<byte> record = new List<byte>();
            foreach (object value in values)
            {
                record.AddRange(Bytes(value));
            }
            return record.ToArray();
        }

        /// <summary>
        /// Raw DEFLATE of the bytes, as the feed compresses.
        /// </summary>
        public static byte[] Deflate(byte[] data)
        {
            MemoryStream packed = new MemoryStream();
            using (DeflateStream deflate = new DeflateStream(packed, CompressionLevel.Optimal))
            {
                deflate.Write(data, 0, data.Length);
            }
            return packed.ToArray();
        }

        private static byte[] Bytes(object field)
        {
            return field switch
            {
                short v => BitConverter.GetBytes(v),
                ushort v => BitConverter.GetBytes(v),
                int v => BitConverter.GetBytes(v),
                uint v => BitConverter.GetBytes(v),
                long v => BitConverter.GetBytes(v),
                float v => BitConverter.GetBytes(v),
                double v => BitConverter.GetBytes(v),
                byte v => new[] { v },
                byte[] v => v,
                string v => Encoding.ASCII.GetBytes(v),
                _ => throw new ArgumentException("type " + field.GetType())
            };
        }
    }
}
