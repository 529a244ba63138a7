/*
 * Inflates the first length bytes of an array as raw DEFLATE; on invalid data or bad bounds both
 * overloads return an empty array with size 0 instead of throwing, and the short one discards the
 * error code.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace Parser.Utils
{
    /// <summary>
    /// SinErrores and OK_NO_ERROR are two names for the same value, 0.
    /// </summary>
    public enum CompressionErrorCodes { SinErrores = 0, OK_NO_ERROR = 0, ErrorParametrosDeEntradaOSalida = 1 }

    /// <summary>
    /// Inflates the feed's compressed items (raw DEFLATE).
    /// </summary>
    public static class Descompresion
    {
        public static byte[] Expande(byte[] data, int length, out int size)
        {
            CompressionErrorCodes code = CompressionErrorCodes.SinErrores;
            return Expande(data, length, out size, ref code);
        }

        public static byte[] Expande(byte[] data, int length, out int size, ref CompressionErrorCodes code)
        {
            try
            {
                // Null data, or a length below 0 or past the end of data, makes the MemoryStream
                // constructor throw an ArgumentException, which is caught below.
                using (DeflateStream inflater = new DeflateStream(new MemoryStream(data, 0, length), CompressionMode.Decompress))
                using (MemoryStream output = new MemoryStream())
                {
                    inflater.CopyTo(output);
                    size = (int)output.Length;
                    return output.ToArray();
                }
            }
            catch (Exception ex) when (ex is InvalidDataException || ex is ArgumentException)
            {
                // On success code is left as the caller set it, so a caller must start it at
                // SinErrores.
                size = 0;
                code = CompressionErrorCodes.ErrorParametrosDeEntradaOSalida;
                return Array.Empty<byte>();
            }
        }
    }
}
