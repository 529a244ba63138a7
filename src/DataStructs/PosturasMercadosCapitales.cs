/*
 * Decodes a quote record for data type code 4, carrying a sell volume and price and a buy volume
 * and price. fillVariables marshals the raw bytes into PosturasMercadosCapitalesStruct.
 * fillVariablesWithStruct copies the fields and turns the 14-byte description stored after them
 * into a string cut at the first NUL. setVariablesMatchBufferEndiannes is a second decoder that
 * reads from a byte buffer. It reverses each multi-byte field when the buffer's byte order differs
 * from the machine's.
 */
using Parser.DTO.DatagramStructs;
using Parser.Utils;
using System;

namespace Parser.DTO.DataStructs
{
    public class PosturasMercadosCapitales : StructuredData
    {
        /// <summary>
        /// The 28 bytes cover offsets 0 through 27, ending with the two-byte TipoMercado_26. The
        /// description read from offset 28 is not counted.
        /// </summary>
        public static readonly int HEADER_TOTAL_BYTES = 28;
        public PosturasMercadosCapitalesStruct posturasMercadosCapitalesStruct;

       /// <summary>
       /// These fields hide the base properties of the same name. Access through a StructuredData
       /// reference reaches the base values instead.
       /// </summary>
       public  bool IsRawDataEncrypted = true;                 /*If data is correspondient to TORRIRIAHechoMercado. This is because all data except that data dont come encrypted from the server(Security Feed)*/
        public bool IsRawDataCompressed = false; /*Not completed. Data from Security Feed is not sending compress data.*/

        public Int16 TipoValor_0;
        public UInt16 Accion_2;
        public Int16 Fecha_4; /* (año - 1980) * 512 + mes * 32 + día */
        public UInt32 VolumenVenta_6;
        public Single PrecioVenta_10;
        public UInt32 VolumenCompra_14;
        public Single PrecioCompra_18;
        public UInt16 Hora_22; /* (hora * 360) + (minuto * 6) + (decimasegundos) */
        public Byte BolsaVenta_24; /* 7 == TORRIRIA; 8 == SENEBOL */
        public Byte BolsaCompra_25; /* 7 == TORRIRIA; 8 == SENEBOL */
        public UInt16 TipoMercado_26;
        public string Descripcion;

        public override StructuredData Clone()
        {
            // The copy is shallow: both objects refer to the same Descripcion string, which cannot
            // change in place.
            return this.MemberwiseClone() as PosturasMercadosCapitales;
        }

        private unsafe void fillVariablesWithStruct()
        {
            this.TipoValor_0 = posturasMercadosCapitalesStruct.TipoValor_0;
            this.Accion_2 = posturasMercadosCapitalesStruct.Accion_2;
            this.Fecha_4 = posturasMercadosCapitalesStruct.Fecha_4;
            this.VolumenVenta_6 = posturasMercadosCapitalesStruct.VolumenVenta_6;
            this.PrecioVenta_10 = posturasMercadosCapitalesStruct.PrecioVenta_10;
            this.VolumenCompra_14 = posturasMercadosCapitalesStruct.VolumenCompra_14;
            this.PrecioCompra_18 = posturasMercadosCapitalesStruct.PrecioCompra_18;
            this.Hora_22 = posturasMercadosCapitalesStruct.Hora_22;
            this.BolsaVenta_24 = posturasMercadosCapitalesStruct.BolsaVenta_24;
            this.BolsaCompra_25 = posturasMercadosCapitalesStruct.BolsaCompra_25;
            this.TipoMercado_26 = posturasMercadosCapitalesStruct.TipoMercado_26;
            // fixed pins the struct field; 14 bytes are copied from its address and then converted
            // to a string.
            fixed (Byte* realPointer = &posturasMercadosCapitalesStruct.Descripcion_28)
            {
                this.Descripcion = Util.getStringFromByteArray(Util.getByteArrayFromPointer(realPointer, 14));
            }
            // Keeps only the text before the first NUL, dropping the padding. For example,
            // "ABC\0\0…" becomes "ABC". With no NUL the whole string is kept, and a leading NUL
            // gives an empty string.
            Descripcion = this.Descripcion.Split('\0')[0];
        }

