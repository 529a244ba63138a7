/*
 * Parses a 4-byte header made of two unsigned 16-bit values. When the buffer's byte order differs
 * from the host's, it swaps each byte pair before reading.
 */
using Parser.DTO.interfaces;
using System;

namespace Parser.DTO.DatagramStructs
{
    public class StructHeaderDatos : IHeader, ICloneable
    {

        public UInt16 usTipo_0;
        public UInt16 usLongDatos_2;
        public static readonly int HEADER_TOTAL_BYTES = 4;

        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian)
        {

            byte[] tmpBuffer = new byte[HEADER_TOTAL_BYTES];
            
            // A null buffer or one shorter than 4 bytes leaves both fields unchanged instead of
            // throwing.
            if (buffer != null && buffer.Length >= HEADER_TOTAL_BYTES)
            {
                if (isBufferLittleEndian != BitConverter.IsLittleEndian)
                {
                    // For example, big-endian bytes 00 01 00 20 on a little-endian host become 01
                    // 00 20 00, giving usTipo_0 = 1 and usLongDatos_2 = 32.
                    tmpBuffer[0] = buffer[1];
                    tmpBuffer[1] = buffer[0];

                    tmpBuffer[2] = buffer[3];
                    tmpBuffer[3] = buffer[2];
                }
                else
                {
                    // With no swap, the caller's array is read in place, so the header must start
                    // at index 0. Bytes past the fourth are ignored.
                    tmpBuffer = buffer;
                }

                usTipo_0 = BitConverter.ToUInt16(tmpBuffer, 0);
                usLongDatos_2 = BitConverter.ToUInt16(tmpBuffer, 2);
            }
        }

        public int getHeaderTotalBytes()
        {
            return HEADER_TOTAL_BYTES;
        }

        public void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            setVariablesMatchBufferEndiannes(rawData, isBufferLittleEndian);
        }

        object ICloneable.Clone() => Clone();

        public virtual StructHeaderDatos Clone()
        {
            return (StructHeaderDatos)MemberwiseClone();
        }
    }
}
