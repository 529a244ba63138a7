/*
 * Decodes one masked record into named public fields. The caller passes the record body together
 * with market, value type, exchange, symbol bytes and a bitmask, and the body is read front to
 * back, with each field present only when its bit is set. Present fields are packed with no gaps,
 * so one cursor advances by each field's width and every offset depends on the bits before it. The
 * other entry point marshals the whole raw buffer into BondesInterno2Struct instead. Debug output
 * prints each decoded value under an indented banner.
 */
using System;
using System.Diagnostics;
using Parser.Utils;

namespace Parser.DTO.DataStructs
{
    public class BondesInterno2 : StructuredData
    {
        /// <summary>
        /// Sentinel that getHeaderTotalBytes returns here, because HeaderTotalBytes_variable is
        /// assigned only by its initializer in this class.
        /// </summary>
        public static readonly int INVALID_RESULT = -1;

        
        // Cada mascara indica las columnas que tienen valor
        private static readonly byte B1 = 0b00000001;
        /// <summary>
        /// B1 through B8 are single bits, B1 the lowest, and the order of bits inside a mask byte
        /// is also the order in which fields appear in the body.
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

        public BondesInterno2() : base()
        {
        }

        /// <summary>
        /// MemberwiseClone gives a shallow copy: value fields and the struct are copied, while
        /// reference-typed members such as strings are shared with the original.
        /// </summary>
        public override StructuredData Clone()
        {
            return this.MemberwiseClone() as BondesInterno2;
        }

        /// <summary>
        /// Set only by the two-argument fillVariables; the masked path leaves it untouched.
        /// </summary>
        public BondesInterno2Struct bondesInterno2Struct;

        /// <summary>
        /// Copied as given by the masked fillVariables; these are not read from the body buffer.
        /// </summary>
        public ushort usTipoMercado, usTipoValor, usBolsa;

        public string strSimbolo;
        //--------------------parser-------------

        public ushort Fecha;
        public uint Hora;
        /// <summary>
        /// Each numeric suffix equals the field's body offset only when every earlier mask bit is
        /// set: Hora_2 sits at byte 2 behind Fecha, but with Fecha absent Hora is read at byte 0.
        /// </summary>
        public ushort Fecha_0;

        public uint Hora_2;
        public ulong Cupon_6;
        public float Actual_14;

        /// <summary>
        /// Seven-byte text field, while Rangocupon_67 takes ten bytes; both go through
        /// Util.getStringFromByteArray.
        /// </summary>
        public string Colocacion_18;
        public ushort Semana_25;
        public float Anterior_27;

        public float Compra_31;
        public float Venta_35;
        public float Variacionunitaria_39;

        public float Apertura_43;
        public float Maximo_47;
        public float Minimo_51;

        public float PrimaPonderada_55;
        public float Variacionunitariaprimpond_59;
        public float Cetesreferencia_63;

        public string Rangocupon_67;

        private void fillVariablesWithStruct()
        {
        }

        public override int getHeaderTotalBytes()
        {
            return HeaderTotalBytes_variable;
        }

        public override StructuredData getStructuredDataType()
        {
            return new BondesInterno2();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            return StructuredDataType.BondesInterno2;
        }

