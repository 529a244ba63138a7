/*
 * Parses a 12-byte routing header made of two unsigned 32-bit values, one unsigned 16-bit value
 * and two single bytes. Parsing happens at construction through the buffer constructor or later
 * through fillVariables. When byte orders differ, each multi-byte field is reversed into a scratch
 * array before BitConverter reads it.
 */
using Parser.DTO.interfaces;
using System;

namespace Parser.DTO.DatagramStructs
{
    public class StructHeaderRuteoVersion7 : IHeader, ICloneable
    {
        public static readonly int HEADER_TOTAL_BYTES = 12;

        public UInt32 lOrigen_0;
        public UInt32 lDestino_4;
        public UInt16 usGrupo_8;
        public byte ucTipo_10;
        public byte ucLongSimbolo_11;

        /// <summary>
        /// Leaves every field at 0. Datagram relies on this to have a 12-byte routing header before
        /// any parsing.
        /// </summary>
        public StructHeaderRuteoVersion7()
        {
        }
        public StructHeaderRuteoVersion7(byte[] buffer, bool isBufferLittleEndian)
        {
            setVariablesMatchBufferEndiannes(buffer, isBufferLittleEndian);
        }

        public void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian)
        {
            byte[] tmpBuffer = new byte[HEADER_TOTAL_BYTES];

            // A null or short buffer is ignored without an error, keeping the earlier values.
            if (buffer != null && buffer.Length >= HEADER_TOTAL_BYTES)
            {
                if (isBufferLittleEndian != BitConverter.IsLittleEndian)
                {
                    tmpBuffer[0] = buffer[3];
                    tmpBuffer[1] = buffer[2];
                    tmpBuffer[2] = buffer[1];
                    tmpBuffer[3] = buffer[0];
                    tmpBuffer[4] = buffer[7];
                    tmpBuffer[5] = buffer[6];
                    tmpBuffer[6] = buffer[5];
                    tmpBuffer[7] = buffer[4];
                    // For example, usGrupo_8 bytes 00 07 in big-endian order become 07 00, which
                    // read as 7 on a little-endian host.
                    tmpBuffer[8] = buffer[9];
                    tmpBuffer[9] = buffer[8];
                    // Single bytes have no byte order, so offsets 10 and 11 are copied unchanged.
                    tmpBuffer[10] = buffer[10];
                    tmpBuffer[11] = buffer[11];
                }
                else
                {
                    tmpBuffer = buffer;
                }

                lOrigen_0 = BitConverter.ToUInt32(tmpBuffer, 0);
                lDestino_4 = BitConverter.ToUInt32(tmpBuffer, 4);
                usGrupo_8 = BitConverter.ToUInt16(tmpBuffer, 8);
                ucTipo_10 = tmpBuffer[10];
                ucLongSimbolo_11 = tmpBuffer[11];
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

        public virtual StructHeaderRuteoVersion7 Clone()
        {
            return (StructHeaderRuteoVersion7)MemberwiseClone();
        }
    }
}
