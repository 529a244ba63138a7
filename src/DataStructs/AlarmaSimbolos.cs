/*
 * Decodes one symbol-alarm section from a raw buffer into public fields and records the Alarmas
 * object that owns it. The three-argument fillVariables stores the buffer, runs
 * setVariablesMatchBufferEndiannes, and only then attaches the owner. Parsing follows a single
 * cursor through several parts in order. First come a two-byte section length and a
 * length-prefixed symbol mask selecting identification, limit and time fields. A length-prefixed
 * field mask of up to five bytes then selects quote, volume, dollar-price and description fields.
 * A set cash-bid bit marks the record as dollar data, which changes the type reported by
 * getStructuredDataTypeEnum.
 */
using System;
using Parser.Utils;
using System.Dynamic;
using System.Xml.Serialization;

namespace Parser.DTO.DataStructs
{
    /// <summary>
    /// The prefix of each wire field gives its width as read: us is two bytes, ul is four, f is a
    /// four-byte float, d is an eight-byte double, and uc/sz are raw byte arrays.
    /// </summary>
    public class AlarmaSimbolos : StructuredData
    {
        public static readonly int INVALID_RESULT = -1;

        /// <summary>
        /// This class assigns it only in its initializer, so getHeaderTotalBytes returns
        /// INVALID_RESULT, which is -1.
        /// </summary>
        int HeaderTotalBytes_variable = INVALID_RESULT;


        public bool IsRawDataEncrypted = true;

        public bool IsRawDataCompressed = false;

        /// <summary>
        /// Starts false. The parser only ever sets it to true, so parsing the same instance again
        /// does not clear it.
        /// </summary>
        public bool isDolar = false;

        public AlarmasStruct alarmaSimbolosStruct;
        
        /// <summary>
        /// The owning alarm, set by the three-argument fillVariables once parsing has finished.
        /// </summary>
        public Alarmas Alarma;

        /// <summary>
        /// Read from offset 0. The parser advances by masks and field widths, not by this length.
        /// </summary>
        public ushort usLongitudSeccionSimbolos;

        /// <summary>
        /// One-byte count n of symbol-mask bytes, followed by those n bytes in szMaskSimbols. Only
        /// the first two are tested.
        /// </summary>
        public byte[] ucTamMaskSimbols;
        public byte[] szMaskSimbols;

        public ushort usIDCampoAlarmable;
        public ushort usTipoMercado;
        public ushort usTipoValor;
        public ushort usBolsa;
        public ushort usLongitudszSimbolo;
        public byte[] szSimbolo;
        public ushort usTipoInstrumento;
        public ushort usLongitudszIDEspecial;
        public byte[] szIDEspecial;
        public double dLimiteInf;
        public double dLimiteSup;
        public ushort usFecha;
        public uint ulHora_ms;
        /// <summary>
        /// A four-byte float and a two-byte date, selected by bits B4 and B5 of the second
        /// symbol-mask byte.
        /// </summary>
        public float fUHA;
        public ushort usFechaUHA;
        /// <summary>
        /// One-byte count m of field-mask bytes, then the m bytes themselves. Up to the first five
        /// are tested.
        /// </summary>
        public byte[] ucTamMascara;
        public byte[] szMascaraCampos;

        public float fUltimoPrecioValor;
        public float fCierrePrecioValor;
        /// <summary>
        /// This is an eight-byte double among four-byte floats, so the cursor moves 8 when it is
        /// present.
        /// </summary>
        public double dVolumenAc;

        public float fPrecioCompra;
        /// <summary>
        /// Volumes are four-byte unsigned integers.
        /// </summary>
        public uint ulVolumenCompra;
        public float fPrecioVenta;
        public uint ulVolumenVenta;
        public uint ulVolumenHecho;

        public float fMax12Meses;
        public float fMin12Meses;
        public float fVarUnitaria;
        public float fVarPorcentual;
        public float fApertura;
        public float fMaximo;
        public float fMinimo;
        public float fStrikePrice;
        public float fYTM;
        /// <summary>
        /// Two-byte length prefix for szDescripcion, which is the last field the parser can read.
        /// </summary>
        public ushort usLongitud;
        public byte[] szDescripcion;


