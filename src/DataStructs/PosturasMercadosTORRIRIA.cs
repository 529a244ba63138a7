/*
 * Decodes a 28-byte quote record with float prices. fillVariables keeps the raw bytes, maps them
 * onto PosturasMercadosCapitalesStruct and calls fillVariablesWithStruct, which copies each
 * numeric field and builds Descripcion from 14 struct bytes, cut at the first NUL. The private
 * setVariablesMatchBufferEndiannes reads the same fields with BitConverter, first reversing each
 * multi-byte field when the buffer's byte order differs from the CPU's. getHeaderTotalBytes
 * reports PosturasMercadosCapitales.HEADER_TOTAL_BYTES rather than this class's own constant, and
 * Clone is shallow.
 */
using System;
using System.Linq;
using Parser.Utils;

namespace Parser.DTO.DataStructs
{
    public class PosturasMercadosTORRIRIA : StructuredData
    {
        public static readonly int HEADER_TOTAL_BYTES = 28;     //  Size of the message in bytes.
        public PosturasMercadosCapitalesStruct posturasMercadosCapitalesStruct;
        public bool IsRawDataEncrypted = true;
        public bool IsRawDataCompressed = false;

        /// <summary>
        /// The widths give the layout. Three 2-byte fields fill 0 to 5, four 4-byte volume and
        /// price fields fill 6 to 21, and Hora_22 takes 2 bytes. Two single-byte exchange codes
        /// follow, then TipoMercado_26, which ends the record at 26 + 2 = 28.
        /// </summary>
        public short TipoValor_0;
        public ushort Accion_2;
        public short Fecha_4;

        public uint VolumenVenta_6;
        public float PrecioVenta_10;

        public uint VolumenCompra_14;
        public float PrecioCompra_18;

        public ushort Hora_22;
        /// <summary>
        /// One byte each, so the swap table copies them unchanged, as a single byte has no byte
        /// order.
        /// </summary>
        public byte BolsaVenta_24;
        public byte BolsaCompra_25;

        public ushort TipoMercado_26;

        /// <summary>
        /// Text from the struct's 14-byte Descripcion_28 field, up to the first NUL.
        /// </summary>
        public string Descripcion;



        public override StructuredData Clone()
        {
            // Shallow copy. It has no array fields, but Descripcion and the struct values are
            // carried over as they are.
            return this.MemberwiseClone() as PosturasMercadosTORRIRIA;
        }

        /// <summary>
        /// The fixed block pins posturasMercadosCapitalesStruct inside this movable object, so the
        /// pointer stays valid while its 14 bytes are read.
        /// </summary>
        unsafe private void fillVariablesWithStruct()
        {
            TipoValor_0 = posturasMercadosCapitalesStruct.TipoValor_0;
            Accion_2 = posturasMercadosCapitalesStruct.Accion_2;
            Fecha_4 = posturasMercadosCapitalesStruct.Fecha_4;
            VolumenVenta_6 = posturasMercadosCapitalesStruct.VolumenVenta_6;
            PrecioVenta_10 = posturasMercadosCapitalesStruct.PrecioVenta_10;
            VolumenCompra_14 = posturasMercadosCapitalesStruct.VolumenCompra_14;
            PrecioCompra_18 = posturasMercadosCapitalesStruct.PrecioCompra_18;
            Hora_22 = posturasMercadosCapitalesStruct.Hora_22;
            BolsaVenta_24 = posturasMercadosCapitalesStruct.BolsaVenta_24;
            BolsaCompra_25 = posturasMercadosCapitalesStruct.BolsaCompra_25;
            TipoMercado_26 = posturasMercadosCapitalesStruct.TipoMercado_26;
            fixed (byte* temp = &posturasMercadosCapitalesStruct.Descripcion_28)
            {
                Descripcion = Utils.Util.getStringFromByteArray(Utils.Util.getByteArrayFromPointer(temp, 14));
            }
            // Cuts at the first NUL character: "XYZ" followed by NUL characters becomes "XYZ", and
            // a string with no NUL is kept whole.
            Descripcion = Descripcion.Split('\0')[0];
        }

        public override int getHeaderTotalBytes()
        {
            // Returns the length constant of PosturasMercadosCapitales, not this class's
            // HEADER_TOTAL_BYTES.
            return PosturasMercadosCapitales.HEADER_TOTAL_BYTES;
        }

        public override StructuredData getStructuredDataType()
        {
            return new PosturasMercadosTORRIRIA();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            return StructuredDataType.TORRIRIAPosturasMercadoCapitales;
        }

