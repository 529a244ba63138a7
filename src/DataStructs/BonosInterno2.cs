/*
 * Decodes one masked record into named fields. The caller supplies the body bytes, market, value
 * type, exchange, symbol bytes and a bitmask, and a field is read only when its bit is set.
 * Present fields are packed back to back, so one cursor steps past each field and later offsets
 * depend on earlier bits. Two mask bytes are consulted, the second only through B7. The
 * two-argument fillVariables instead marshals the raw buffer into BonosInterno2Struct.
 */
using System;
using Parser.Utils;

namespace Parser.DTO.DataStructs
{
    public class BonosInterno2 : StructuredData
    {
        /// <summary>
        /// getHeaderTotalBytes returns this value here, since nothing else in the class assigns
        /// HeaderTotalBytes_variable.
        /// </summary>
        public static readonly int INVALID_RESULT = -1;

        
        // Cada mascara indica las columnas que tienen valor
        private static readonly byte B1 = 0b00000001;
        /// <summary>
        /// B1 to B8 test single bits from lowest to highest, and this is the order in which fields
        /// sit in the body.
        /// </summary>
        private static readonly byte B2 = 0b00000010;
        private static readonly byte B3 = 0b00000100;
        private static readonly byte B4 = 0b00001000;
        private static readonly byte B5 = 0b00010000;
        private static readonly byte B6 = 0b00100000;
        private static readonly byte B7 = 0b01000000;
        private static readonly byte B8 = 0b10000000;

        private int HeaderTotalBytes_variable = INVALID_RESULT;

        public bool IsRawDataEncrypted = true;
        public bool IsRawDataCompressed = false;

        public BonosInterno2() : base()
        {
        }

        /// <summary>
        /// Shallow copy: the struct and value fields are duplicated, and strings and other
        /// references are shared.
        /// </summary>
        public override StructuredData Clone()
        {
            return this.MemberwiseClone() as BonosInterno2;
        }

        public BonosInterno2Struct bonosInterno2Struct;


        public ushort usTipoMercado, usTipoValor, usBolsa;
        
        public string strSimbolo;

        public ushort Fecha;
        public uint Hora;

        /// <summary>
        /// Suffixes match body offsets only when all earlier bits are set; with the full first byte
        /// Colocacion starts at 14 and Semana at 21.
        /// </summary>
        public ushort Fecha_0;
        public uint Hora_2;
       

        /// <summary>
        /// Four bytes in this record, read with ToUInt32.
        /// </summary>
        public uint Cupon_6;
        public float Actual_10;
       
        public string strColocacion_14;
        public ushort Semana_21;
        public float Anterior_23;

        public float Compra_27;
        public float Venta_31;
        public float VariacionUnitaria_35;

        public float Apertura_39;
        public float Maximo_43;
        public float Minimo_47;

        /// <summary>
        /// Fifteen-byte text fields tied to bits B6 and B7 of the second mask byte.
        /// </summary>
        public string strPlazoDias_51;
        public string strDescripcion_66;


        private void fillVariablesWithStruct()
        {
        }

        public override int getHeaderTotalBytes()
        {
            return HeaderTotalBytes_variable;
        }

        public override StructuredData getStructuredDataType()
        {
            return new BonosInterno2();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            return StructuredDataType.BonosInterno2;
        }

