using System;
using System.Diagnostics;
using Parser.Utils;

namespace Parser.DTO.DataStructs
{
    /// <summary>
    /// La clase JPMInterno.
    /// </summary>
    public class JPMInterno : StructuredData
    {
        /// <summary>
        /// El atributo que representa ala estructura de JPMInterno.
        /// </summary>
        /// <seealso cref="StructuredData"/>
        /// <seealso cref="JPMInternoStruct"/>
        public JPMInternoStruct jPMInternoStruct;
        /// <summary>
        /// Atributo que representa a la variable que contiene tipo de mercado.
        /// </summary>
        public ushort usTipoMercado;
        /// <summary>
        /// Atributo que representa a la variable que contiene tipo de valor.
        /// </summary>
        public ushort usTipoValor;
        /// <summary>
        /// Atributo que representa la variable usBolsa.
        /// </summary>
        public ushort usBolsa;
        /// <summary>
        /// Atributo de tipo cadena que representa la variable de simbolo.
        /// </summary>
        public string strSimbolo;
        /// <summary>
        /// Fecha.
        /// </summary>
        public ushort Fecha_0;
        /// <summary>
        /// Hora.
        /// </summary>
        public uint Hora_2;
        /// <summary>
        /// Compra.
        /// </summary>
        public double CompraDouble_6;
        /// <summary>
        /// Venta.
        /// </summary>
        public double VentaDouble_14;
        /// <summary>
        /// Variación unitaria.
        /// </summary>
        public double VariacionunitariaDouble_22;
        /// <summary>
        /// Stripped spread.
        /// </summary>
        public double StrippedSpread_30;
        /// <summary>
        /// Cambio del stripped spread.
        /// </summary>
        public double StrippedSpreadChangeDouble_38;
        /// <summary>
        /// YTM.
        /// </summary>
        public float YTM_46;
        /// <summary>
        /// Average life spread over treasury.
        /// </summary>
        public double AverageLifeSpreadOverTreasury_50;
        /// <summary>
        /// Spread over treasury.
        /// </summary>
        public double SpreadOverTreasury_58;
        /// <summary>
        /// País.
        /// </summary>
        public string Pais_66;
        /// <summary>
        /// YTM anterior.
        /// </summary>
        public float YTMAnterior_91;
        /// <summary>
        /// Fecha del YTM anterior.
        /// </summary>
        public ushort FechaYTMAnterior_95;
        /// <summary>
        /// Fecha de maturity.
        /// </summary>
        public ushort FechaMaturity_97;
        /// <summary>
        /// Coupon.
        /// </summary>
        public float Coupon_99;
        /// <summary>
        /// Crea un nuevo objeto, con propiedades idénticas, y retorna la referencia.
        /// </summary>
        /// <returns>Un objeto JPMInterno.</returns>
        public override StructuredData Clone()
        {
            // MemberwiseClone makes a shallow copy. Strings and RawData are shared with the
            // original, while jPMInternoStruct and the numeric fields are copied.
            return MemberwiseClone() as JPMInterno;
        }

        /// <summary>
        /// Este método llena las variables con JPMInternoStruct.
        /// </summary>
        private void fillVariablesWithStruct()
        {
            //Nada por hacer
        }

        /// <summary>
        /// Getter del la variable HeaderTotalBytes_variable.
        /// </summary>
        /// <returns>HeaderTotalBytes_variable.</returns>
        public override int getHeaderTotalBytes()
        {
            // This always returns INVALID_RESULT (-1), because HeaderTotalBytes_variable is never
            // assigned in this class.
            return HeaderTotalBytes_variable;
        }

        /// <summary>
        /// Variable para tener los bytes.
        /// </summary>
        private int HeaderTotalBytes_variable = INVALID_RESULT;

        /// <summary>
        /// Getter del la estructura de JPMInternoStruct.
        /// </summary>
        /// <returns>Un nuevo objeto de tipo JPMInterno.</returns>
        public override StructuredData getStructuredDataType()
        {
            // This returns a new empty JPMInterno, not a copy of this one.
            return new JPMInterno();
        }

