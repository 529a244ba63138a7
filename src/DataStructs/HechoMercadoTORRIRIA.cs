/*
 * Decodes a fixed 181-byte market trade record, the type chosen for data type code 0.
 * fillVariables stores the raw bytes and marshals them into HechoMercadoTORRIRIAStruct.
 * fillVariablesWithStruct then copies every struct field into the public field of the same name,
 * and turns each inline byte run into its own byte array. The number at the end of each field name
 * matches the field's byte offset, which puts multi-byte values such as PPP_133 at odd offsets.
 * setVariablesMatchBufferEndiannes is a second decoder that reads fields at those offsets directly
 * from a buffer with BitConverter, without going through the struct.
 */
using Parser.DTO.DatagramStructs;
using Parser.Utils;
using System;

namespace Parser.DTO.DataStructs
{
    /// <summary>
    /// DataStruct containing relative Data of "Hecho del mercado",
    /// number 0, modified on May21,2019
    /// </summary>
    public class HechoMercadoTORRIRIA : StructuredData
    {
        /// <summary>
        /// The last field, GraficarStr_180, is one byte at offset 180, so the record spans 181
        /// bytes.
        /// </summary>
        public static readonly int HEADER_TOTAL_BYTES = 181;
        public HechoMercadoTORRIRIAStruct hechoMercadoTORRIRIAStruct;

       /// <summary>
       /// These fields hide the base-class IsRawDataEncrypted and IsRawDataCompressed properties.
       /// Code that holds the object as StructuredData sees the base values, not these.
       /// </summary>
       public  bool IsRawDataEncrypted = true;                 /*If data is correspondient to TORRIRIAHechoMercado. This is because all data except that data dont come encrypted from the server(Security Feed)*/
        public bool IsRawDataCompressed = false; /*Not completed. Data from Security Feed is not sending compress data.*/
        public Int16 TipoValor_0;
        public Byte[] Descripcion_2 = new byte[14];
        public UInt16 Comprador_16;
        public UInt16 Vendedor_18;
        public UInt16 Accion_20; /* D=Cancelacion,V=Postura a la venta,C=Postura a la Compra,H=Operación cruzada H,I=Operación cruzada I*/
        public UInt16 FolioCID_22;
        public UInt16 Fecha_24; /* (año - 1980) * 512 + mes * 32 + día */
        /// <summary>
        /// Worked example: hour 10, minute 30 and a last term of 2 give 3600 + 180 + 2 = 3782. Hour
        /// 23 and minute 59 contribute only 8634, well below the Int16 limit of 32767.
        /// </summary>
        public Int16 Hora_26; /* (hora * 360) + (minuto * 6) + (decimasegundos) */
        public UInt16 FolioTORRIRIA_28;
        public Int32 Volumen_30;
        public Double Importe_34;
        public Single Precio_42;
        public Single PrecioUHA_46;
        public UInt16 FechaPrecioUHA_50;
        public Single PrecioMaximo_52;
        public Single PrecioMinimo_56;
        public Int16 Movimiento_60;
        public Int32 VolumenTotal_62;
        public Double ImporteTotal_66;
        public Single PrecioMaxDia_74;
        public Single PrecioMinDia_78;
        public Int16 NumOperaciones_82;
        public UInt16 FechaCaducidad_84;
        public Byte TipoMercado_86;
        public Byte TasaPrecio_87;
        public Int16 Bolsa_88;
        public UInt16 TipoMercadoNuevo_90;
        public Single StrikePrice_92;
        public Byte[] ValorSubyacente_96 = new byte[14];
        public Byte[] AgenteColocador_110 = new byte[14];
        public Single PrecioActualValorSubyacente_124;
        public Single PrecioApertura_128;
        public Byte PPP_es_Oficial_132;
        public Single PPP_133;
        public UInt32 FolioTORRIRIA_137;
        public UInt32 FolioCID_141;
        public UInt32 HoraCompleta_145; /* (hora * 360) + (minutos * 6) + (decimasegundos) */
        public Byte[] Liquidacion_149 = new byte[3];
        public Byte[] TipoValorStr_152 = new byte[5];
        public Byte[] PicoLoteStr_157 = new byte[1];
        public Single PrecioUltimo_158; /* Precio de este hecho */
        public Int32 VolumenUltimo_162; /* Volumen de este hecho */
        public Double ImporteUltimo_166; /* Importe de este hecho */
        public UInt16 FechaUltimo_174; /* (año - 1980) * 512 + mes * 32 + día en este hecho*/
        public UInt32 HoraUltimo_176; /* (hora * 360) + (minutos * 6) + (decimasegundos) */
        public Byte[] GraficarStr_180 = new byte[1];

