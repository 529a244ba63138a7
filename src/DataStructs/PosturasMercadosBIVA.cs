/*
 * Maps one fixed-layout record onto public fields. fillVariables keeps the raw bytes and converts
 * them into a PosturasMercadosBIVAStruct with Util.ByteArrayToStructure. fillVariablesWithStruct
 * then copies that struct's members into the fields, turning the fourteen series bytes into the
 * Descripcion string. The numeric suffix on each field name matches the byte offset at which
 * setVariablesMatchBufferEndiannes reads it.
 */
using System;
using Parser.Utils;
using System.Dynamic;
using System.Xml.Serialization;

namespace Parser.DTO.DataStructs
{
    public class PosturasMercadosBIVA : StructuredData
    {
        /// <summary>
        /// A fixed value, returned as-is by getHeaderTotalBytes.
        /// </summary>
        public static readonly int HEADER_TOTAL_BYTES = 58;
        public bool IsRawDataEncrypted = true;

        public bool IsRawDataCompressed = false;

        public PosturasMercadosBIVAStruct posturasMercadosBIVAStruct;

        public ushort TipoMercado_0;
        public ushort TipoValor_2;
        public ushort Bolsa_4;
        /// <summary>
        /// A 14-byte array. fillVariables does not fill it; the series text goes to Descripcion
        /// instead.
        /// </summary>
        public byte[] EmisoraSerie_6 = new byte[14];
        public float FolioAccion_22;
        public ushort Fecha_26;
        public uint Hora_28;
        public double PrecioCompra_32;
        public double VolumenCompra_40;
        public double PrecioVenta_48;
        public double VolumenVenta_56;
        /// <summary>
        /// Series text taken from the struct's 14 bytes, cut off at the first NUL.
        /// </summary>
        public string Descripcion;

        /// <summary>
        /// Shallow copy: the clone shares the EmisoraSerie_6 array and RawData with the original.
        /// </summary>
        public override StructuredData Clone()
        {
            return MemberwiseClone() as PosturasMercadosBIVA;
        }

        /// <summary>
        /// Marked unsafe because it reads the struct's series bytes through a pointer. It must run
        /// after posturasMercadosBIVAStruct has been set.
        /// </summary>
        private unsafe void fillVariablesWithStruct()
        {
            TipoMercado_0 = posturasMercadosBIVAStruct.TipoMercado_0;
            TipoValor_2 = posturasMercadosBIVAStruct.TipoValor_2;
            Bolsa_4 = posturasMercadosBIVAStruct.Bolsa_4;
            // The struct lives inside this heap object, so taking its address requires fixed. The
            // pointer addresses the first of the 14 series bytes.
            fixed (byte* tt = &posturasMercadosBIVAStruct.EmisoraSerie_6)
            {
                Descripcion = Util.getStringFromByteArray(Util.getByteArrayFromPointer(tt, 14, false));
            }
            // Split always returns at least one element. For "XYZ 1" followed by NULs the result
            // is "XYZ 1", and with no NUL all 14 characters are kept.
            Descripcion = Descripcion.Split('\0')[0];
            FolioAccion_22 = posturasMercadosBIVAStruct.FolioAccion_22;
            Fecha_26 = posturasMercadosBIVAStruct.Fecha_26;
            Hora_28 = posturasMercadosBIVAStruct.Hora_28;
            PrecioCompra_32 = posturasMercadosBIVAStruct.PrecioCompra_32;
            VolumenCompra_40 = posturasMercadosBIVAStruct.VolumenCompra_40;
            PrecioVenta_48 = posturasMercadosBIVAStruct.PrecioVenta_48;
            VolumenVenta_56 = posturasMercadosBIVAStruct.VolumenVenta_56;
        }

        public override int getHeaderTotalBytes()
        {
            return HEADER_TOTAL_BYTES;
        }

        public override StructuredData getStructuredDataType()
        {
            return new PosturasMercadosBIVA();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            return StructuredDataType.BIVAPostura;
        }

        void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian)
        {
            byte[] result = new byte[PosturasMercadosCapitales.HEADER_TOTAL_BYTES];
            if (buffer == null || buffer.Length < PosturasMercadosCapitales.HEADER_TOTAL_BYTES)
                return;

            if (isBufferLittleEndian != BitConverter.IsLittleEndian)
            {
                result[0] = buffer[1];
                result[1] = buffer[0];
                result[2] = buffer[3];
                result[3] = buffer[2];

                result[4] = buffer[5];
                result[5] = buffer[4];

                result[6] = buffer[9];
                result[7] = buffer[8]; 
                result[8] = buffer[7]; 
                result[9] = buffer[6];

                result[10] = buffer[13];
                result[11] = buffer[12];
                result[12] = buffer[11]; 
                result[13] = buffer[10];

                result[14] = buffer[17];
                result[15] = buffer[16];
                result[16] = buffer[15];
                result[17] = buffer[14];

                result[18] = buffer[21];
                result[19] = buffer[20];
                result[20] = buffer[19];
                result[21] = buffer[18];
                result[22] = buffer[23];
                result[23] = buffer[22];
                result[24] = buffer[24];
                result[25] = buffer[25];
                result[26] = buffer[27];
                result[27] = buffer[26];
            }
            else
            {
                result = buffer;
            }
            TipoMercado_0 = BitConverter.ToUInt16(result, 0);
            TipoValor_2 = BitConverter.ToUInt16(result, 2);
            Bolsa_4 = BitConverter.ToUInt16(result, 4);
            EmisoraSerie_6 = Util.copyByteArray(result, 6, 20);
            FolioAccion_22 = BitConverter.ToUInt32(result, 22);
            Fecha_26 = BitConverter.ToUInt16(result, 26);
            Hora_28 = BitConverter.ToUInt32(result, 28);
            PrecioCompra_32 = BitConverter.ToDouble(result, 32);
            VolumenCompra_40 = BitConverter.ToDouble(result, 40);
            PrecioVenta_48 = BitConverter.ToDouble(result, 48);
            VolumenVenta_56 = BitConverter.ToDouble(result, 56);
        }

        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            RawData = rawData;
            // The struct is built from rawData alone; its member values are whatever
            // Util.ByteArrayToStructure produces.
            posturasMercadosBIVAStruct = Util.ByteArrayToStructure<PosturasMercadosBIVAStruct>(rawData);
            // Must follow the struct conversion, because it copies from
            // posturasMercadosBIVAStruct.
            fillVariablesWithStruct();
        }
    }
}
