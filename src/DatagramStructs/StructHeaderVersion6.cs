/*
 * Main header with a 14-byte layout: a start byte, a version byte, two unsigned 32-bit values,
 * then 16-bit values at offsets 10 and 12. fillVariables parses it, swapping each multi-byte field
 * when buffer and host byte order differ. getLongitudDatosValue exposes usLongitud_10, which
 * Datagram.getDataSize uses to size the payload.
 */
using Parser.DTO.interfaces;
using System;

namespace Parser.DTO.DatagramStructs
{
    public class StructHeaderVersion6 : StructHeader, IHeader
    {

        public static readonly int HEADER_TOTAL_BYTES = 14;

        public Byte ucStartOfHeader_0;
        public Byte ucVersion_1;
        public UInt32 ulFolioGeneral_2;
        public UInt32 ulFolioEspecifico_6;
        public UInt16 usLongitud_10;
        public UInt16 usCRC_12;

        //Constructor necesario para reflection. NO QUITAR AUNQUE PAREZCA QUE NO SE USA.
        public StructHeaderVersion6()
        {

        }

        public StructHeaderVersion6(Byte[] buffer, bool isBufferLittleEndian)
        {
        }

        public override int getHeaderTotalBytes()
        {
            return HEADER_TOTAL_BYTES;
        }

        public override UInt16 getLongitudDatosValue()
        {
            return usLongitud_10;
        }

        public override StructHeader getStructHeaderVersion()
        {
            return new StructHeaderVersion6();
        }

        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian)
        {

            byte[] tmpBuffer = new byte[HEADER_TOTAL_BYTES];

            // A null buffer or one shorter than 14 bytes leaves every field at its previous value.
            if (buffer != null && buffer.Length >= HEADER_TOTAL_BYTES)
            {

                if (isBufferLittleEndian != BitConverter.IsLittleEndian)
                {

                    tmpBuffer[0] = buffer[0];
                    tmpBuffer[1] = buffer[1];

                    tmpBuffer[2] = buffer[5];
                    tmpBuffer[3] = buffer[4];
                    tmpBuffer[4] = buffer[3];
                    tmpBuffer[5] = buffer[2];

                    tmpBuffer[6] = buffer[9];
                    tmpBuffer[7] = buffer[8];
                    tmpBuffer[8] = buffer[7];
                    tmpBuffer[9] = buffer[6];

                    // For example, length bytes 01 00 in big-endian order are swapped to 00 01, so
                    // usLongitud_10 reads 256 on a little-endian host.
                    tmpBuffer[10] = buffer[11];
                    tmpBuffer[11] = buffer[10];

                    tmpBuffer[12] = buffer[13];
                    tmpBuffer[13] = buffer[12];
                }
                else
                {
                    // When no swap is needed, the caller's buffer is read in place from offset 0.
                    tmpBuffer = buffer;
                }


                ucStartOfHeader_0 = tmpBuffer[0];
                ucVersion_1 = tmpBuffer[1];
                ulFolioGeneral_2 = BitConverter.ToUInt32(tmpBuffer, 2);
                ulFolioEspecifico_6 = BitConverter.ToUInt32(tmpBuffer, 6);
                usLongitud_10 = BitConverter.ToUInt16(tmpBuffer, 10);
                usCRC_12 = BitConverter.ToUInt16(tmpBuffer, 12);
            }
        }

        public override StructHeader Clone()
        {
            // All fields are value types, so this shallow copy shares no state with the original.
            return (StructHeaderVersion6)MemberwiseClone();
        }

        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            setVariablesMatchBufferEndiannes(rawData, isBufferLittleEndian);


        }
    }
}