        /// <summary>
        /// Reorders the bytes of each field when the endianness of the buffer differs from
        /// the endianness of the CPU, then reads the fields from the buffer.
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="isBufferLittleEndian"></param>
        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian)
        {
            // If buffer is null or shorter than PosturasMercadosCapitales.HEADER_TOTAL_BYTES, the
            // guard below skips everything and no field changes.
            byte[] arr = new byte[PosturasMercadosCapitales.HEADER_TOTAL_BYTES];
            if (buffer != null && buffer.Length >= PosturasMercadosCapitales.HEADER_TOTAL_BYTES)
            {
                // Each multi-byte field is reversed within its own span. The 2-byte fields swap
                // their pair, the 4-byte fields at 6, 10, 14 and 18 are reversed in full, and
                // bytes 24 and 25 stay as they are. For example, VolumenVenta_6 sent big-endian as
                // 00 00 01 00 (256) lands in arr as 00 01 00 00, which a little-endian CPU reads
                // as 256.
                if (isBufferLittleEndian != BitConverter.IsLittleEndian)
                {
                    arr[0] = buffer[1];  // 1   (3-2) / 2  ----  1       - 1
                    arr[1] = buffer[0];  // 0   (2+2) / 2  ----  3 -1    - 1
                    arr[2] = buffer[3];  // 3   (5-2) / 2  ----  3       - 1
                    arr[3] = buffer[2];  // 2   (4+2) / 2  ----  5 -1    - 1
                    arr[4] = buffer[5];  // 5   (7-2) / 2  ----  5       - 1
                    arr[5] = buffer[4];  // 4   (6+2) / 2  ----  7 -1    - 1
                    arr[6] = buffer[9];  // 9   (11-4) / 2 ----  9 -1    - 1
                    arr[7] = buffer[8];  // 8   (10+4) / 2 ----  11      - 1
                    arr[8] = buffer[7];  // 7   (9+4) / 2  ----  13 -1   - 1
                    arr[9] = buffer[6];  // 6   (8+4) / 2  ----  15 -1   - 1
                    arr[10] = buffer[13];// 13  (15-4) / 2 ----  23 -1   - 1
                    arr[11] = buffer[12];// 12  (14+4) / 2 ----  25 -1   - 1
                    arr[12] = buffer[11];// 11  (13-4) / 2 ----  29 -1   - 1
                    arr[13] = buffer[10];// 10  (12+4) / 2 ----  27      - 1
                    arr[14] = buffer[17];// 17  (19-4) / 2 ----  29 -1   - 1
                    arr[15] = buffer[16];// 16  (18+4) / 2 ----  33      - 1
                    arr[16] = buffer[15];// 16  (18-4) / 2 ----  35 -1   - 1
                    arr[17] = buffer[14];// 14  (16+4) / 2 ----  37 -1   - 1
                    arr[18] = buffer[21];// 21  (22-4) / 2 ----  41 -1   - 1
                    arr[19] = buffer[20];// 20  (23-4) / 2 ----  43 -1   - 1
                    arr[20] = buffer[19];// 19  (21-4) / 2 ----  45 -1   - 1
                    arr[21] = buffer[18];// 18  (20-4) / 2 ----  47 -1   - 1
                    arr[22] = buffer[23];// 23  (25-4) / 2 ----  49 -1   - 1
                    arr[23] = buffer[22];// 24  (24-4) / 2 ----  51 -1   - 1
                    arr[24] = buffer[24];// 24  (24-0) / 2 ----  52      - 1
                    arr[25] = buffer[25];// 25  (25-0) / 2 ----  53      - 1
                    arr[26] = buffer[27];// 27  (27-0) / 2 ----  54      - 1
                    arr[27] = buffer[26];// 26  (26-0) / 2 ----  55      - 1

                }
                else
                {
                    // With matching byte orders, arr becomes the caller's buffer itself rather
                    // than a copy.
                    arr = buffer;
                }

                // arr is now in the CPU's byte order, so each field is read at the offset in its
                // name. BolsaVenta_24 and BolsaCompra_25 are taken directly as single bytes.
                TipoValor_0 = BitConverter.ToInt16(arr, 0);
                Accion_2 = BitConverter.ToUInt16(arr, 2);
                Fecha_4 = BitConverter.ToInt16(arr, 4);
                VolumenVenta_6 = BitConverter.ToUInt32(arr, 6);
                PrecioVenta_10 = BitConverter.ToSingle(arr, 10);
                VolumenCompra_14 = BitConverter.ToUInt32(arr, 14);
                PrecioCompra_18 = BitConverter.ToSingle(arr, 18);
                Hora_22 = BitConverter.ToUInt16(arr, 22);
                BolsaVenta_24 = arr[24];
                BolsaCompra_25 = arr[25];
                TipoMercado_26 = BitConverter.ToUInt16(arr, 26);

            }
        }

        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            // The original bytes are kept in RawData, and the struct below is mapped from the same
            // array.
            RawData = rawData;
            // It is critical that the buffer is a C/C++ structure with the BYTE PACKED pragma activated.
            // To activate, you need to add the  #pragma pack(push, 1)  at the top of the imported structure.
            this.posturasMercadosCapitalesStruct = Util.ByteArrayToStructure<PosturasMercadosCapitalesStruct>(rawData);
            // Must follow the struct assignment, because it reads only from
            // posturasMercadosCapitalesStruct.
            fillVariablesWithStruct();
        }
    }
}