        public override StructuredData Clone()
        {
            // The copy is shallow, so the clone shares every byte array (Descripcion_2,
            // ValorSubyacente_96 and the rest) with the original.
            return this.MemberwiseClone() as HechoMercadoTORRIRIA;
        }
        public override int getHeaderTotalBytes()
        {
            // The size is the same for every record, unlike EncabezadoNoticias, whose size depends
            // on the length bytes inside the record.
            return HechoMercadoTORRIRIA.HEADER_TOTAL_BYTES;
        }

        public override StructuredData getStructuredDataType()
        {
            // Returns a new, empty instance meant to be filled through fillVariables; none of this
            // object's values carry over.
            return new HechoMercadoTORRIRIA();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            // StructuredDataTypeExtensions maps data type code 0 to this value.
            return StructuredDataType.TORRIRIAHechoMercadoCapitales;
        }

        /// <summary>
        /// Reads fields directly from buffer at the offsets in their names. A null buffer, or one
        /// shorter than 181 bytes, leaves every field unchanged. A buffer whose byte order differs
        /// from the machine's throws NotImplementedException before any field is read, so only
        /// buffers in the machine's own byte order are decoded.
        /// </summary>
        private void setVariablesMatchBufferEndiannes(Byte[] buffer, bool isBufferLittleEndian)
        {
            // On the only path that reads it, this array is replaced by buffer itself, so the
            // caller's array is read in place, not copied.
            Byte[] newBuffer = new byte[HechoMercadoTORRIRIA.HEADER_TOTAL_BYTES];

            if (buffer != null && buffer.Length >= HechoMercadoTORRIRIA.HEADER_TOTAL_BYTES)
            {
                if (isBufferLittleEndian != BitConverter.IsLittleEndian)
                {
                    throw new NotImplementedException();
                }
                else
                {
                    newBuffer = buffer;
                }
                this.TipoValor_0 = BitConverter.ToInt16(newBuffer, 0);
                // The two offsets given for each byte field are exactly the field's width apart.
                // For example, 2 and 16 give the 14-byte description, and the same holds for
                // 96/110, 110/124, 149/152 and 152/157.
                this.Descripcion_2 = Util.copyByteArray(newBuffer, 2, 16);
                this.Comprador_16 = BitConverter.ToUInt16(newBuffer, 16);
                this.Vendedor_18 = BitConverter.ToUInt16(newBuffer, 18);
                this.Accion_20 = BitConverter.ToUInt16(newBuffer, 20);
                this.FolioCID_22 = BitConverter.ToUInt16(newBuffer, 22);
                this.Fecha_24 = BitConverter.ToUInt16(newBuffer, 24);
                this.Hora_26 = BitConverter.ToInt16(newBuffer, 26);
                this.FolioTORRIRIA_28 = BitConverter.ToUInt16(newBuffer, 28);
                this.Volumen_30 = BitConverter.ToInt32(newBuffer, 30);
                this.Importe_34 = BitConverter.ToDouble(newBuffer, 34);
                this.Precio_42 = BitConverter.ToSingle(newBuffer, 42);
                this.PrecioUHA_46 = BitConverter.ToSingle(newBuffer, 46);
                this.FechaPrecioUHA_50 = BitConverter.ToUInt16(newBuffer, 50);
                this.PrecioMaximo_52 = BitConverter.ToSingle(newBuffer, 52);
                this.PrecioMinimo_56 = BitConverter.ToSingle(newBuffer, 56);
                this.Movimiento_60 = BitConverter.ToInt16(newBuffer, 60);
                this.VolumenTotal_62 = BitConverter.ToInt32(newBuffer, 62);
                this.ImporteTotal_66 = BitConverter.ToDouble(newBuffer, 66);
                this.PrecioMaxDia_74 = BitConverter.ToSingle(newBuffer, 74);
                this.PrecioMinDia_78 = BitConverter.ToSingle(newBuffer, 78);
                this.NumOperaciones_82 = BitConverter.ToInt16(newBuffer, 82);
                this.FechaCaducidad_84 = BitConverter.ToUInt16(newBuffer, 84);
                // Single-byte fields are taken directly by index, since byte order does not affect
                // them.
                this.TipoMercado_86 = newBuffer[86];
                this.TasaPrecio_87 = newBuffer[87];
                this.Bolsa_88 = BitConverter.ToInt16(newBuffer, 88);
                this.TipoMercadoNuevo_90 = BitConverter.ToUInt16(newBuffer, 90);
                this.StrikePrice_92 = BitConverter.ToSingle(newBuffer, 92);
                this.ValorSubyacente_96 = Util.copyByteArray(newBuffer, 96, 110);
                this.AgenteColocador_110 = Util.copyByteArray(newBuffer, 110, 124);
                this.PrecioActualValorSubyacente_124 = BitConverter.ToSingle(newBuffer, 124);
                this.PrecioApertura_128 = BitConverter.ToSingle(newBuffer, 128);
                this.PPP_es_Oficial_132 = newBuffer[132];
                // The one-byte flag at 132 pushes this four-byte float to odd offset 133.
                // BitConverter accepts any start index, so no alignment is needed.
                this.PPP_133 = BitConverter.ToSingle(newBuffer, 133);
                this.FolioTORRIRIA_137 = BitConverter.ToUInt32(newBuffer, 137);
                this.FolioCID_141 = BitConverter.ToUInt32(newBuffer, 141);
                this.HoraCompleta_145 = BitConverter.ToUInt32(newBuffer, 145);
                this.Liquidacion_149 = Util.copyByteArray(newBuffer, 149, 152);
                this.TipoValorStr_152 = Util.copyByteArray(newBuffer, 152, 157);
            }
        }

