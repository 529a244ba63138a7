/*
 * Decodes a fixed-layout news record. fillVariables keeps the raw bytes and marshals them through
 * Util into the packed NoticiasStruct. fillVariablesWithStruct then copies the eight numeric
 * header members into fields and reads each of the seven fixed-size text areas into both a byte
 * array and a string decoded from it. Every offset is fixed, so each text area comes from the same
 * position regardless of content.
 */
namespace Parser.DTO.DataStructs {
    using System;
    using System.Runtime.InteropServices;
    using Utils;
    public class Noticias : StructuredData {

        public static readonly int INVALID_RESULT = -1;

        private static readonly byte B1 = 0x01;
        private static readonly byte B2 = 0x02;
        private static readonly byte B3 = 0x04;
        private static readonly byte B4 = 0x08;
        private static readonly byte B5 = 0x10;
        private static readonly byte B6 = 0x20;
        private static readonly byte B7 = 0x40;
        private static readonly byte B8 = 0x80;

        /// <summary>
        /// This is never reassigned, so getHeaderTotalBytes returns INVALID_RESULT, -1.
        /// </summary>
        private int HeaderTotalBytes_variable = INVALID_RESULT;

        public bool IsRawDataEncrypted = true;
        public bool IsRawDataCompressed = false;

        /// <summary>
        /// Holds the record most recently marshalled by fillVariables; the fields below are filled
        /// from it.
        /// </summary>
        public NoticiasStruct noticiasStruct;

        public UInt16 Servicio_0;
        public UInt32 NumNota_2;
        public UInt16 usFecha_6;
        public UInt16 usHora_8;
        public UInt16 usOperacion_10;
        public UInt16 usPrioridad_12;
        public UInt16 usTipoNota_14;
        public UInt16 usFormatoTexto_16;
        /// <summary>
        /// Strings decoded by Util from the byte arrays below, one per text area.
        /// </summary>
        public string szEncabezado;
        public string szFuente;
        public string szServicioFijo;
        public string szReferenciaHTML;
        public string szEtiquetas;
        public string szResumen;
        public string szEncabezadoLargo;

        /// <summary>
        /// These hold the raw text bytes. Each length is the area's full size in NoticiasStruct:
        /// 72, 10, 50, 120, 120, 600 and 200.
        /// </summary>
        public byte[] szEncabezado_18;
        public byte[] szFuente_90;
        public byte[] szServicioFijo_100;
        public byte[] szReferenciaHTML_150;
        public byte[] szEtiquetas_270;
        public byte[] szResumen_390;
        public byte[] szEncabezadoLargo_990;

        public Noticias() { }

        public override StructuredData Clone() {
            return this.MemberwiseClone() as Noticias;
        }

        public override int getHeaderTotalBytes() {
            return this.HeaderTotalBytes_variable;
        }

        public override StructuredData getStructuredDataType() {
            return new Noticias();
        }

        public override StructuredDataType getStructuredDataTypeEnum() {
            return StructuredDataType.Noticias;
        }

        /// <summary>
        /// The marshal must come first, because fillVariablesWithStruct reads only noticiasStruct.
        /// </summary>
        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian) {
            this.RawData = rawData;

            noticiasStruct = Util.ByteArrayToStructure<NoticiasStruct>(rawData);
            fillVariablesWithStruct();
        }

