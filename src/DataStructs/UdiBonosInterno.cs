/*
 * Decodes a mask-driven record into UdiBonosInterno fields while tracing each step to the debug
 * output. The seven-argument fillVariables stores the caller's context, then reads only the fields
 * whose bit is set in the first mask byte. Each field is read at a running offset, so absent
 * fields shift later ones forward. The two-argument override marshals into UdiBonosInternoStruct
 * only and leaves the fields unchanged.
 */
namespace Parser.DTO.DataStructs {
    using System;
    using System.Diagnostics;
    using Util = Utils.Util;
    public class UdiBonosInterno : StructuredData {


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

        public UdiBonosInternoStruct udiBonosInternoStruct;

        public UInt16 usTipoMercado;
        public UInt16 usTipoValor;
        public UInt16 usBolsa;
        public string strSimbolo;

        /// <summary>
        /// Suffixes are offsets only when every field is present. Colocacion_10 is 7 text bytes, so
        /// Semana_17 follows it, and the full record is 23 bytes.
        /// </summary>
        public UInt16 Fecha_0;
        public UInt32 Hora_2;
        public float Actual_6;
        public string Colocacion_10;
        public UInt16 Semana_17;
        public float Anterior_19;

        public UdiBonosInterno() { }

        public override StructuredData Clone() {
            return this.MemberwiseClone() as UdiBonosInterno;
        }

        private void fillVariablesWithStruct() {
        }

        public override int getHeaderTotalBytes() {
            return this.HeaderTotalBytes_variable;
        }

        public override StructuredData getStructuredDataType() {
            return new UdiBonosInterno();
        }

        public override StructuredDataType getStructuredDataTypeEnum() {
            return StructuredDataType.UdibonosInterno;
        }

        /// <summary>
        /// Widths per bit of _bMascara[0]: B1 Fecha_0 2, B2 Hora_2 4, B3 Actual_6 4, B4
        /// Colocacion_10 7, B5 Semana_17 2, B6 Anterior_19 4. For mask 0x18 (B4 and B5),
        /// Colocacion_10 comes from bytes 0 to 6 and Semana_17 from bytes 7 to 8. Fields with clear
        /// bits keep earlier values; BitConverter throws when too few bytes remain.
        /// </summary>
        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian, UInt16 _usTipoMercado, UInt16 _usTipoValor, UInt16 _usBolsa, Byte[] _bSimbolo, Byte[] _bMascara) {
            // Debug.WriteLine calls compile only into builds that define DEBUG, so they do not
            // change parsing.
            Debug.WriteLine("----------------------------------------------------------------");
            usTipoMercado = _usTipoMercado;
            usTipoValor = _usTipoValor;
            usBolsa = _usBolsa;
            strSimbolo = Util.getStringFromByteArray(_bSimbolo);
            Debug.WriteLine("-------------udi." + usTipoMercado + "." + usTipoValor + "." + usBolsa + "." + strSimbolo + "-----------------");
            // Indents the per-field lines under the header line; the decrement after the mask
            // block restores the level.
            Debug.IndentLevel++;
            int byteCount = 0;
            if (_bMascara.Length != 0) {
                if ((_bMascara[0] & B1) != 0) {
                    this.Fecha_0 = BitConverter.ToUInt16(buffer, byteCount);
                    byteCount += 2;
                    Debug.WriteLine("Fecha: " + Fecha_0);
                }
                if ((_bMascara[0] & B2) != 0) {
                    this.Hora_2 = BitConverter.ToUInt32(buffer, byteCount);
                    byteCount += 4;
                    Debug.WriteLine("Hora: " + Hora_2);
                }
                if ((_bMascara[0] & B3) != 0) {
                    this.Actual_6 = BitConverter.ToSingle(buffer, byteCount);
                    byteCount += 4;
                    Debug.WriteLine("Actual: " + Actual_6);
                }
                if ((_bMascara[0] & B4) != 0) {
                    // Seven bytes are taken from byteCount before it advances, then decoded to
                    // text.
                    Byte[] _bColocacion_10 = Util.copyByteArray(buffer, byteCount, byteCount + 7);
                    this.Colocacion_10 = Util.getStringFromByteArray(_bColocacion_10);
                    byteCount += 7; // apunta a: 17
                    Debug.WriteLine("Colocacion: " + Colocacion_10);
                }
                if ((_bMascara[0] & B5) != 0) {
                    this.Semana_17 = BitConverter.ToUInt16(buffer, byteCount);
                    byteCount += 2;
                    Debug.WriteLine("Semana: " + Semana_17);
                }
                if ((_bMascara[0] & B6) != 0) {
                    this.Anterior_19 = BitConverter.ToSingle(buffer, byteCount);
                    byteCount += 4;
                    Debug.WriteLine("Anterior: " + Anterior_19);
                }
            }
            Debug.IndentLevel--;
        }

        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian) {
            //VALTASAINT_CAMBIO ----- se cambio en el structuredDataImplementation que arma el structureddata de este indica por lo de las maskaras, ya no se requiere este metodo
        }
        /// <summary>
        /// This marshals into udiBonosInternoStruct only; the empty fillVariablesWithStruct sets no
        /// fields.
        /// </summary>
        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian) {
            this.RawData = rawData;
            udiBonosInternoStruct = Util.ByteArrayToStructure<UdiBonosInternoStruct>(rawData);
            fillVariablesWithStruct();
        }

        /// <summary>
        /// This overload fills the fields: it stores RawData first, then parses it with the
        /// caller's mask and context.
        /// </summary>
        public void fillVariables(byte[] rawData, bool isBufferLittleEndian, UInt16 usTipoMercado, UInt16 usTipoValor, UInt16 usBolsa, Byte[] bSimbolo, Byte[] bMascara) {
            this.RawData = rawData;
            setVariablesMatchBufferEndiannes(this.RawData, isBufferLittleEndian, usTipoMercado, usTipoValor, usBolsa, bSimbolo, bMascara); 
        }
    }
}
