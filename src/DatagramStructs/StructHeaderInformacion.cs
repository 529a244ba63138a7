/*
 * Parses a 9-byte header: one flag byte, an unsigned 32-bit value at offset 1, and unsigned 16-bit
 * values at offsets 5 and 7. When buffer and host byte order differ, it reorders each multi-byte
 * field into a scratch array first.
 */
using Parser.DTO.interfaces;
using System;

namespace Parser.DTO.DatagramStructs
{
    public class StructHeaderInformacion : IHeader, ICloneable
    {
        public static readonly int HEADER_TOTAL_BYTES = 9;
        public byte ucFlags_0;
        public uint ulFolioMensaje_1;
        public ushort usNumPaquete_5;
        public ushort usTotPaquetes_7;

        public void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian)
        {

            byte[] temp = new byte[HEADER_TOTAL_BYTES];

            // A null buffer or one shorter than 9 bytes leaves the fields as they were, without an
            // error.
            if (buffer != null && buffer.Length >= HEADER_TOTAL_BYTES)
            {
                if (isBufferLittleEndian != BitConverter.IsLittleEndian)
                {
                    temp[0] = buffer[0];

                    // Bytes 1 to 4 are reversed for the 32-bit value. For example, big-endian
                    // bytes 00 00 01 02 there are read as 258 on a little-endian host.
                    temp[1] = buffer[4];
                    temp[2] = buffer[3];
                    temp[3] = buffer[2];
                    temp[4] = buffer[1];
                    
                    temp[5] = buffer[6];
                    temp[6] = buffer[5];

                    temp[7] = buffer[8];
                    temp[8] = buffer[7];
                }
                else
                {
                    // Reads the caller's array in place at offsets 0 to 8.
                    temp = buffer;
                }

                ucFlags_0 = temp[0];

                ulFolioMensaje_1 = BitConverter.ToUInt32(temp, 1);
                usNumPaquete_5 = BitConverter.ToUInt16(temp, 5);
                usTotPaquetes_7 = BitConverter.ToUInt16(temp, 7);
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

        public virtual StructHeaderInformacion Clone()
        {
            return (StructHeaderInformacion)MemberwiseClone();
        }
    }
}