        public override int getHeaderTotalBytes()
        {
            return PosturasMercadosCapitales.HEADER_TOTAL_BYTES;
        }

        public override StructuredData getStructuredDataType()
        {
            return new PosturasMercadosCapitales();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            // StructuredDataTypeExtensions maps data type code 4 to this value.
            return StructuredDataType.TORRIRIAPosturasMercadoCapitales;
        }

        /// <summary>
        /// A null buffer, or one shorter than 28 bytes, leaves every field unchanged. The
        /// description is not read on this path.
        /// </summary>
        private void setVariablesMatchBufferEndiannes(Byte[] buffer, bool isBufferLittleEndian)
        {
            // This scratch array is used only when the byte orders differ. Otherwise it is
            // replaced by buffer itself, which is then read in place.
            Byte[] newBuffer = new byte[PosturasMercadosCapitales.HEADER_TOTAL_BYTES];

            if (buffer != null && buffer.Length >= PosturasMercadosCapitales.HEADER_TOTAL_BYTES)
            {
                if (isBufferLittleEndian != BitConverter.IsLittleEndian)
                {
                    // Each field's bytes are reversed within its own width. The two-byte fields at
                    // 0, 2, 4, 22 and 26 swap their pair. The four-byte fields at 6, 10, 14 and 18
                    // reverse all four bytes, for example 6 takes 9 and 7 takes 8.
                    newBuffer[0] = buffer[1];
                    newBuffer[1] = buffer[0];
                    newBuffer[2] = buffer[3];
                    newBuffer[3] = buffer[2];
                    newBuffer[4] = buffer[5];
                    newBuffer[5] = buffer[4];
                    newBuffer[6] = buffer[9];
                    newBuffer[7] = buffer[8];
                    newBuffer[8] = buffer[7];
                    newBuffer[9] = buffer[6];
                    newBuffer[10] = buffer[13];
                    newBuffer[11] = buffer[12];
                    newBuffer[12] = buffer[11];
                    newBuffer[13] = buffer[10];
                    newBuffer[14] = buffer[17];
                    newBuffer[15] = buffer[16];
                    newBuffer[16] = buffer[15];
                    newBuffer[17] = buffer[14];
                    newBuffer[18] = buffer[21];
                    newBuffer[19] = buffer[20];
                    newBuffer[20] = buffer[19];
                    newBuffer[21] = buffer[18];
                    newBuffer[22] = buffer[23];
                    newBuffer[23] = buffer[22];
                    // The single-byte fields at 24 and 25 have no byte order, so they are copied
                    // unchanged.
                    newBuffer[24] = buffer[24];
                    newBuffer[25] = buffer[25];
                    newBuffer[26] = buffer[27];
                    newBuffer[27] = buffer[26];
                }
                else
                {
                    newBuffer = buffer;
                }
                this.TipoValor_0 = BitConverter.ToInt16(newBuffer, 0);
                this.Accion_2 = BitConverter.ToUInt16(newBuffer, 2);
                this.Fecha_4 = BitConverter.ToInt16(newBuffer, 4);
                this.VolumenVenta_6 = BitConverter.ToUInt32(newBuffer, 6);
                this.PrecioVenta_10 = BitConverter.ToSingle(newBuffer, 10);
                this.VolumenCompra_14 = BitConverter.ToUInt32(newBuffer, 14);
                this.PrecioCompra_18 = BitConverter.ToSingle(newBuffer, 18);
                this.Hora_22 = BitConverter.ToUInt16(newBuffer, 22);
                this.BolsaVenta_24 = newBuffer[24];
                this.BolsaCompra_25 = newBuffer[25];
                this.TipoMercado_26 = BitConverter.ToUInt16(newBuffer, 26);
            }
        }

        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            RawData = rawData;
            // RawData is set first, then the struct is marshalled, then the fields are copied.
            // isBufferLittleEndian is not used on this path.
            posturasMercadosCapitalesStruct = Util.ByteArrayToStructure<PosturasMercadosCapitalesStruct>(rawData);
            fillVariablesWithStruct();
        }
    }

}
