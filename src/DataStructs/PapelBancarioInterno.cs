/*
 * Decodes a record whose fields are present or absent according to up to two mask bytes. The
 * seven-argument fillVariables stores the caller's usTipoMercado, usTipoValor, usBolsa and decoded
 * symbol, then walks the buffer with a running offset. Bits of the first mask byte select Fecha_0
 * through Minimo_26, bits of the second select Compra_30 through
 * Variacionunitariacurvaprimaria_50, and each present field is read where the previous one ended.
 * The two-argument override only marshals into PapelBancarioInternoStruct, and its copy step
 * leaves the fields unchanged.
 */
namespace Parser.DTO.DataStructs {
    using System;
    using Util = Utils.Util;
    public class PapelBancarioInterno : StructuredData {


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
        /// This is never reassigned, so getHeaderTotalBytes reports INVALID_RESULT, -1.
        /// </summary>
        private int HeaderTotalBytes_variable = INVALID_RESULT;

        public bool IsRawDataEncrypted = true;
        public bool IsRawDataCompressed = false;

        public PapelBancarioInternoStruct papelBancarioInternoStruct;

        /// <summary>
        /// This context is supplied by the caller, not parsed from the buffer.
        /// </summary>
        public UInt16 usTipoMercado;
        public UInt16 usTipoValor;
        public UInt16 usBolsa;
        public string strSimbolo;

        /// <summary>
        /// Name suffixes are offsets only when every earlier field is present. Fecha_0 takes 2
        /// bytes; Hora_2 and every float take 4.
        /// </summary>
        public UInt16 Fecha_0;
        public UInt32 Hora_2;
        public float Apertura_6;
        public float Actual_10;
        public float Anterior_14;
        public float Variacionunitaria_18;
        public float Maximo_22;
        public float Minimo_26;
        public float Compra_30;
        public float Venta_34;
        public float TasaNeta_38;
        public float CurvaTIIE28_42;
        public float Tasarealimplicita_46;
        public float Variacionunitariacurvaprimaria_50;

        public PapelBancarioInterno() { }

        public override StructuredData Clone() {
            return this.MemberwiseClone() as PapelBancarioInterno;
        }

        private void fillVariablesWithStruct() {
        }

        public override int getHeaderTotalBytes() {
            return this.HeaderTotalBytes_variable;
        }

        public override StructuredData getStructuredDataType() {
            return new PapelBancarioInterno();
        }

        public override StructuredDataType getStructuredDataTypeEnum() {
            return StructuredDataType.PapelBancarioInterno;
        }

        /// <summary>
        /// Fields are read in a fixed order, each at byteCount, which then grows by the field's
        /// width, so a missing field shifts all later ones. With mask {0x03, 0x01}, Fecha_0 takes
        /// bytes 0 to 1, Hora_2 bytes 2 to 5 and Compra_30 bytes 6 to 9. Unselected fields keep
        /// earlier values; BitConverter throws when the buffer is shorter than the selected fields
        /// need.
        /// </summary>
        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian, UInt16 _usTipoMercado, UInt16 _usTipoValor, UInt16 _usBolsa, Byte[] _bSimbolo, Byte[] _bMascara) {
            
            usTipoMercado = _usTipoMercado;
            usTipoValor = _usTipoValor;
            usBolsa = _usBolsa;
            strSimbolo = Util.getStringFromByteArray(_bSimbolo);
            int byteCount = 0;
            // A null mask throws here; an empty one skips both blocks and reads nothing.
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
                    this.Apertura_6 = BitConverter.ToSingle(buffer, byteCount);
                    byteCount += 4;
                }
                if ((_bMascara[0] & B4) != 0) {
                    this.Actual_10 = BitConverter.ToSingle(buffer, byteCount);
                    byteCount += 4;
                }
                if ((_bMascara[0] & B5) != 0) {
                    this.Anterior_14 = BitConverter.ToSingle(buffer, byteCount);
                    byteCount += 4;
                }
                if ((_bMascara[0] & B6) != 0) {
                    this.Variacionunitaria_18 = BitConverter.ToSingle(buffer, byteCount);
                    byteCount += 4;
                }
                if ((_bMascara[0] & B7) != 0) {
                    this.Maximo_22 = BitConverter.ToSingle(buffer, byteCount);
                    byteCount += 4;
                }
                // B8 is the last bit of the first byte; with all eight bits set, byteCount is 30
                // when the second byte is examined.
                if ((_bMascara[0] & B8) != 0) {
                    this.Minimo_26 = BitConverter.ToSingle(buffer, byteCount);
                    byteCount += 4;
                }
            }
            // This block is checked apart from the first and needs a second mask byte; only bits
            // B1 to B6 of that byte are used.
            if(_bMascara.Length>1) {
                if ((_bMascara[1] & B1) != 0) {
                    this.Compra_30 = BitConverter.ToSingle(buffer, byteCount);
                    byteCount += 4;
                }
                if ((_bMascara[1] & B2) != 0) {
                    this.Venta_34 = BitConverter.ToSingle(buffer, byteCount);
                    byteCount += 4;
                }
                if ((_bMascara[1] & B3) != 0) {
                    this.TasaNeta_38 = BitConverter.ToSingle(buffer, byteCount);
                    byteCount += 4;
                }
                if ((_bMascara[1] & B4) != 0) {
                    this.CurvaTIIE28_42 = BitConverter.ToSingle(buffer, byteCount);
                    byteCount += 4;
                }
                if ((_bMascara[1] & B5) != 0) {
                    this.Tasarealimplicita_46 = BitConverter.ToSingle(buffer, byteCount);
                    byteCount += 4;
                }
                if ((_bMascara[1] & B6) != 0) {
                    // With both bytes fully set, the record spans 30 + 6 × 4 = 54 bytes.
                    this.Variacionunitariacurvaprimaria_50 = BitConverter.ToSingle(buffer, byteCount);
                    byteCount += 4;
                }
            }
        }

        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian) {
            //VALTASAINT_CAMBIO ----- se cambio en el structuredDataImplementation que arma el structureddata de este indica por lo de las maskaras, ya no se requiere este metodo
        }
        /// <summary>
        /// This marshals into papelBancarioInternoStruct only; fillVariablesWithStruct is empty, so
        /// the public fields are untouched.
        /// </summary>
        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian) {
            this.RawData = rawData;
            papelBancarioInternoStruct = Util.ByteArrayToStructure<PapelBancarioInternoStruct>(rawData);
            fillVariablesWithStruct();
        }

        /// <summary>
        /// This overload fills the fields: it sets RawData first, then parses it with the given
        /// mask and context.
        /// </summary>
        public void fillVariables(byte[] rawData, bool isBufferLittleEndian, UInt16 usTipoMercado, UInt16 usTipoValor, UInt16 usBolsa, Byte[] bSimbolo, Byte[] bMascara) {
            this.RawData = rawData;
            setVariablesMatchBufferEndiannes(this.RawData, isBufferLittleEndian, usTipoMercado, usTipoValor, usBolsa, bSimbolo, bMascara); 
        }
    }
}
