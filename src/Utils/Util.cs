/*
 * Byte-buffer helpers for decoding packed feed records: they slice and join arrays, turn bytes
 * into Latin-1, ASCII or hex text, read a two-byte integer in either byte order, compute a CRC-16,
 * copy bytes from a raw pointer and marshal bytes into explicit-layout structs. No helper changes
 * shared state, so they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace Parser.Utils
{
    /// <summary>
    /// Helpers shared by the datagram and record decoders.
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// The feed sends every number little-endian.
        /// </summary>
        public static readonly bool isBufferLittleEndian = true;

        private static readonly Encoding latin1 = Encoding.Latin1;

        /// <summary>
        /// New array with src[from..to); null when src is null or the range is not inside it.
        /// </summary>
        public static byte[] copyByteArray(byte[] src, int from, int to)
        {
            // A bad range gives null rather than an exception, and from equal to to passes and
            // yields an empty array.
            if (src == null || from < 0 || to < from || to > src.Length)
            {
                return null;
            }
            byte[] result = new byte[to - from];
            Array.Copy(src, from, result, 0, to - from);
            return result;
        }

        public static byte[] TruncateByteArray(byte[] data, int length)
        {
            // data must not be null, because its Length is read before copyByteArray checks for
            // null. Asking for 10 bytes of a 4-byte array returns all 4, and a negative length
            // returns null.
            return copyByteArray(data, 0, Math.Min(length, data.Length));
        }

        public static byte[] ConcatenateByteArrays(byte[] first, byte[] second)
        {
            byte[] result = new byte[first.Length + second.Length];
            Buffer.BlockCopy(first, 0, result, 0, first.Length);
            Buffer.BlockCopy(second, 0, result, first.Length, second.Length);
            return result;
        }

        public static string getStringFromByteArray(byte[] data)
        {
            return data == null ? "" : latin1.GetString(data);
        }

        public static string getASCIIStringFromByteArray(byte[] data)
        {
            return data == null ? "" : Encoding.ASCII.GetString(data);
        }

        public static string removeNullFromString(string text)
        {
            return text == null ? "" : text.Replace("\0", "");
        }

        public static string getHexStringFromByteArray(byte[] data)
        {
            return Convert.ToHexString(data);
        }

        public static ushort getUnsignedShortFromByteArray(ref byte[] data, bool littleEndian)
        {
            // Only data[0] and data[1] are read. For bytes 0x34, 0x12, little-endian gives 0x1234
            // and big-endian gives 0x3412.
            return littleEndian ? (ushort)(data[0] | (data[1] << 8)) : (ushort)((data[0] << 8) | data[1]);
        }

        /// <summary>
        /// CRC-16/CCITT-FALSE (polynomial 0x1021, initial 0xFFFF) over datos[0..longitud).
        /// </summary>
        public static ushort CalculaCRC(ref byte[] datos, int longitud)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < longitud; i++)
            {
                crc ^= (ushort)(datos[i] << 8);
                for (int bit = 0; bit < 8; bit++)
                {
                    // Each bit shifts the register left and xors in 0x1021 when the bit shifted
                    // out was set. With longitud 0 the result stays 0xFFFF.
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
                }
            }
            return crc;
        }

        /// <summary>
        /// Copies length bytes from pointer; with hastaNulo only those before the first NUL.
        /// </summary>
        public static unsafe byte[] getByteArrayFromPointer(byte* pointer, int length, bool hastaNulo = false)
        {
            int count = 0;
            // The count stops at length, or earlier at the first zero when hastaNulo is set. For
            // bytes A, B, 0, C with length 4, that gives 2.
            while (count < length && !(hastaNulo && pointer[count] == 0))
            {
                count++;
            }
            byte[] result = new byte[count];
            Marshal.Copy((IntPtr)pointer, result, 0, count);
            return result;
        }

        /// <summary>
        /// Marshals T from the bytes; a record shorter than T is read as if padded with zeros.
        /// </summary>
        public static T ByteArrayToStructure<T>(byte[] bytes) where T : struct
        {
            // The buffer is at least the struct's size, so marshalling never reads past its end. A
            // 3-byte input for the 277-byte ElementosStruct gets 274 trailing zeros, and bytes
            // beyond the struct size are ignored.
            byte[] buffer = new byte[Math.Max(Marshal.SizeOf<T>(), bytes == null ? 0 : bytes.Length)];
            if (bytes != null)
            {
                Array.Copy(bytes, buffer, bytes.Length);
            }
            // Pinning keeps the array from moving while its address is in use, and the finally
            // block releases the pin even if marshalling throws.
            GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try
            {
                return Marshal.PtrToStructure<T>(handle.AddrOfPinnedObject());
            }
            finally
            {
                handle.Free();
            }
        }

        public static List<T> CloneList<T>(List<T> list) where T : ICloneable
        {
            List<T> result = new List<T>();
            foreach (T item in list)
            {
                // Each item's Clone must return a T, or the cast throws.
                result.Add((T)item.Clone());
            }
            return result;
        }
    }
}
