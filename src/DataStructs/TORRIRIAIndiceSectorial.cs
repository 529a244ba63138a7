/*
 * Decodes a 92-byte sector index record for data type code 64. fillVariables marshals the raw
 * bytes into TORRIRIAIndiceSectorialStruct. fillVariablesWithStruct then copies each field into a
 * public field named with its byte offset, and the 14-byte description becomes its own array. The
 * offsets and widths match the first 92 bytes of HechoMercadoTORRIRIA, with index values where
 * that record holds prices and Cierre_28 where it holds a folio. setVariablesMatchBufferEndiannes
 * reads the same fields directly from a buffer with BitConverter, but only when the buffer's byte
 * order equals the machine's.
 */
using Parser.DTO.DatagramStructs;
using Parser.Utils;
using System;

namespace Parser.DTO.DataStructs
{
    /// <summary>
    /// SI_INDICE_SECTORIAL: Una población o muestra
    /// también es clasificada sectorialmente 
    /// </summary>
    public class TORRIRIAIndiceSectorial : StructuredData
    {
        /// <summary>
        /// TipoMercadoNuevo_90 is two bytes at offset 90, so the record ends at byte 92.
        /// </summary>
        public static readonly int HEADER_TOTAL_BYTES = 92;
        public TORRIRIAIndiceSectorialStruct torririaIndiceSectorialStruct;

       /// <summary>
       /// These fields hide the base-class properties with the same names. A StructuredData
       /// reference reads the base values, not these.
       /// </summary>
       public  bool IsRawDataEncrypted = true;                 /*If data is correspondient to TORRIRIAHechoMercado. This is because all data except that data dont come encrypted from the server(Security Feed)*/
        public bool IsRawDataCompressed = false; /*Not completed. Data from Security Feed is not sending compress data.*/
        public Int16 TipoValor_0;
        public Byte[] Descripcion_2 = new byte[14]; /* Nombre corto del valor */
        public UInt16 Comprador_16; /* Cede de la TORRIRIA a la que pertenece el comprador Ej. 501 = Mexico City //usarlo para filtrar*/
        public UInt16 Vendedor_18; /* Cede de la TORRIRIA a la que pertenece el vendedor */
        public UInt16 Accion_20;  /* D=Cancelacion, V=Postura a la venta,C=Postura a la Compra,H=Operación cruzada H,I=Operación cruzada I*/
        public UInt16 FolioCID_22;
        public UInt16 Fecha_24; /* (año - 1980) * 512 + mes * 32 + día */
        public Int16 Hora_26;
        public UInt16 Cierre_28; /* Hora de Cierre */
        public Int32 Volumen_30;
        public Double Importe_34;
        public Single Indice_42; /* Precio de la última operacion */
        public Single IndiceAnterior_46; /* Precio de la última operacion día anterior */
        public UInt16 FechaIndiceAnterior_50;
        public Single IndiceMaximo12Meses_52;
        public Single IndiceMinimo12Meses_56;
        public Int16 Movimiento_60;
        public Int32 VolumenTotal_62;
        public Double ImporteTotal_66;
        public Single IndiceMaximoDia_74;
        public Single IndiceMinimoDia_78;
        public Int16 NumOperaciones_82;
        public Int16 FechaCaducidad_84;
        public Byte TipoMercado_86;
        public Byte TasaPrecio_87;
        public Int16 Bolsa_88;
        public Int16 TipoMercadoNuevo_90;

        public override StructuredData Clone()
        {
            // The copy is shallow: the clone and the original share the Descripcion_2 array.
            return this.MemberwiseClone() as TORRIRIAIndiceSectorial;
        }

        public override int getHeaderTotalBytes()
        {
            // The size is fixed at 92, whatever the record contains.
            return TORRIRIAIndiceSectorial.HEADER_TOTAL_BYTES;
        }

        public override StructuredData getStructuredDataType()
        {
            // Returns a new, empty instance for fillVariables to fill; nothing is copied from this
            // one.
            return new TORRIRIAIndiceSectorial();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            // StructuredDataTypeExtensions maps data type code 64 to this value.
            return StructuredDataType.TORRIRIAIndiceSectorial;
        }