        /// <summary>
        /// Getter del la estructura de StructuredDataType.JPMInterno.
        /// </summary>
        /// <returns>Un tipo de dato estructurado como JPM Interno.</returns>
        public override StructuredDataType getStructuredDataTypeEnum()
        {
            return StructuredDataType.JPMInterno;
        }

        /// <summary>
        /// Si la copia existe:
        /// usTipoMercado.
        /// usTipoValor.
        /// usBolsa.
        /// strSimbolo.
        /// Imprime en consola:
        /// Fecha.
        /// Hora.
        /// Compra.
        /// Venta.
        /// Variación unitaria.
        /// Stripped spread.
        /// Stripped spread change.
        /// YTM.
        /// Average life spread over treasury.
        /// Spread over treasury.
        /// País.
        /// YTM anterior.
        /// Fecha YTM anterior.
        /// Fecha maturity.
        /// Coupon.
        /// </summary>
        /// <param name="buffer"> variable.</param>
        /// <param name="isBufferLittleEndian"> variable.</param>
        /// <param name="_usTipoMercado"> variable.</param>
        /// <param name="_usTipoValor"> variable.</param>
        /// <param name="_usBolsa"> variable.</param>
        /// <param name="_bSimbolo"> variable.</param>
        /// <param name="_bMascara"> variable.</param>
        /// <seealso cref="getStringFromByteArray(byte[])"/>
        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian, ushort _usTipoMercado, ushort _usTipoValor, ushort _usBolsa, byte[] _bSimbolo, byte[] _bMascara)
        {
            // The layout spans up to two mask bytes. The first byte covers Fecha through YTM, and
            // the second covers the spreads, country, previous YTM, dates and coupon.
            Debug.WriteLine("----------------------------------------------------------------");
            usTipoMercado = _usTipoMercado;
            usTipoValor = _usTipoValor;
            usBolsa = _usBolsa;
            // The symbol comes from _bSimbolo, not from buffer, so reading it does not advance
            // offsetCurrent.
            strSimbolo = Util.getStringFromByteArray(_bSimbolo);
            Debug.WriteLine("-------------jpm." + usTipoMercado + "." + usTipoValor + "." + usBolsa + "." + strSimbolo + "-----------------");
            Debug.IndentLevel++;
            // offsetCurrent advances only for fields whose bit is set. The suffix in each field
            // name is its offset only when all earlier bits in both mask bytes are set. For
            // example, with only B1 and B3 set in byte 0, CompraDouble sits at offset 2, not 6.
            int offsetCurrent = 0;
            // With an empty mask no bytes are read, and all data fields keep their previous
            // values.
            if (_bMascara.Length != 0)
            {
                // The blocks run in bit order, B1 (0x01) to B8 (0x80). Moving one changes the
                // offset of everything after it.
                if ((_bMascara[0] & B1) != 0)
                {
                    // BitConverter uses the machine's byte order, and isBufferLittleEndian does
                    // not affect this read.
                    Fecha_0 = BitConverter.ToUInt16(buffer, offsetCurrent);
                    offsetCurrent += 2;//UInt16
                    Debug.WriteLine("Fecha: " + Fecha_0);
                }
                if ((_bMascara[0] & B2) != 0)
                {
                    Hora_2 = BitConverter.ToUInt32(buffer, offsetCurrent);
                    offsetCurrent += 4;//UInt32
                    Debug.WriteLine("Hora: " + Hora_2);
                }
                if ((_bMascara[0] & B3) != 0)
                {
                    // Prices, the unit change and the spreads are doubles, taking 8 bytes each.
                    // With every bit set, the five doubles span offsets 6 to 45.
                    CompraDouble_6 = BitConverter.ToDouble(buffer, offsetCurrent);
                    offsetCurrent += 8;//Double
                    Debug.WriteLine("Compra: " + CompraDouble_6);
                }
                if ((_bMascara[0] & B4) != 0)
                {
                    VentaDouble_14 = BitConverter.ToDouble(buffer, offsetCurrent);
                    offsetCurrent += 8;//Double
                    Debug.WriteLine("Venta: " + VentaDouble_14);
                }
                if ((_bMascara[0] & B5) != 0)
                {
                    VariacionunitariaDouble_22 = BitConverter.ToDouble(buffer, offsetCurrent);
                    offsetCurrent += 8;//Double
                    Debug.WriteLine("Variacion unitaria: " + VariacionunitariaDouble_22);
                }
                if ((_bMascara[0] & B6) != 0)
                {
                    StrippedSpread_30 = BitConverter.ToDouble(buffer, offsetCurrent);
                    offsetCurrent += 8;//Double
                    Debug.WriteLine("Stripped Spread: " + StrippedSpread_30);
                }
                if ((_bMascara[0] & B7) != 0)
                {
                    StrippedSpreadChangeDouble_38 = BitConverter.ToDouble(buffer, offsetCurrent);
                    offsetCurrent += 8;//Double
                    Debug.WriteLine("Stripped Spread Change: " + StrippedSpreadChangeDouble_38);
                }
                if ((_bMascara[0] & B8) != 0)
                {
                    // YTM is a 4-byte Single, unlike the doubles around it. With every bit in byte
                    // 0 set, the first mask byte accounts for 50 bytes (2 + 4 + 5×8 + 4).
                    YTM_46 = BitConverter.ToSingle(buffer, offsetCurrent);
                    offsetCurrent += 4;//Single
                    Debug.WriteLine("YTM: " + YTM_46);
                }
            }
            // This check sits outside the first-byte block, so a second mask byte is read only
            // when it exists. Its fields continue from wherever offsetCurrent stopped after byte
            // 0, not from a fixed 50.
            if (_bMascara.Length > 1)
            {
                if ((_bMascara[1] & B1) != 0)
                {
                    // With every earlier bit set this double starts at 50, matching the _50
                    // suffix.
                    AverageLifeSpreadOverTreasury_50 = BitConverter.ToDouble(buffer, offsetCurrent);
                    offsetCurrent += 8;//Double
                    Debug.WriteLine("Average Life Spread Over Treasury: " + AverageLifeSpreadOverTreasury_50);
                }
                if ((_bMascara[1] & B2) != 0)
                {
                    SpreadOverTreasury_58 = BitConverter.ToDouble(buffer, offsetCurrent);
                    offsetCurrent += 8;//Double
                    Debug.WriteLine("Spread Over Treasury: " + SpreadOverTreasury_58);
                }
                if ((_bMascara[1] & B3) != 0)
                {
                    // Pais is a fixed 25-byte text slot. The copy covers offsetCurrent to
                    // offsetCurrent + 25, and the advance below must use the same width.
                    byte[] buffer2 = Util.copyByteArray(buffer, offsetCurrent, offsetCurrent + 25);
                    Pais_66 = Util.getStringFromByteArray(buffer2);
                    offsetCurrent += 25;//ASCII no byte array
                    Debug.WriteLine("Pais: " + Pais_66);
                }
                if ((_bMascara[1] & B4) != 0)
                {
                    // Fields after Pais stop being 8-byte aligned. The 25-byte text moves
                    // YTMAnterior to offset 91 when everything earlier is present.
                    YTMAnterior_91 = BitConverter.ToSingle(buffer, offsetCurrent);
                    offsetCurrent += 4;//Single
                    Debug.WriteLine("YTM Anterior: " + YTMAnterior_91);
                }
                if ((_bMascara[1] & B5) != 0)
                {
                    FechaYTMAnterior_95 = BitConverter.ToUInt16(buffer, offsetCurrent);
                    offsetCurrent += 2;//UInt16
                    Debug.WriteLine("Fecha YTM Anterior: " + FechaYTMAnterior_95);
                }
                if ((_bMascara[1] & B6) != 0)
                {
                    FechaMaturity_97 = BitConverter.ToUInt16(buffer, offsetCurrent);
                    offsetCurrent += 2;//UInt16
                    Debug.WriteLine("Fecha Maturity: " + FechaMaturity_97);
                }
                if ((_bMascara[1] & B7) != 0)
                {
                    // With every bit in both bytes set, the last value ends at offset 103 (99 +
                    // 4). A full message therefore needs at least 103 bytes.
                    Coupon_99 = BitConverter.ToSingle(buffer, offsetCurrent);
                    offsetCurrent += 4;//Single
                    Debug.WriteLine("Coupon: " + Coupon_99);
                }

            }
            Debug.IndentLevel--;
        }