        public float fPrecioCompraCash;
        public float fPrecioCompraAnteriorCash;
        public float fPrecioVentaCash;
        public float fPrecioVentaAnteriorCash;
        public float fSpreadCash;

        public float fPrecioCompra24Hrs;
        public float fPrecioCompraAnterior24Hrs;
        public float fPrecioVenta24Hrs;
        public float fPrecioVentaAnterior24Hrs;
        public float fSpread24Hrs;

        public float fPrecioCompra48Hrs;
        public float fPrecioCompraAnterior48Hrs;
        public float fPrecioVenta48Hrs;
        public float fPrecioVentaAnterior48Hrs;
        public float fSpread48Hrs;

        public float fMaxPrecioVenta48Hrs;
        public float fMinPrecioVenta48Hrs;
        // Mascaras.
        private static readonly byte B1 = 1;
        private static readonly byte B2 = 2;
        private static readonly byte B3 = 4;
        private static readonly byte B4 = 8;

        private static readonly byte B5 = 16;
        private static readonly byte B6 = 32;
        private static readonly byte B7 = 64;
        private static readonly byte B8 = 128;

        /// <summary>
        /// Shallow copy: the clone shares byte arrays and the Alarma reference with the original.
        /// </summary>
        public override StructuredData Clone()
        {
            return this.MemberwiseClone() as AlarmaSimbolos;
        }

        private void fillVariablesWithStruct()
        {
        }

        /// <summary>
        /// get's the totalbytes variable
        /// </summary>
        /// <returns>total bytes</returns>
        public override int getHeaderTotalBytes()
        {
            return HeaderTotalBytes_variable;
        }

        public override StructuredData getStructuredDataType()
        {
            // Returns a new, unfilled instance, not a copy of this one.
            return new AlarmaSimbolos();
        }

        /// <summary>
        /// get structured data type enum of this class, it's used in deep clone of objects
        /// </summary>
        /// <returns></returns>
        public override StructuredDataType getStructuredDataTypeEnum()
        {
            // The result depends on a parse having run. It is AlarmaDolar once the cash-bid bit
            // has been seen, and AlarmaSimbolos otherwise.
            if (isDolar)
                return StructuredDataType.AlarmaDolar;
            return StructuredDataType.AlarmaSimbolos;
        }