        /// <summary>
        /// Every field except Descripcion_2 is a plain value copy. The description alone needs a
        /// pinned pointer, because it is a run of bytes inside the struct.
        /// </summary>
        private unsafe void fillVariablesWithStruct()
        {
            this.TipoValor_0 = this.torririaIndiceSectorialStruct.TipoValor_0;
            // fixed pins the field so 14 bytes, offsets 2 through 15, can be copied from its
            // address.
            fixed (Byte* realPointer = & this.torririaIndiceSectorialStruct.Descripcion_2)
            {
                this.Descripcion_2 = Util.getByteArrayFromPointer(realPointer, 14);
            }
            this.Comprador_16 = this.torririaIndiceSectorialStruct.Comprador_16;
            this.Vendedor_18 = this.torririaIndiceSectorialStruct.Vendedor_18;
            this.Accion_20 = this.torririaIndiceSectorialStruct.Accion_20;
            this.FolioCID_22 = this.torririaIndiceSectorialStruct.FolioCID_22;
            this.Fecha_24 = this.torririaIndiceSectorialStruct.Fecha_24;
            this.Hora_26 = this.torririaIndiceSectorialStruct.Hora_26;
            this.Cierre_28 = this.torririaIndiceSectorialStruct.Cierre_28;
            this.Volumen_30 = this.torririaIndiceSectorialStruct.Volumen_30;
            this.Importe_34 = this.torririaIndiceSectorialStruct.Importe_34;
            this.Indice_42 = this.torririaIndiceSectorialStruct.Indice_42;
            this.IndiceAnterior_46 = this.torririaIndiceSectorialStruct.IndiceAnterior_46;
            this.FechaIndiceAnterior_50 = this.torririaIndiceSectorialStruct.FechaIndiceAnterior_50;
            this.IndiceMaximo12Meses_52 = this.torririaIndiceSectorialStruct.IndiceMaximo12Meses_52;
            this.IndiceMinimo12Meses_56 = this.torririaIndiceSectorialStruct.IndiceMinimo12Meses_56;
            this.Movimiento_60 = this.torririaIndiceSectorialStruct.Movimiento_60;
            this.VolumenTotal_62 = this.torririaIndiceSectorialStruct.VolumenTotal_62;
            this.ImporteTotal_66 = this.torririaIndiceSectorialStruct.ImporteTotal_66;
            this.IndiceMaximoDia_74 = this.torririaIndiceSectorialStruct.IndiceMaximoDia_74;
            this.IndiceMinimoDia_78 = this.torririaIndiceSectorialStruct.IndiceMinimoDia_78;
            this.NumOperaciones_82 = this.torririaIndiceSectorialStruct.NumOperaciones_82;
            this.FechaCaducidad_84 = this.torririaIndiceSectorialStruct.FechaCaducidad_84;
            this.TipoMercado_86 = this.torririaIndiceSectorialStruct.TipoMercado_86;
            this.TasaPrecio_87 = this.torririaIndiceSectorialStruct.TasaPrecio_87;
            this.Bolsa_88 = this.torririaIndiceSectorialStruct.Bolsa_88;
            this.TipoMercadoNuevo_90 = this.torririaIndiceSectorialStruct.TipoMercadoNuevo_90;
        }

        /// <summary>
        /// A null buffer, or one shorter than 92 bytes, leaves every field unchanged. A buffer with
        /// a different byte order throws NotImplementedException before anything is read. A buffer
        /// with the same order is read in place.
        /// </summary>
        private void setVariablesMatchBufferEndiannes(Byte[] buffer, bool isBufferLittleEndian)
        {
            // This array is discarded on every path that reads fields, because it is either
            // replaced by buffer or left unused after the throw.
            Byte[] newBuffer = new byte[TORRIRIAIndiceSectorial.HEADER_TOTAL_BYTES];

            if (buffer != null && buffer.Length >= TORRIRIAIndiceSectorial.HEADER_TOTAL_BYTES)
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
                // Offsets 2 and 16 are 14 apart, matching the 14-byte Descripcion_2 field.
                this.Descripcion_2 = Util.copyByteArray(newBuffer, 2, 16);
                this.Comprador_16 = BitConverter.ToUInt16(newBuffer, 16);
                this.Vendedor_18 = BitConverter.ToUInt16(newBuffer, 18);
                this.Accion_20 = BitConverter.ToUInt16(newBuffer, 20);
                this.FolioCID_22 = BitConverter.ToUInt16(newBuffer, 22);
                this.Fecha_24 = BitConverter.ToUInt16(newBuffer, 24);
                this.Hora_26 = BitConverter.ToInt16(newBuffer, 26);
                this.Cierre_28 = BitConverter.ToUInt16(newBuffer, 28);
                this.Volumen_30 = BitConverter.ToInt32(newBuffer, 30);
                // Each double takes eight bytes, so the fields after the doubles at 34 and 66
                // start at 42 and 74.
                this.Importe_34 = BitConverter.ToDouble(newBuffer, 34);
                this.Indice_42 = BitConverter.ToSingle(newBuffer, 42);
                this.IndiceAnterior_46 = BitConverter.ToSingle(newBuffer, 46);
                this.FechaIndiceAnterior_50 = BitConverter.ToUInt16(newBuffer, 50);
                this.IndiceMaximo12Meses_52 = BitConverter.ToSingle(newBuffer, 52);
                this.IndiceMinimo12Meses_56 = BitConverter.ToSingle(newBuffer, 56);
                this.Movimiento_60 = BitConverter.ToInt16(newBuffer, 60);
                this.VolumenTotal_62 = BitConverter.ToInt32(newBuffer, 62);
                this.ImporteTotal_66 = BitConverter.ToDouble(newBuffer, 66);
                this.IndiceMaximoDia_74 = BitConverter.ToSingle(newBuffer, 74);
                this.IndiceMinimoDia_78 = BitConverter.ToSingle(newBuffer, 78);
                this.NumOperaciones_82 = BitConverter.ToInt16(newBuffer, 82);
                this.FechaCaducidad_84 = BitConverter.ToInt16(newBuffer, 84);
                // Single-byte fields are read directly by index and are not affected by byte
                // order.
                this.TipoMercado_86 = newBuffer[86];
                this.TasaPrecio_87 = newBuffer[87];
                this.Bolsa_88 = BitConverter.ToInt16(newBuffer, 88);
                this.TipoMercadoNuevo_90 = BitConverter.ToInt16(newBuffer, 90);
            }
        }

        /// <summary>
        /// RawData is stored first, then the struct is marshalled, then its fields are copied. The
        /// isBufferLittleEndian argument plays no part on this path.
        /// </summary>
        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            RawData = rawData;
            torririaIndiceSectorialStruct = Util.ByteArrayToStructure<TORRIRIAIndiceSectorialStruct>(rawData);
            fillVariablesWithStruct();
        }
    }
}