        /// <summary>
        /// For each set bit, in byte and bit order, reads the field at index and advances by its
        /// width: 2 for Fecha and Semana, 4 for Hora, Cupon and every float, 7 for Colocacion, and
        /// 15 for PlazoDias and Descripcion. Fields with clear bits keep their previous values.
        /// With every tested bit set, the body is 31 + 50 = 81 bytes. _bMascara must not be null,
        /// and a short buffer makes the reads throw.
        /// </summary>
        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian, ushort _usTipoMercado, ushort _usTipoValor, ushort _usBolsa, byte[] _bSimbolo, byte[] _bMascara)
        {
            usTipoMercado = _usTipoMercado;
            usTipoValor = _usTipoValor;
            usBolsa = _usBolsa;
            strSimbolo = Utils.Util.getStringFromByteArray(_bSimbolo);

            int index = 0;

            if (_bMascara.Length > 0)
            {
                //Fecha Mascara B1
                if ((_bMascara[0] & B1) != 0)
                {
                    // Example: mask {0b00010001} reads Fecha from bytes 0-1 and Colocacion from
                    // bytes 2-8, leaving index at 9.
                    Fecha_0 = BitConverter.ToUInt16(buffer, index);
                    index += 2;
                }

                //Hora Mascara B2
                if ((_bMascara[0] & B2) != 0)
                {
                    Hora_2 = BitConverter.ToUInt32(buffer, index);
                    index += 4;
                }

                // Cupon Mascara B3
                if ((_bMascara[0] & B3) != 0)
                {
                    Cupon_6 = BitConverter.ToUInt32(buffer, index);
                    index += 4;
                }

                // Actual Mascara B4
                if ((_bMascara[0] & B4) != 0)
                {
                    Actual_10 = BitConverter.ToSingle(buffer, index);
                    index += 4;
                }

                // Colocacion Mascara B5
                if ((_bMascara[0] & B5) != 0)
                {
                    byte[] bColocacion_14 = Util.copyByteArray(buffer, index, index + 7);
                    this.strColocacion_14 = Utils.Util.getStringFromByteArray(bColocacion_14);
                    index += 7;
                }

                // Semana Mascara B6
                if ((_bMascara[0] & B6) != 0)
                {
                    Semana_21 = BitConverter.ToUInt16(buffer, index);
                    index += 2;
                }

                // Anterior Mascara B7
                if ((_bMascara[0] & B7) != 0)
                {
                    Anterior_23 = BitConverter.ToSingle(buffer, index);
                    index += 4;
                }

                // Compra Mascara B8
                if ((_bMascara[0] & B8) != 0)
                {
                    Compra_27 = BitConverter.ToSingle(buffer, index);
                    index += 4;
                }
            }
            // B8 of this byte is not tested, and any third mask byte is ignored.
            if (_bMascara.Length > 1)
            {
                // Venta Mascara B1
                if ((_bMascara[1] & B1) != 0)
                {
                    Venta_31 = BitConverter.ToSingle(buffer, index);
                    index += 4;
                }

                // VariacionUnitaria Mascara B2
                if ((_bMascara[1] & B2) != 0)
                {
                    VariacionUnitaria_35 = BitConverter.ToSingle(buffer, index);
                    index += 4;
                }

                // Apertura Mascara B3
                if ((_bMascara[1] & B3) != 0)
                {
                    Apertura_39 = BitConverter.ToSingle(buffer, index);
                    index += 4;
                }
                // Maximo Mascara B4
                if ((_bMascara[1] & B4) != 0)
                {
                    Maximo_43 = BitConverter.ToSingle(buffer, index);
                    index += 4;
                }
                // Minimo  Mascara B5
                if ((_bMascara[1] & B5) != 0)
                {
                    Minimo_47 = BitConverter.ToSingle(buffer, index);
                    index += 4;
                }

                // PlazoDias Mascara B6
                if ((_bMascara[1] & B6) != 0)
                {                    
                        // The end offset and the advance both use 15; changing one without the
                        // other misaligns Descripcion.
                        byte[] bPlazoDias_51 = Util.copyByteArray(buffer, index, index + 15);
                        this.strPlazoDias_51 = Utils.Util.getStringFromByteArray(bPlazoDias_51);
                        index += 15;                    
                }

                // Descripcion Mascara B7
                if ((_bMascara[1] & B7) != 0)
                {
                    byte[] bDescripcion_66 = Util.copyByteArray(buffer, index, index + 15);
                    this.strDescripcion_66 = Utils.Util.getStringFromByteArray(bDescripcion_66);
                    index += 15;
                }                
            }
            
        }

        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian)
        {
        }

        /// <summary>
        /// Stores the buffer and marshals it whole into bonosInterno2Struct, with no mask applied.
        /// </summary>
        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            RawData = rawData;

            bonosInterno2Struct = Utils.Util.ByteArrayToStructure<BonosInterno2Struct>(rawData);
            fillVariablesWithStruct();
        }
        /// <summary>
        /// Sets RawData before the walk so that the decoded fields and RawData refer to the same
        /// bytes.
        /// </summary>
        public void fillVariables(byte[] rawData, bool isBufferLittleEndian, ushort usTipoMercado, ushort usTipoValor, ushort usBolsa, byte[] bSimbolo, byte[] bMascara)
        {
                RawData = rawData;
                setVariablesMatchBufferEndiannes(RawData, isBufferLittleEndian, usTipoMercado, usTipoValor, usBolsa, bSimbolo, bMascara);
        }

    }
}