        /// <summary>
        /// Tests bits B1 to B8 of each mask byte in turn, and for each set bit reads that field at
        /// index and advances index by its width; a field whose bit is clear keeps whatever value
        /// it already held. Widths are Fecha and Semana 2, Hora 4, Cupon 8, Colocacion 7,
        /// Rangocupon 10, and 4 for every float. _bMascara must not be null, and buffer must hold
        /// every present field or BitConverter throws.
        /// </summary>
        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian, ushort _usTipoMercado, ushort _usTipoValor, ushort _usBolsa, byte[] _bSimbolo, byte[] _bMascara)
        {
            Debug.WriteLine(string.Format("----------------------------------------------------------------"));
            usTipoMercado = _usTipoMercado;
            usTipoValor = _usTipoValor;
            usBolsa = _usBolsa;
            strSimbolo = Utils.Util.getStringFromByteArray(_bSimbolo);

            Debug.WriteLine(string.Format("-------------Bondes.{0}.{1}.{2}.{3}-----------------", usTipoMercado, usTipoValor, usBolsa, strSimbolo));
            // Nests the per-field lines under the banner; the decrement before returning restores
            // the level.
            Debug.IndentLevel++;
            int index = 0;

            // Each Length check skips a whole group when the mask is shorter; a one-byte mask can
            // reach only the first eight fields, and mask bytes after the third are never
            // examined.
            if (_bMascara.Length > 0)
            {
                //Fecha Mascara B1
                if ((_bMascara[0] & B1) != 0)
                {
                    // Example: mask {0b00000011} reads Fecha from bytes 0-1 and Hora from bytes
                    // 2-5, leaving index at 6; mask {0b00001000, 0b00000001} reads Actual from 0-3
                    // and Venta from 4-7.
                    Fecha_0 = BitConverter.ToUInt16(buffer, index);
                    index += 2;
                    Debug.WriteLine("Fecha: " + Fecha_0);
                }

                //Hora Mascara B2
                if ((_bMascara[0] & B2) != 0)
                {
                    Hora_2 = BitConverter.ToUInt32(buffer, index);
                    index += 4;
                    Debug.WriteLine("Hora: " + Hora_2);                    
                }


                // Cupon Mascara B3
                if ((_bMascara[0] & B3) != 0)
                {
                    Cupon_6 = BitConverter.ToUInt64(buffer, index);
                    index += 8;
                    Debug.WriteLine("Cupon: " + Cupon_6);
                }


                // Actual Mascara B4
                if ((_bMascara[0] & B4) != 0)
                {
                    Actual_14 = BitConverter.ToSingle(buffer, index);
                    index += 4;
                    Debug.WriteLine("Actual: " + Actual_14);
                }

               

                // Colocacion Mascara B5
                if ((_bMascara[0] & B5) != 0)
                {
                    // The end argument index + 7 and the advance of 7 below must change together,
                    // or every later field shifts.
                    byte[] bColocacion_18 = Util.copyByteArray(buffer, index, index + 7);
                    this.Colocacion_18 = Utils.Util.getStringFromByteArray(bColocacion_18);
                    index += 7;
                    Debug.WriteLine("Colocacion: " + Colocacion_18);
                }

                // Semana Mascara B6
                if ((_bMascara[0] & B6) != 0)
                {
                    Semana_25 = BitConverter.ToUInt16(buffer, index);
                    index += 2;
                    Debug.WriteLine("Semana: " + Semana_25);
                }

                // Anterior Mascara B7
                if ((_bMascara[0] & B7) != 0)
                {
                    Anterior_27 = BitConverter.ToSingle(buffer, index);
                    index += 4;
                    Debug.WriteLine("Anterior: " + Anterior_27);
                }

                // Compra Mascara B8
                if ((_bMascara[0] & B8) != 0)
                {
                    Compra_31 = BitConverter.ToSingle(buffer, index);
                    index += 4;
                    Debug.WriteLine("Compra: " + Compra_31);
                }
          }
            if (_bMascara.Length > 1)
            {
                // Venta Mascara B1
                if ((_bMascara[1] & B1) != 0)
                {
                    Venta_35 = BitConverter.ToSingle(buffer, index);
                    index += 4;
                    Debug.WriteLine("Venta: " + Venta_35);
                }
                // Variacionunitaria Mascara B2
                if ((_bMascara[1] & B2) != 0)
                {
                    Variacionunitaria_39 = BitConverter.ToSingle(buffer, index);
                    index += 4;
                    Debug.WriteLine("Variacion Unitaria: " + Variacionunitaria_39);
                }
                // Apertura Mascara B3
                if ((_bMascara[1] & B3) != 0)
                {
                    Apertura_43 = BitConverter.ToSingle(buffer, index);
                    index += 4;
                    Debug.WriteLine("Apertura: " + Apertura_43);
                }
                // Maximo Mascara B4
                if ((_bMascara[1] & B4) != 0)
                {
                    Maximo_47 = BitConverter.ToSingle(buffer, index);
                    index += 4;
                    Debug.WriteLine("Maximo: " + Maximo_47);
                }
                // Minimo  Mascara B5
                if ((_bMascara[1] & B5) != 0)
                {
                    Minimo_51 = BitConverter.ToSingle(buffer, index);
                    index += 4;
                    Debug.WriteLine("Minimo: " + Minimo_51);
                }

                // Prima Ponderada Mascara B6
                if ((_bMascara[1] & B6) != 0)
                {
                    PrimaPonderada_55 = BitConverter.ToSingle(buffer, index);
                    index += 4;
                    Debug.WriteLine("Prima Ponderada: " + PrimaPonderada_55);
                }

                // Variacion Unitaria Copra Mascara B7
                if ((_bMascara[1] & B7) != 0)
                {
                    Variacionunitariaprimpond_59 = BitConverter.ToSingle(buffer, index);
                    index += 4;
                    Debug.WriteLine("Variacion Unitaria Copra: " + Variacionunitariaprimpond_59);
                }

                // Cetes Referencia Mascara B8
                if ((_bMascara[1] & B8) != 0)
                {
                    Cetesreferencia_63 = BitConverter.ToSingle(buffer, index);
                    index += 4;
                    Debug.WriteLine("Cetes Referencia: " + Cetesreferencia_63);
                }
            }
            // The third byte uses only B1; with every bit of all three bytes set, the body spans
            // 35 + 32 + 10 = 77 bytes.
            if (_bMascara.Length > 2)
            {
                // Rango Cupon  Mascara B1
                if ((_bMascara[2] & B1) != 0)
                {
                    byte[] bRangocupon_67 = Util.copyByteArray(buffer, index, index + 10);
                    Rangocupon_67 = Utils.Util.getStringFromByteArray(bRangocupon_67);
                    index += 10;
                    Debug.WriteLine("Rengo Cupon: " + Rangocupon_67);
                }
            }
            Debug.IndentLevel--;
            
        }

        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian)
        {
        }

        /// <summary>
        /// Stores the buffer and marshals all of it into bondesInterno2Struct through
        /// Util.ByteArrayToStructure, with no mask involved.
        /// </summary>
        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            RawData = rawData;

            bondesInterno2Struct = Utils.Util.ByteArrayToStructure<BondesInterno2Struct>(rawData);
            fillVariablesWithStruct();
        }
        /// <summary>
        /// RawData is stored first and then handed to the walker, so the decoded fields always come
        /// from the bytes that RawData exposes.
        /// </summary>
        public void fillVariables(byte[] rawData, bool isBufferLittleEndian, ushort usTipoMercado, ushort usTipoValor, ushort usBolsa, byte[] bSimbolo, byte[] bMascara)
        {
                RawData = rawData;
                setVariablesMatchBufferEndiannes(RawData, isBufferLittleEndian, usTipoMercado, usTipoValor, usBolsa, bSimbolo, bMascara);
        }

    }
}
