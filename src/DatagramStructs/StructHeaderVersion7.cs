/*
 * Main header with a 6-byte layout: a start byte, a version byte, a 16-bit length and a 16-bit
 * value named usCRC_4. It can be parsed at construction or later through fillVariables.
 * getLongitudDatosValue hands usLongitud_2 to Datagram.getDataSize.
 */
using Parser.DTO.interfaces;
using System;

namespace Parser.DTO.DatagramStructs
{
    public class StructHeaderVersion7 : StructHeader, IHeader
    {
        public static readonly int HEADER_TOTAL_BYTES = 6;

        public StructHeaderVersion7()
        {
        }
        public StructHeaderVersion7(byte[] buffer, bool isBufferLittleEndian)
        {
            setVariablesMatchBufferEndiannes(buffer, isBufferLittleEndian);
        }

        public byte ucStartOfHeader_0;
        public byte ucVersion_1;
        public ushort usLongitud_2;
        public ushort usCRC_4;

        public override StructHeader Clone()
        {
            // Every field is a value type, so the copy shares no state with the original.
            return (StructHeaderVersion7)MemberwiseClone();
        }

        public override int getHeaderTotalBytes()
        {
            return HEADER_TOTAL_BYTES;
        }

        public override ushort getLongitudDatosValue()
        {
            return usLongitud_2;
        }

        public override StructHeader getStructHeaderVersion()
        {
            return new StructHeaderVersion7();
        }

        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian)
        {
            byte[] tmpBuffer = new byte[HEADER_TOTAL_BYTES];

            // A null buffer or one shorter than 6 bytes is skipped without an error.
            if (buffer != null && buffer.Length >= HEADER_TOTAL_BYTES)
            {
                if (isBufferLittleEndian != BitConverter.IsLittleEndian)
                {
                    tmpBuffer[0] = buffer[0];
                    tmpBuffer[1] = buffer[1];

                    // For example, length bytes 00 40 in big-endian order become 40 00, which read
                    // as 64 on a little-endian host.
                    tmpBuffer[2] = buffer[3];
                    tmpBuffer[3] = buffer[2];

                    tmpBuffer[4] = buffer[5];
                    tmpBuffer[5] = buffer[4];

                }
                else
                {
                    // Reads the caller's array directly, so the offsets are relative to its start.
                    tmpBuffer = buffer;
                }


                ucStartOfHeader_0 = tmpBuffer[0];
                ucVersion_1 = tmpBuffer[1];

                usLongitud_2 = BitConverter.ToUInt16(tmpBuffer, 2);
                usCRC_4 = BitConverter.ToUInt16(tmpBuffer, 4);

            }
        }

        /// <summary>
        /// Fills the fields, also when called through a StructHeader reference.
        /// </summary>
        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            setVariablesMatchBufferEndiannes(rawData, isBufferLittleEndian);
        }
    }
}
