/*
 * Decodes an indicator record whose fields are present or absent according to a mask byte. The
 * seven-argument fillVariables stores the caller's usTipoMercado, usTipoValor, usBolsa and decoded
 * symbol. It then walks the buffer with a running offset, reading only the fields whose bit is
 * set, so a field's position depends on which earlier fields are present. The two-argument
 * override only marshals the buffer into IndicadoresInternoStruct, and its copy step leaves the
 * public fields unchanged.
 */
namespace Parser.DTO.DataStructs {
    using System;
    using System.Runtime.InteropServices;
    using Util = Utils.Util;
    public class IndicadoresInterno : StructuredData {


        public static readonly int INVALID_RESULT = -1;

        /// <summary>
        /// These are single-bit masks, lowest bit first; each is tested against the first mask byte
        /// to decide whether one field is present.
        /// </summary>
        private static readonly byte B1 = 0x01;
        private static readonly byte B2 = 0x02;
        private static readonly byte B3 = 0x04;
        private static readonly byte B4 = 0x08;
        private static readonly byte B5 = 0x10;
        private static readonly byte B6 = 0x20;
        private static readonly byte B7 = 0x40;
        private static readonly byte B8 = 0x80;

        /// <summary>
        /// This is never reassigned in the class, so getHeaderTotalBytes reports INVALID_RESULT,
        /// -1.
        /// </summary>
        private int HeaderTotalBytes_variable = INVALID_RESULT;

        public bool IsRawDataEncrypted = true;
        public bool IsRawDataCompressed = false;

        public IndicadoresInternoStruct indicadoresInterno;

        /// <summary>
        /// This context comes from the caller of the seven-argument fillVariables, not from the
        /// buffer.
        /// </summary>
        public UInt16 usTipoMercado;
        public UInt16 usTipoValor;
        public UInt16 usBolsa;
        public string strSimbolo;

        /// <summary>
        /// The number in each name is the field's offset only when every mask bit is set; when
        /// fields are missing, later ones start earlier.
        /// </summary>
        public UInt16 Fecha_0;
        public UInt32 Hora_2;
        public float Actual_6;
        public float Anterior_10;
        public float Variacion_14;
        public string Periodicidad_18;
        public string Stringfecha_24;

        public IndicadoresInterno() { }

        public override StructuredData Clone() {
            return this.MemberwiseClone() as IndicadoresInterno;
        }

        private void fillVariablesWithStruct() {
        }

        public override int getHeaderTotalBytes() {
            return this.HeaderTotalBytes_variable;
        }

        public override StructuredData getStructuredDataType() {
            return new IndicadoresInterno();
        }

        public override StructuredDataType getStructuredDataTypeEnum() {
            return StructuredDataType.IndicadorInterno;
        }

        /// <summary>
        /// Each set bit B1 to B7 of _bMascara[0] reads one field at byteCount, then advances
        /// byteCount by that field's width: 2 for Fecha_0, 4 for Hora_2 and each float, 6 for
        /// Periodicidad_18, 20 for Stringfecha_24. For mask 0x05 (B1 and B3), Fecha_0 comes from
        /// bytes 0 to 1 and Actual_6 from bytes 2 to 5. Fields with clear bits keep earlier values,
        /// and BitConverter throws if the buffer runs out.
        /// </summary>
        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian, UInt16 _usTipoMercado, UInt16 _usTipoValor, UInt16 _usBolsa, Byte[] _bSimbolo, Byte[] _bMascara) {

            usTipoMercado = _usTipoMercado;
            usTipoValor = _usTipoValor;
            usBolsa = _usBolsa;
            strSimbolo = Util.getStringFromByteArray(_bSimbolo);
            int byteCount = 0;
            // An empty mask reads nothing; a null mask throws on Length.
            if(_bMascara.Length!=0) {
                if ((_bMascara[0] & B1) != 0) {
                    this.Fecha_0 = BitConverter.ToUInt16(buffer, byteCount);
                    byteCount += 2;
                }
                if ((_bMascara[0] & B2) != 0) {
                    this.Hora_2 = BitConverter.ToUInt32(buffer, byteCount);
                    byteCount += 4;
                }
                if ((_bMascara[0] & B3) != 0) {
                    this.Actual_6 = BitConverter.ToSingle(buffer, byteCount);
                    byteCount += 4;
                }
                if ((_bMascara[0] & B4) != 0) {
                    this.Anterior_10 = BitConverter.ToSingle(buffer, byteCount);
                    byteCount += 4;
                }
                if ((_bMascara[0] & B5) != 0) {
                    this.Variacion_14 = BitConverter.ToSingle(buffer, byteCount);
                    byteCount += 4;
                }
                if ((_bMascara[0] & B6) != 0) {
                    Byte[] _bPeriodicidad_18 = Util.copyByteArray(buffer, byteCount, byteCount + 6);
                    this.Periodicidad_18 = Util.getStringFromByteArray(_bPeriodicidad_18);
                    // Advancing only after the copy keeps the slice starting at this field's own
                    // offset; the next field then starts 6 bytes later.
                    byteCount += 6; // sumado al final porque iba dentro del copybytearray
                }
                if ((_bMascara[0] & B7) != 0) {
                    Byte[] _bStringfecha_24 = Util.copyByteArray(buffer, byteCount, byteCount + 20);
                    this.Stringfecha_24 = Util.getStringFromByteArray(_bStringfecha_24);
                    byteCount += 20; // sumado al final porque iba dentro del copybytearray
                }
                
            }
        }

        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian) {
            //VALTASAINT_CAMBIO ----- se cambio en el structuredDataImplementation que arma el structureddata de este indica por lo de las maskaras, ya no se requiere este metodo
        }
        /// <summary>
        /// This marshals into indicadoresInterno only; because fillVariablesWithStruct does
        /// nothing, the public fields keep their values.
        /// </summary>
        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian) {
            this.RawData = rawData;
            indicadoresInterno = Util.ByteArrayToStructure<IndicadoresInternoStruct>(rawData);
            fillVariablesWithStruct();
        }

        public void fillVariables(byte[] rawData, bool isBufferLittleEndian, UInt16 usTipoMercado, UInt16 usTipoValor, UInt16 usBolsa, Byte[] bSimbolo, Byte[] bMascara) {
            this.RawData = rawData;
            setVariablesMatchBufferEndiannes(this.RawData, isBufferLittleEndian, usTipoMercado, usTipoValor, usBolsa, bSimbolo, bMascara); 
        }
    }
    /// <summary>
    /// Packed image of the full record with every field present, 2 + 4 + 4 + 4 + 4 + 6 + 20 = 44
    /// bytes, at offsets matching the name suffixes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public unsafe struct IndicadoresInternoStruct {
        public UInt16 Fecha_0;
        public UInt32 Hora_2;
        public float Actual_6;
        public float Anterior_10;
        public float Variacion_14;
        public Byte Periodicidad_18;
        public fixed Byte PeriodicidadNulo_19[5];
        public Byte Stringfecha_24;
        public fixed Byte StringfechaNulo_25[19];
    }
}