        /// <summary>
        /// Cursor i advances by the width of each field actually read. The bit tests must therefore
        /// follow the wire order exactly; one missing or misordered check shifts every later read.
        /// Values come from BitConverter in the host's byte order, and a read past the buffer's end
        /// throws. Fields whose bits are clear are left untouched.
        /// </summary>
        void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian)
        {
            int i = 0;
            usLongitudSeccionSimbolos = BitConverter.ToUInt16(buffer, i);
            i = i + 2;
            // The symbol-mask length byte sits at offset 2, and the mask bytes start at offset 3.
            ucTamMaskSimbols = Util.copyByteArray(buffer, i, i + 1);
            i++;
            szMaskSimbols = Util.copyByteArray(buffer, i, i + ucTamMaskSimbols[0]);
            // The cursor skips every mask byte, including untested ones, and lands on the first
            // data field.
            i = i + ucTamMaskSimbols[0];
            if (szMaskSimbols.Length > 0)
            {
                if ((szMaskSimbols[0] & B1) != 0)
                {
                    usIDCampoAlarmable = BitConverter.ToUInt16(buffer, i);
                    i = i + 2;
                }

                if ((szMaskSimbols[0] & B2) != 0)
                {
                    usTipoMercado = BitConverter.ToUInt16(buffer, i);
                    i = i + 2;
                }

                if ((szMaskSimbols[0] & B3) != 0)
                {
                    usTipoValor = BitConverter.ToUInt16(buffer, i);
                    i = i + 2;
                }

                if ((szMaskSimbols[0] & B4) != 0)
                {
                    usBolsa = BitConverter.ToUInt16(buffer, i);
                    i = i + 2;
                }

                // Length-prefixed symbol: two length bytes, then that many raw bytes, for a total
                // advance of length + 2.
                if ((szMaskSimbols[0] & B5) != 0)
                {
                    usLongitudszSimbolo = BitConverter.ToUInt16(buffer, i);
                    i = i + 2;
                    szSimbolo = Util.copyByteArray(buffer, i, i + usLongitudszSimbolo);
                    i = i + usLongitudszSimbolo;
                }
                if ((szMaskSimbols[0] & B6) != 0)
                {
                    usTipoInstrumento = BitConverter.ToUInt16(buffer, i);
                    i = i + 2;
                }
                if ((szMaskSimbols[0] & B7) != 0)
                {
                    // Same length-prefixed layout as the symbol.
                    usLongitudszIDEspecial = BitConverter.ToUInt16(buffer, i);
                    i = i + 2;
                    szIDEspecial = Util.copyByteArray(buffer, i, i + usLongitudszIDEspecial);
                    i = i + usLongitudszIDEspecial;
                }
                if ((szMaskSimbols[0] & B8) != 0)
                {
                    dLimiteInf = BitConverter.ToDouble(buffer, i);
                    i = i + 8;
                }
            }

            // Byte 1 of the symbol mask uses bits B1 to B5: upper limit (8 bytes), date (2), time
            // (4), fUHA (4) and usFechaUHA (2). Bits B6 to B8 are not read.
            if (szMaskSimbols.Length > 1)
            {
                if ((szMaskSimbols[1] & B1) != 0)
                {
                    dLimiteSup = BitConverter.ToDouble(buffer, i);
                    i = i + 8;
                }
                if ((szMaskSimbols[1] & B2) != 0)
                {
                    usFecha = BitConverter.ToUInt16(buffer, i);
                    i = i + 2;
                }
                if ((szMaskSimbols[1] & B3) != 0)
                {
                    ulHora_ms = BitConverter.ToUInt32(buffer, i);
                    i = i + 4;
                }
                if ((szMaskSimbols[1] & B4) != 0)
                {
                    fUHA = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                }
                if ((szMaskSimbols[1] & B5) != 0)
                {
                    usFechaUHA = BitConverter.ToUInt16(buffer, i);
                    i = i + 2;
                }
            }

            // The field-mask length byte follows immediately after the last symbol field read.
            ucTamMascara = Util.copyByteArray(buffer, i, i + 1);
            i++;
            szMascaraCampos = Util.copyByteArray(buffer, i, i + ucTamMascara[0]);
            i = i + ucTamMascara[0];
            // Field widths in byte 0 are mixed. For example, 0x05 reads fUltimoPrecioValor (4
            // bytes) and dVolumenAc (8 bytes), moving the cursor 12.
            if (szMascaraCampos.Length > 0)
            {
                if ((szMascaraCampos[0] & B1) != 0)
                {
                    fUltimoPrecioValor = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                }
                if ((szMascaraCampos[0] & B2) != 0)
                {
                    fCierrePrecioValor = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                }
                if ((szMascaraCampos[0] & B3) != 0)
                {
                    dVolumenAc = BitConverter.ToDouble(buffer, i);
                    i = i + 8;
                }
                if ((szMascaraCampos[0] & B4) != 0)
                {
                    fPrecioCompra = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                }
                if ((szMascaraCampos[0] & B5) != 0)
                {
                    ulVolumenCompra = BitConverter.ToUInt32(buffer, i);
                    i = i + 4;
                }
                if ((szMascaraCampos[0] & B6) != 0)
                {
                    fPrecioVenta = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                }
                if ((szMascaraCampos[0] & B7) != 0)
                {
                    ulVolumenVenta = BitConverter.ToUInt32(buffer, i);
                    i = i + 4;
                }
                if ((szMascaraCampos[0] & B8) != 0)
                {
                    ulVolumenHecho = BitConverter.ToUInt32(buffer, i);
                    i = i + 4;
                }
            }
            // Byte 1 holds the 12-month range and the two variations, and then the first cash
            // prices starting at bit B6.
            if (szMascaraCampos.Length > 1)
            {
                if ((szMascaraCampos[1] & B1) != 0)
                {
                    fMax12Meses = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                }
                if ((szMascaraCampos[1] & B2) != 0)
                {
                    fMin12Meses = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                }
                if ((szMascaraCampos[1] & B3) != 0)
                {
                    fVarUnitaria = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                }
                if ((szMascaraCampos[1] & B4) != 0)
                {
                    fVarPorcentual = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                }
                if ((szMascaraCampos[1] & B6) != 0)
                {
                    // The cash-bid bit alone decides the dollar flag. The flag is set before the
                    // value is read, so it stays set even if the read then throws.
                    isDolar = true;
                    fPrecioCompraCash = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                }
                if ((szMascaraCampos[1] & B7) != 0)
                {
                    fPrecioCompraAnteriorCash = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                }
                if ((szMascaraCampos[1] & B8) != 0)
                {
                    fPrecioVentaCash = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                }
            }
            // Byte 2 continues the dollar prices: the remaining cash values, all five 24-hour
            // values, and the 48-hour bid. Each is a four-byte float.
            if (szMascaraCampos.Length > 2)
            {
                if ((szMascaraCampos[2] & B1) != 0)
                {
                    fPrecioVentaAnteriorCash = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                }
                if ((szMascaraCampos[2] & B2) != 0)
                {
                    fSpreadCash = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                }
                if ((szMascaraCampos[2] & B3) != 0)
                {
                    fPrecioCompra24Hrs = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                }
                if ((szMascaraCampos[2] & B4) != 0)
                {
                    fPrecioCompraAnterior24Hrs = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                }
                if ((szMascaraCampos[2] & B5) != 0)
                {
                    fPrecioVenta24Hrs = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                }
                if ((szMascaraCampos[2] & B6) != 0)
                {
                    fPrecioVentaAnterior24Hrs = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                }
                if ((szMascaraCampos[2] & B7) != 0)
                {
                    fSpread24Hrs = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                }
                if ((szMascaraCampos[2] & B8) != 0)
                {
                    fPrecioCompra48Hrs = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                }
            }
            // Byte 3 finishes the 48-hour values and then reads fApertura and fMaximo. All are
            // four-byte floats.
            if (szMascaraCampos.Length > 3)
            {
                if ((szMascaraCampos[3] & B1) != 0)
                {
                    fPrecioCompraAnterior48Hrs = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                }
                if ((szMascaraCampos[3] & B2) != 0)
                {
                    fPrecioVenta48Hrs = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                }
                if ((szMascaraCampos[3] & B3) != 0)
                {
                    fPrecioVentaAnterior48Hrs = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                }
                if ((szMascaraCampos[3] & B4) != 0)
                {
                    fSpread48Hrs = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                }
                if ((szMascaraCampos[3] & B5) != 0)
                {
                    fMaxPrecioVenta48Hrs = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                }
                if ((szMascaraCampos[3] & B6) != 0)
                {
                    fMinPrecioVenta48Hrs = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                }
                if ((szMascaraCampos[3] & B7) != 0)
                {
                    fApertura = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                }
                if ((szMascaraCampos[3] & B8) != 0)
                {
                    fMaximo = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                }
            }
            // Byte 4 ends the record: fMinimo, fStrikePrice and fYTM, then the length-prefixed
            // description.
            if (szMascaraCampos.Length > 4)
            {
                if ((szMascaraCampos[4] & B1) != 0)
                {
                    fMinimo = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                }
                if ((szMascaraCampos[4] & B2) != 0)
                {
                    fStrikePrice = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                }
                if ((szMascaraCampos[4] & B3) != 0)
                {
                    fYTM = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                }
                if ((szMascaraCampos[4] & B4) != 0)
                {
                    // For example, a description length of 10 reads 10 bytes and moves the cursor
                    // 12 in total.
                    usLongitud = BitConverter.ToUInt16(buffer, i);
                    i = i + 2;
                    szDescripcion = Util.copyByteArray(buffer, i, i + usLongitud);
                    i = i + usLongitud;
                }
            }
        }

        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
        }

        /// <summary>
        /// fills the variables contained in this class using the setVariablesMatchBufferEndiannes function and keeps the owning alarm
        /// </summary>
        /// <param name="rawData">the buffer containing the raw data</param>
        /// <param name="isBufferLittleEndian"></param>
        /// <param name="alarma"></param>
        public void fillVariables(byte[] rawData, bool isBufferLittleEndian, Alarmas alarma)
        {
            // RawData is assigned first and is the buffer that gets parsed.
            RawData = rawData;

            setVariablesMatchBufferEndiannes(RawData, isBufferLittleEndian);

            // Assigned after parsing, so an exception during parsing leaves the previous Alarma in
            // place.
            Alarma = alarma;
        }
    }
}
