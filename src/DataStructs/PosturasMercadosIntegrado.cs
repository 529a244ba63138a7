/*
 * Decodes a 57-byte quote record. fillVariables keeps the raw bytes, maps them onto
 * PosturasMercadosIntegradoStruct and calls fillVariablesWithStruct, which copies the numeric
 * fields and turns the 16 EmisoraSerie bytes into the Descripcion string, cut at the first NUL. A
 * second, private reader, setVariablesMatchBufferEndiannes, decodes fields from a byte array with
 * BitConverter, after byte-swapping when the buffer's byte order differs from the CPU's. The other
 * overrides report the length, a blank instance, the StructuredDataType tag and a shallow clone.
 */
using System;
using System.Linq;
using Parser.Utils;

namespace Parser.DTO.DataStructs
{
    public class PosturasMercadosIntegrado : StructuredData
    {
        public static readonly int HEADER_TOTAL_BYTES = 57;     //  Size of the message in bytes.
        public PosturasMercadosIntegradoStruct posturasMercadosIntegradoStruct;
        public bool IsRawDataEncrypted = true;
        public bool IsRawDataCompressed = false;

        public ushort TipoMercado_0;
        public ushort TipoValor_2;
        public ushort Bolsa_4;

        /// <summary>
        /// On the struct path this array keeps its 16 zero bytes, because the issuer bytes go into
        /// Descripcion instead. Only setVariablesMatchBufferEndiannes assigns this field.
        /// </summary>
        public byte[] EmisoraSerie_6 = new byte[16];

        public ushort Fecha_26;
        public uint Hora_28;

        /// <summary>
        /// Fields are declared out of byte order. The number in each name gives the offset, not the
        /// declaration order, since values are copied by name from the struct.
        /// </summary>
        public uint VolumenCompra_40;
        public double PrecioCompra_32;

        public uint VolumenVenta_52;

        public double PrecioVenta_44;

        public uint FolioAccion_22;





        /// <summary>
        /// Text of the EmisoraSerie bytes up to the first NUL, set by fillVariablesWithStruct.
        /// </summary>
        public string Descripcion;
    
        public override StructuredData Clone()
        {
            // Shallow copy: the clone and the original share the same EmisoraSerie_6 array.
            return this.MemberwiseClone() as PosturasMercadosIntegrado;
        }


        /// <summary>
        /// Reorders the bytes of each field when the endianness of the buffer differs from
        /// the endianness of the CPU, then reads the fields from the buffer.
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="isBufferLittleEndian"></param>
        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian)
        {
            // When the byte orders match, this array is replaced by buffer itself, so the fields
            // are read straight from the caller's array without a copy.
            byte[] arr = new byte[PosturasMercadosCapitales.HEADER_TOTAL_BYTES];
            // A null buffer, or one shorter than PosturasMercadosCapitales.HEADER_TOTAL_BYTES,
            // leaves every field unchanged.
            if (buffer != null && buffer.Length >= PosturasMercadosCapitales.HEADER_TOTAL_BYTES)
            {
                // BitConverter reads in the CPU's byte order, so swapping is needed only when the
                // buffer's order differs from it.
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
                    arr = buffer;
                }

                // Each value is read at the offset in its name. For example, TipoValor_2 uses
                // bytes 2 and 3, Hora_28 uses bytes 28 to 31, and PrecioCompra_32 uses bytes 32 to
                // 39.
                TipoMercado_0 = BitConverter.ToUInt16(arr, 0);
                TipoValor_2 = BitConverter.ToUInt16(arr, 2);
                Bolsa_4 = BitConverter.ToUInt16(arr, 4);
                EmisoraSerie_6 = Utils.Util.copyByteArray(arr, 6, 22);
                FolioAccion_22 = BitConverter.ToUInt32(arr, 22);
                Fecha_26 = BitConverter.ToUInt16(arr, 26);
                Hora_28 = BitConverter.ToUInt32(arr, 28);
                PrecioCompra_32 = BitConverter.ToDouble(arr, 32);
                VolumenCompra_40 = BitConverter.ToUInt32(arr, 40);
                PrecioVenta_44 = BitConverter.ToDouble(arr, 44);
                VolumenVenta_52 = BitConverter.ToUInt32(arr, 52);

            }
        }

        /// <summary>
        /// The fixed block pins posturasMercadosIntegradoStruct inside this movable object, so the
        /// pointer stays valid while its 16 bytes are read.
        /// </summary>
        unsafe private void fillVariablesWithStruct()
        {
            TipoMercado_0 = posturasMercadosIntegradoStruct.TipoMercado_0;
            TipoValor_2 = posturasMercadosIntegradoStruct.TipoValor_2;
            Bolsa_4 = posturasMercadosIntegradoStruct.Bolsa_4;
            fixed (byte* temp = &posturasMercadosIntegradoStruct.EmisoraSerie_6)
            {
                Descripcion = Utils.Util.getStringFromByteArray(Utils.Util.getByteArrayFromPointer(temp, 16));
            }
            // Keeps only the text before the first NUL, so "AB" followed by NUL characters becomes
            // "AB". When there is no NUL, the whole string is kept.
            Descripcion = Descripcion.Split('\0')[0];
            FolioAccion_22 = posturasMercadosIntegradoStruct.FolioAccion_22;
            Fecha_26 = posturasMercadosIntegradoStruct.Fecha_26;
            Hora_28 = posturasMercadosIntegradoStruct.Hora_28;
            PrecioCompra_32 = posturasMercadosIntegradoStruct.PrecioCompra_32;
            VolumenCompra_40 = posturasMercadosIntegradoStruct.VolumenCompra_40;
            PrecioVenta_44 = posturasMercadosIntegradoStruct.PrecioVenta_44;
            VolumenVenta_52 = posturasMercadosIntegradoStruct.VolumenVenta_52;
        }

        public override int getHeaderTotalBytes()
        {
            // Returns this class's own constant, 57.
            return HEADER_TOTAL_BYTES;
        }

        public override StructuredData getStructuredDataType()
        {
            // A fresh, empty instance whose fields stay at their defaults until fillVariables is
            // called on it.
            return new PosturasMercadosIntegrado();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            return StructuredDataType.IntegradoPosturaMercadoCapitales;
        }

        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            // The original bytes are kept in RawData, and the struct below is mapped from the same
            // array.
            RawData = rawData;
            // It is critical that the buffer is a C/C++ structure with the BYTE PACKED pragma activated.
            // To activate, you need to add the  #pragma pack(push, 1)  at the top of the imported structure.
            this.posturasMercadosIntegradoStruct = Util.ByteArrayToStructure<PosturasMercadosIntegradoStruct>(rawData);
            // Must follow the struct assignment, because it reads only from
            // posturasMercadosIntegradoStruct.
            fillVariablesWithStruct();
        }
    }
}