        /// <summary>
        /// Copies each marshalled field one by one. The inline byte runs are read through pinned
        /// pointers with widths 14, 14, 14, 3, 5, 1 and 1. These widths match the gaps between the
        /// offsets in the field names; for example, ValorSubyacente runs from 96 up to 110.
        /// </summary>
        private unsafe void fillVariablesWithStruct()
        {
            this.TipoValor_0 = hechoMercadoTORRIRIAStruct.TipoValor_0;
            // fixed pins the struct field so its address can mark where the 14-byte description
            // copy starts.
            fixed (Byte* realPointer = &hechoMercadoTORRIRIAStruct.Descripcion_2)
            {
                this.Descripcion_2 = Util.getByteArrayFromPointer(realPointer, 14);
            }

            this.Comprador_16 = hechoMercadoTORRIRIAStruct.Comprador_16;
            this.Vendedor_18 = hechoMercadoTORRIRIAStruct.Vendedor_18;
            this.Accion_20 = hechoMercadoTORRIRIAStruct.Accion_20;
            this.FolioCID_22 = hechoMercadoTORRIRIAStruct.FolioCID_22;
            this.Fecha_24 = hechoMercadoTORRIRIAStruct.Fecha_24;
            this.Hora_26 = hechoMercadoTORRIRIAStruct.Hora_26;
            this.FolioTORRIRIA_28 = hechoMercadoTORRIRIAStruct.FolioTORRIRIA_28;
            this.Volumen_30 = hechoMercadoTORRIRIAStruct.Volumen_30;
            this.Importe_34 = hechoMercadoTORRIRIAStruct.Importe_34;
            this.Precio_42 = hechoMercadoTORRIRIAStruct.Precio_42;
            this.PrecioUHA_46 = hechoMercadoTORRIRIAStruct.PrecioUHA_46;
            this.FechaPrecioUHA_50 = hechoMercadoTORRIRIAStruct.FechaPrecioUHA_50;
            this.PrecioMaximo_52 = hechoMercadoTORRIRIAStruct.PrecioMaximo_52;
            this.PrecioMinimo_56 = hechoMercadoTORRIRIAStruct.PrecioMinimo_56;
            this.Movimiento_60 = hechoMercadoTORRIRIAStruct.Movimiento_60;
            this.VolumenTotal_62 = hechoMercadoTORRIRIAStruct.VolumenTotal_62;
            this.ImporteTotal_66 = hechoMercadoTORRIRIAStruct.ImporteTotal_66;
            this.PrecioMaxDia_74 = hechoMercadoTORRIRIAStruct.PrecioMaxDia_74;
            this.PrecioMinDia_78 = hechoMercadoTORRIRIAStruct.PrecioMinDia_78;
            this.NumOperaciones_82 = hechoMercadoTORRIRIAStruct.NumOperaciones_82;
            this.FechaCaducidad_84 = hechoMercadoTORRIRIAStruct.FechaCaducidad_84;
            this.TipoMercado_86 = hechoMercadoTORRIRIAStruct.TipoMercado_86;
            this.TasaPrecio_87 = hechoMercadoTORRIRIAStruct.TasaPrecio_87;
            this.Bolsa_88 = hechoMercadoTORRIRIAStruct.Bolsa_88;
            this.TipoMercadoNuevo_90 = hechoMercadoTORRIRIAStruct.TipoMercadoNuevo_90;
            this.StrikePrice_92 = hechoMercadoTORRIRIAStruct.StrikePrice_92;
            fixed (Byte* realPointer = &hechoMercadoTORRIRIAStruct.ValorSubyacente_96)
            {
                this.ValorSubyacente_96 = Util.getByteArrayFromPointer(realPointer, 14);
            }
            fixed (Byte* realPointer = &hechoMercadoTORRIRIAStruct.AgenteColocador_110)
            {
                this.AgenteColocador_110 = Util.getByteArrayFromPointer(realPointer, 14);
            }
            this.PrecioActualValorSubyacente_124 = hechoMercadoTORRIRIAStruct.PrecioActualValorSubyacente_124;
            this.PrecioApertura_128 = hechoMercadoTORRIRIAStruct.PrecioApertura_128;
            this.PPP_es_Oficial_132 = hechoMercadoTORRIRIAStruct.PPP_es_Oficial_132;
            this.PPP_133 = hechoMercadoTORRIRIAStruct.PPP_133;
            this.FolioTORRIRIA_137 = hechoMercadoTORRIRIAStruct.FolioTORRIRIA_137;
            this.FolioCID_141 = hechoMercadoTORRIRIAStruct.FolioCID_141;
            this.HoraCompleta_145 = hechoMercadoTORRIRIAStruct.HoraCompleta_145;
            fixed (Byte* realPointer = &hechoMercadoTORRIRIAStruct.Liquidacion_149)
            {
                this.Liquidacion_149 = Util.getByteArrayFromPointer(realPointer, 3);
            }
            fixed (Byte* realPointer = &hechoMercadoTORRIRIAStruct.TipoValorStr_152)
            {
                this.TipoValorStr_152 = Util.getByteArrayFromPointer(realPointer, 5);
            }
            fixed (Byte* realPointer = &hechoMercadoTORRIRIAStruct.PicoLoteStr_157)
            {
                this.PicoLoteStr_157 = Util.getByteArrayFromPointer(realPointer, 1);
            }
            // These five fields, from offset 158 to 179, are copied plainly; only the last
            // one-byte field after them needs a pointer again.
            this.PrecioUltimo_158 = hechoMercadoTORRIRIAStruct.PrecioUltimo_158;
            this.VolumenUltimo_162 = hechoMercadoTORRIRIAStruct.VolumenUltimo_162;
            this.ImporteUltimo_166 = hechoMercadoTORRIRIAStruct.ImporteUltimo_166;
            this.FechaUltimo_174 = hechoMercadoTORRIRIAStruct.FechaUltimo_174;
            this.HoraUltimo_176 = hechoMercadoTORRIRIAStruct.HoraUltimo_176;
            fixed (Byte* realPointer = &hechoMercadoTORRIRIAStruct.GraficarStr_180)
            {
                this.GraficarStr_180 = Util.getByteArrayFromPointer(realPointer, 1);
            }
        }

        /// <summary>
        /// RawData is stored first, then the struct is marshalled, then its fields are copied.
        /// isBufferLittleEndian is not consulted on this path, so values come in whatever byte
        /// order the marshalling produces.
        /// </summary>
        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            RawData = rawData;
            hechoMercadoTORRIRIAStruct = Util.ByteArrayToStructure<HechoMercadoTORRIRIAStruct>(rawData);
            fillVariablesWithStruct();
        }
    }
}