        /// <summary>
        /// Llena el SetVariablesMatchBufferEndiannes con los paramentros.
        /// </summary>
        /// <param name="buffer">El parámetro buffer.</param>
        /// <param name="isBufferLittleEndian">El parámetro booleano.</param>
        /// <seealso cref="SetVariablesMatchBufferEndiannes(byte[], bool, ushort, ushort, ushort, byte[], byte[])"/>
        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian)
        {
            //Nada por hacer
        }

        /// <summary>
        /// Llena las variables con los parámetros.
        /// </summary>
        /// <param name="rawData">El parámetro rawData.</param>
        /// <param name="isBufferLittleEndian">El parámetro booleano.</param>
        /// <seealso cref="FillVariables(byte[], bool, ushort, ushort, ushort, byte[], byte[])"/>
        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            // RawData is assigned first, so it keeps the bytes even when the struct mapping
            // throws.
            RawData = rawData;
            // This overload only maps the bytes onto JPMInternoStruct. The named fields above are
            // filled only by the overload that receives a mask.
            jPMInternoStruct = Util.ByteArrayToStructure<JPMInternoStruct>(rawData);
            fillVariablesWithStruct();
        }

        /// <summary>
        /// El atributo IsRawDataEncrypted que representa los datos bytes de forma crifrada.
        /// El atributo IsRawDataCompressed que representa los datos bytes de forma comprimida.
        /// </summary>
        public bool IsRawDataEncrypted = true, IsRawDataCompressed = false;
        /// <summary>
        /// Representa el atributo INVALID_RESULT como un resultado entero constante con valor de -1.
        /// </summary>
        public static readonly int INVALID_RESULT = -1;
        #region Bytes estáticos
        /// <summary>
        /// El atributo B1. representa al Byte como valor entero constante.
        /// El atributo B2. representa al Byte como valor entero constante.
        /// El atributo B3. representa al Byte como valor entero constante.
        /// El atributo B4. representa al Byte como valor entero constante.
        /// El atributo B5. representa al Byte como valor entero constante.
        /// El atributo B6. representa al Byte como valor entero constante.
        /// El atributo B7. representa al Byte como valor entero constante.
        /// El atributo B8. representa al Byte como valor entero constante.
        /// </summary>
        private static readonly byte B1 = 1;
        /// <summary>
        /// These are single-bit masks from 0x01 to 0x80, one per field slot in a mask byte.
        /// </summary>
        private static readonly byte B2 = 2;
        private static readonly byte B3 = 4;
        private static readonly byte B4 = 8;
        private static readonly byte B5 = 16;
        private static readonly byte B6 = 32;
        private static readonly byte B7 = 64;
        private static readonly byte B8 = 128;
        #endregion

        /// <summary>
        /// LLena las variables con los parámetros.
        /// </summary>
        /// <param name="rawData">El parámetro rawData.</param>
        /// <param name="isBufferLittleEndian">El parámetro de tipo booleano.</param>
        /// <param name="usTipoMercado">El parámetro de usTipoMercado.</param>
        /// <param name="usTipoValor">El parámetro de usTipoValor.</param>
        /// <param name="usBolsa">El parámetro de usBolsa.</param>
        /// <param name="bSimbolo">El parámetro de bSimbolo.</param>
        /// <param name="bMascara">El parámetro de bMascara.</param>
        public void fillVariables(byte[] rawData, bool isBufferLittleEndian, ushort usTipoMercado, ushort usTipoValor, ushort usBolsa, byte[] bSimbolo, byte[] bMascara)
        {
            // rawData must begin at the first present field. The method reads from offset 0 and
            // never skips a header.
            RawData = rawData;
            // A mask that announces more fields than rawData contains makes BitConverter throw
            // partway through. Fields read before the failure keep their new values.
            this.setVariablesMatchBufferEndiannes(RawData, isBufferLittleEndian, usTipoMercado, usTipoValor, usBolsa, bSimbolo, bMascara);
        }
    }
}
