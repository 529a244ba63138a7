using System;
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
                byte[] value = fields[i + 1] switch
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
                    _ => throw new ArgumentException("type " + fields[i + 1].GetType())
                };
                value.CopyTo(record, (int)fields[i]);
            }
            return record;
        }
    }
}
