/*
 * Holds one 16-byte record of three unsigned 32-bit values, one unsigned 16-bit value and one
 * signed 16-bit value, decoded from raw bytes. fillVariables stores the bytes as RawData, marshals
 * them into TickRelojStruct through Util.ByteArrayToStructure, then copies each struct field into
 * the matching public field. The private setVariablesMatchBufferEndiannes decodes the same layout
 * directly with BitConverter, reversing byte order first when the buffer's endianness differs from
 * the machine's.
 */
using System;
using System.Runtime.InteropServices;
using Parser.DTO;
using Parser.Utils;

namespace Parser.DTO.DataStructs
{
    [Serializable]
    public class TickReloj : StructuredData
    {
        /// <summary>
        /// Sum of the field sizes: three UInt32 (12 bytes) plus a UInt16 and an Int16 (4 bytes);
        /// the numeric suffix on each field name is its byte offset in that layout.
        /// </summary>
        public static readonly int HEADER_TOTAL_BYTES = 16;

        public TickRelojStruct tickRelojStruct;

        public UInt32 NumMensajes_0;

        public UInt32 NumEnviosTot_4;

        public UInt32 Hora_8;

        public UInt16 Fecha_12;

        public Int16 UsoHorario_14;


        public bool IsRawDataEncrypted = true;
        public bool IsRawDataCompressed = false;



        public override StructuredData Clone()
        {
            // Shallow copy; tickRelojStruct is a value type, so the clone gets its own copy of it.
            return (StructuredData)this.MemberwiseClone();
        }

        public override int getHeaderTotalBytes()
        {
            return HEADER_TOTAL_BYTES;
        }

        public override StructuredData getStructuredDataType()
        {
            // Returns a new, unfilled instance rather than this one.
            return new TickReloj();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            return StructuredDataType.TickReloj;
        }

        // Fill all variables with buffer passed. buffer length must be HEADER_TOTAL_BYTES
        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian)
        {
            byte[] bufferInLittleEndian = new byte[HEADER_TOTAL_BYTES];

            if (buffer == null || buffer.Length < HEADER_TOTAL_BYTES)
            {
                // Null or short input returns without error and leaves every field at its previous
                // value.
                return;
            }

            //  converts buffer to LittleEndian if buffer passed is bigEndian
            if (isBufferLittleEndian != BitConverter.IsLittleEndian)
            {
                // Each field's bytes are reversed within its own width: 4-byte groups at 0, 4 and
                // 8, and 2-byte groups at 12 and 14. For example, a big-endian 00 00 01 02 at
                // offset 0 becomes 02 01 00 00 and reads as 258.
                bufferInLittleEndian[0] = buffer[3];
                bufferInLittleEndian[1] = buffer[2];
                bufferInLittleEndian[2] = buffer[1];
                bufferInLittleEndian[3] = buffer[0];
                bufferInLittleEndian[4] = buffer[7];
                bufferInLittleEndian[5] = buffer[6];
                bufferInLittleEndian[6] = buffer[5];
                bufferInLittleEndian[7] = buffer[4];
                bufferInLittleEndian[8] = buffer[11];
                bufferInLittleEndian[9] = buffer[10];
                bufferInLittleEndian[10] = buffer[9];
                bufferInLittleEndian[11] = buffer[8];
                bufferInLittleEndian[12] = buffer[13];
                bufferInLittleEndian[13] = buffer[12];
                bufferInLittleEndian[14] = buffer[15];
                bufferInLittleEndian[15] = buffer[14];
            }
            else
            {
                // No swap is needed, so the caller's array is read in place.
                bufferInLittleEndian = buffer;
            }

            this.NumMensajes_0 = BitConverter.ToUInt32(bufferInLittleEndian, 0);
            this.NumEnviosTot_4 = BitConverter.ToUInt32(bufferInLittleEndian, 4);
            this.Hora_8 = BitConverter.ToUInt32(bufferInLittleEndian, 8);
            this.Fecha_12 = BitConverter.ToUInt16(bufferInLittleEndian, 12);
            this.UsoHorario_14 = BitConverter.ToInt16(bufferInLittleEndian, 14);
        }

        private void fillVariablesWithStruct()
        {
            NumMensajes_0 = this.tickRelojStruct.NumMensajes_0;
            NumEnviosTot_4 = this.tickRelojStruct.NumEnviosTot_4;
            Hora_8 = this.tickRelojStruct.Hora_8;
            Fecha_12 = this.tickRelojStruct.Fecha_12;
            UsoHorario_14 = this.tickRelojStruct.UsoHorario_14;
        }


        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            RawData = rawData;

            // The struct is filled directly from rawData, and the struct's layout decides how the
            // bytes map to its fields.
            this.tickRelojStruct = Util.ByteArrayToStructure<TickRelojStruct>(rawData);

            fillVariablesWithStruct();
        }
    }

}