        /// <summary>
        /// Scalars copy directly. For each text area the first byte is pinned and Util reads the
        /// area's full length from that address. That read spans the leading byte and the fixed
        /// buffer after it, because the struct is packed.
        /// </summary>
        unsafe private void fillVariablesWithStruct() {
            // This is a running tally of header bytes; after the eight numeric members it reaches
            // 18, where szEncabezado_18 begins.
            int myByteCount = 0; // el header
            this.Servicio_0 = noticiasStruct.Servicio_0;
            myByteCount += 2;//bytes del servicio
            this.NumNota_2 = noticiasStruct.NumNota_2;
            myByteCount += 4; //bytes del numota
            this.usFecha_6 = noticiasStruct.usFecha_6;
            myByteCount += 2;//bytes del usfecha
            this.usHora_8 = noticiasStruct.usHora_8;
            myByteCount += 2;//bytes del ushora
            this.usOperacion_10 = noticiasStruct.usOperacion_10;
            myByteCount += 2;//bytes del usoperacion
            this.usPrioridad_12 = noticiasStruct.usPrioridad_12;
            myByteCount += 2;//bytes del usPrioridadx
            this.usTipoNota_14 = noticiasStruct.usTipoNota_14;
            myByteCount += 2;//bytes del ustiponota
            this.usFormatoTexto_16 = noticiasStruct.usFormatoTexto_16;
            myByteCount += 2;
            // 72 bytes: szEncabezado_18 plus the 71-byte fixed buffer szEncabezado_19, offsets 18
            // to 89, so szFuente_90 starts right after.
            fixed (byte* p = &noticiasStruct.szEncabezado_18) { this.szEncabezado_18 = Util.getByteArrayFromPointer(p, 72, true); this.szEncabezado = Util.getStringFromByteArray(szEncabezado_18); }
            fixed (byte* p = &noticiasStruct.szFuente_90) { this.szFuente_90 = Util.getByteArrayFromPointer(p, 10, true); this.szFuente = Util.getStringFromByteArray(szFuente_90); }
            fixed (byte* p = &noticiasStruct.szServicioFijo_100) { this.szServicioFijo_100 = Util.getByteArrayFromPointer(p, 50, true); this.szServicioFijo = Util.getStringFromByteArray(szServicioFijo_100); }
            fixed (byte* p = &noticiasStruct.szReferenciaHTML_150) { this.szReferenciaHTML_150 = Util.getByteArrayFromPointer(p, 120, true); this.szReferenciaHTML = Util.getStringFromByteArray(szReferenciaHTML_150); }
            fixed (byte* p = &noticiasStruct.szEtiquetas_270) { this.szEtiquetas_270 = Util.getByteArrayFromPointer(p, 120, true); this.szEtiquetas = Util.getStringFromByteArray(szEtiquetas_270); }
            // 600 bytes from offset 390, so the last area begins at 990.
            fixed (byte* p = &noticiasStruct.szResumen_390) { this.szResumen_390 = Util.getByteArrayFromPointer(p, 600, true); this.szResumen = Util.getStringFromByteArray(szResumen_390); }
            fixed (byte* p = &noticiasStruct.szEncabezadoLargo_990) { this.szEncabezadoLargo_990 = Util.getByteArrayFromPointer(p, 200, true); this.szEncabezadoLargo = Util.getStringFromByteArray(szEncabezadoLargo_990);  }
    }
}

/// <summary>
/// Packed with no padding, so members sit at the offsets in their names; the last area ends the
/// record at 990 + 200 = 1190 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public unsafe struct NoticiasStruct {
    public UInt16 Servicio_0;
    public UInt32 NumNota_2;
    public UInt16 usFecha_6;
    public UInt16 usHora_8;
    public UInt16 usOperacion_10;
    public UInt16 usPrioridad_12;
    public UInt16 usTipoNota_14;
    public UInt16 usFormatoTexto_16;
    public Byte szEncabezado_18;
    public fixed byte szEncabezado_19[71];
    public Byte szFuente_90;
    public fixed byte szFuente_91[9];
    public Byte szServicioFijo_100;
    public fixed byte szServicioFijo_101[49];
    public Byte szReferenciaHTML_150;
    public fixed byte szReferenciaHTML_151[119];
    public Byte szEtiquetas_270;
    public fixed byte szEtiquetas_271[119];
    public Byte szResumen_390;
    public fixed byte szResumen_391[599];
    public Byte szEncabezadoLargo_990;
    public fixed byte szEncabezadoLargo_991[199];
}
}
