/*
 * Decodes one dollar-alarm section from a raw byte buffer into public fields. fillVariables stores
 * the buffer in RawData and passes it to setVariablesMatchBufferEndiannes, which reads the buffer
 * with a single cursor. The section starts with a two-byte length. Next comes a length-prefixed
 * symbol mask whose bits select the identification and limit fields that follow. A second
 * length-prefixed mask then selects which cash, 24-hour and 48-hour price floats follow. Only
 * fields whose bits are set are assigned, so every other field keeps whatever value it already
 * held. The remaining overrides give the StructuredData base its clone, its blank-instance
 * factory, its type tag and its header-size answer.
 */
using System;
using Parser.Utils;
using System.Diagnostics;
using System.Dynamic;
using System.Xml.Serialization;

namespace Parser.DTO.DataStructs
{
    /// <summary>
    /// The prefix of each wire field gives its width as the parser reads it: us is two bytes, ul is
    /// four, f is a four-byte float, d is an eight-byte double, and uc/sz are raw byte arrays.
    /// </summary>
    public class AlarmaDolar : StructuredData
    {
        /// <summary>
        /// Sentinel value -1, meaning a header size has not been set.
        /// </summary>
        public static readonly int INVALID_RESULT = -1;

        /// <summary>
        /// This class assigns it only in its initializer, so getHeaderTotalBytes returns
        /// INVALID_RESULT.
        /// </summary>
        int HeaderTotalBytes_variable = INVALID_RESULT;


        public bool IsRawDataEncrypted = true;

        public bool IsRawDataCompressed = false;


        public BonosPIPSAStruct bonosPIPSAStruct;

        /// <summary>
        /// Read first, from offset 0, and logged. The parser moves through the buffer by the masks
        /// and field widths, not by this value.
        /// </summary>
        public ushort usLongitudSeccionDolar;

        /// <summary>
        /// One-byte array whose single byte is the count n of symbol-mask bytes that follow.
        /// szMaskSimbols holds those n bytes, and only the first two are tested bit by bit.
        /// </summary>
        public byte[] ucTamMaskSimbols;
        public byte[] szMaskSimbols;

        public ushort usIDCampoAlarmable;
        public ushort usTipoMercado;
        public ushort usTipoValor;
        public ushort usBolsa;
        public ushort usLongitudSimbolo;
        public byte[] szSimbolo;
        public ushort usTipoInstrumento;
        public ushort usLongitudIDEspecial;
        public byte[] szIDEspecial;
        public double dLimiteInf;
        public double dLimiteSup;
        public ushort usFecha;
        public uint ulHora_ms;

        /// <summary>
        /// Same pattern as the symbol mask: a one-byte count m, then m field-mask bytes in
        /// szMascaraCampos. Only the first two of those bytes are tested.
        /// </summary>
        public byte[] ucTamMascara;
        public byte[] szMascaraCampos;

        /// <summary>
        /// These floats are filled only from the field mask. Each one present takes four bytes on
        /// the wire.
        /// </summary>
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
        /// <summary>
        /// These are single-bit values from 1 to 128. B1 tests the lowest bit, and within each mask
        /// byte the fields are read from the lowest bit to the highest, matching their order in the
        /// buffer.
        /// </summary>
        private static readonly byte B2 = 2;
        private static readonly byte B3 = 4;
        private static readonly byte B4 = 8;
        private static readonly byte B5 = 16;
        private static readonly byte B6 = 32;
        private static readonly byte B7 = 64;
        private static readonly byte B8 = 128;


        /// <summary>
        /// MemberwiseClone makes a shallow copy. Numeric fields are duplicated, but the clone
        /// shares every byte array, such as szSimbolo and the masks, with the original.
        /// </summary>
        public override StructuredData Clone()
        {
            return this.MemberwiseClone() as AlarmaDolar;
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

        /// <summary>
        /// Returns a new, unfilled instance of this class, not a copy of this one.
        /// </summary>
        public override StructuredData getStructuredDataType()
        {
            return new AlarmaDolar();
        }

        /// <summary>
        /// get structured data type enum of this class, it's used in deep clone of objects
        /// </summary>
        /// <returns></returns>
        public override StructuredDataType getStructuredDataTypeEnum()
        {
            // Tags this record with the Alarmas enum value.
            return StructuredDataType.Alarmas;
        }

        /// <summary>
        /// Cursor i advances by the width of each field actually read. The order of the bit tests
        /// must therefore match the order of the fields on the wire; dropping or reordering one
        /// check shifts every later read. Values come from BitConverter in the host's byte order,
        /// and it throws if a read runs past the end of the buffer. Example: mask length 2 with
        /// bytes 0x11 and 0x00 puts the cursor at 5. B1 reads two bytes at 5. B5 reads a symbol
        /// length of 4 at 7 and the symbol at 9 to 12, leaving the field-mask length at 13.
        /// </summary>
        void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian)
        {
            Debug.WriteLine("------------------------Alrma-Dolar-----------------------------");
            // Indents the trace lines for this section. The matching decrement at the end of the
            // method restores the level.
            Debug.IndentLevel = Debug.IndentLevel + 1;
            int i = 0;
            usLongitudSeccionDolar = BitConverter.ToUInt16(buffer, i);
            i = i + 2;
            Debug.WriteLine("usLongitudSeccionDolar: " + usLongitudSeccionDolar);
            // One byte at offset 2 gives the symbol-mask length n.
            ucTamMaskSimbols = Util.copyByteArray(buffer, i, i + 1);
            i++;
            Debug.WriteLine("ucTamMaskSimbols: " + Util.getStringFromByteArray(ucTamMaskSimbols));
            // When this copy is empty, both symbol-mask blocks below are skipped and the
            // field-mask length is read immediately.
            szMaskSimbols = Util.copyByteArray(buffer, i, i + ucTamMaskSimbols[0]);
            // The cursor steps over all n mask bytes, even those never examined, so it lands on
            // the first data field.
            i = i + ucTamMaskSimbols[0];
            // Byte 0 of the symbol mask covers eight identification fields in fixed order. Each
            // set bit consumes that field's width: two bytes for the codes, a length prefix plus
            // text for the symbol and special ID, and eight bytes for the lower limit.
            if (szMaskSimbols.Length > 0)
            {
                if ((szMaskSimbols[0] & B1) != 0)
                {
                    usIDCampoAlarmable = BitConverter.ToUInt16(buffer, i);
                    i = i + 2;
                    Debug.WriteLine("usIDCampoAlarmable: " + usIDCampoAlarmable);
                }

                if ((szMaskSimbols[0] & B2) != 0)
                {
                    usTipoMercado = BitConverter.ToUInt16(buffer, i);
                    i = i + 2;
                    Debug.WriteLine("usTipoMercado: " + usTipoMercado);
                }

                if ((szMaskSimbols[0] & B3) != 0)
                {
                    usTipoValor = BitConverter.ToUInt16(buffer, i);
                    i = i + 2;
                    Debug.WriteLine("usTipoValor: " + usTipoValor);
                }

                if ((szMaskSimbols[0] & B4) != 0)
                {
                    usBolsa = BitConverter.ToUInt16(buffer, i);
                    i = i + 2;
                    Debug.WriteLine("usBolsa: " + usBolsa);
                }

                if ((szMaskSimbols[0] & B5) != 0)
                {
                    // Length-prefixed field: two bytes give the length L, then L raw bytes follow,
                    // so the cursor moves L + 2 in total. For example, L = 4 moves it 6.
                    usLongitudSimbolo = BitConverter.ToUInt16(buffer, i);
                    i = i + 2;
                    Debug.WriteLine("usLongitudSimbolo: " + usLongitudSimbolo);
                    szSimbolo = Util.copyByteArray(buffer, i, i + usLongitudSimbolo);
                    i = i + usLongitudSimbolo;
                    Debug.WriteLine("szSimbolo: " + Util.getStringFromByteArray(szSimbolo));
                }
                if ((szMaskSimbols[0] & B6) != 0)
                {
                    usTipoInstrumento = BitConverter.ToUInt16(buffer, i);
                    i = i + 2;
                    Debug.WriteLine("usTipoInstrumento: " + usTipoInstrumento);
                }
                if ((szMaskSimbols[0] & B7) != 0)
                {
                    // Same length-prefixed layout as the symbol: two length bytes, then that many
                    // bytes of special ID.
                    usLongitudIDEspecial = BitConverter.ToUInt16(buffer, i);
                    i = i + 2;
                    Debug.WriteLine("usLongitudIDEspecial: " + usLongitudIDEspecial);

                    szIDEspecial = Util.copyByteArray(buffer, i, i + usLongitudIDEspecial);
                    i = i + usLongitudIDEspecial;
                    Debug.WriteLine("szIDEspecial: " + Util.getStringFromByteArray(szIDEspecial));
                }
                if ((szMaskSimbols[0] & B8) != 0)
                {
                    // The lower limit is an eight-byte double, so the cursor moves by 8.
                    dLimiteInf = BitConverter.ToDouble(buffer, i);
                    i = i + 8;
                    Debug.WriteLine("dLimiteInf: " + dLimiteInf);
                }
            }

            // Byte 1 of the symbol mask selects only three fields here: the upper limit (8 bytes),
            // the date (2) and the millisecond time (4). Its higher bits are not read.
            if (szMaskSimbols.Length > 1)
            {
                if ((szMaskSimbols[1] & B1) != 0)
                {
                    dLimiteSup = BitConverter.ToDouble(buffer, i);
                    i = i + 8;
                    Debug.WriteLine("dLimiteSup: " + dLimiteSup);
                }
                if ((szMaskSimbols[1] & B2) != 0)
                {
                    usFecha = BitConverter.ToUInt16(buffer, i);
                    i = i + 2;
                    Debug.WriteLine("usFecha: " + usFecha);
                }
                if ((szMaskSimbols[1] & B3) != 0)
                {
                    ulHora_ms = BitConverter.ToUInt32(buffer, i);
                    i = i + 4;
                    Debug.WriteLine("ulHora_ms: " + ulHora_ms);
                }
            }

            // The field-mask length byte sits wherever the symbol fields ended, so its position
            // depends on every bit tested above.
            ucTamMascara = Util.copyByteArray(buffer, i, i + 1);
            i++;
            szMascaraCampos = Util.copyByteArray(buffer, i, i + ucTamMascara[0]);
            i = i + ucTamMascara[0];
            // Each set bit in byte 0 of the field mask adds one four-byte float, so a byte with k
            // bits set advances the cursor by 4k. For example, 0x07 reads the cash bid, the
            // previous cash bid and the cash ask, and moves 12 bytes.
            if (szMascaraCampos.Length > 0)
            {
                if ((szMascaraCampos[0] & B1) != 0)
                {
                    fPrecioCompraCash = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                    Debug.WriteLine("fPrecioCompraCash: " + fPrecioCompraCash);
                }
                if ((szMascaraCampos[0] & B2) != 0)
                {
                    fPrecioCompraAnteriorCash = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                    Debug.WriteLine("fPrecioCompraAnteriorCash: " + fPrecioCompraAnteriorCash);
                }
                if ((szMascaraCampos[0] & B3) != 0)
                {
                    fPrecioVentaCash = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                    Debug.WriteLine("fPrecioVentaCash: " + fPrecioVentaCash);
                }
                if ((szMascaraCampos[0] & B4) != 0)
                {
                    fPrecioVentaAnteriorCash = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                    Debug.WriteLine("fPrecioVentaAnteriorCash: " + fPrecioVentaAnteriorCash);
                }
                if ((szMascaraCampos[0] & B5) != 0)
                {
                    fSpreadCash = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                    Debug.WriteLine("fSpreadCash: " + fSpreadCash);
                }
                if ((szMascaraCampos[0] & B6) != 0)
                {
                    fPrecioCompra24Hrs = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                    Debug.WriteLine("fPrecioCompra24Hrs: " + fPrecioCompra24Hrs);
                }
                if ((szMascaraCampos[0] & B7) != 0)
                {
                    fPrecioCompraAnterior24Hrs = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                    Debug.WriteLine("fPrecioCompraAnterior24Hrs: " + fPrecioCompraAnterior24Hrs);
                }
                if ((szMascaraCampos[0] & B8) != 0)
                {
                    fPrecioVentaAnterior24Hrs = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                    Debug.WriteLine("fPrecioVentaAnterior24Hrs: " + fPrecioVentaAnterior24Hrs);
                }
            }

            // Byte 1 selects the 24-hour spread, the 48-hour prices and the 48-hour ask range.
            // These are all floats, four bytes per set bit.
            if (szMascaraCampos.Length > 1)
            {
                if ((szMascaraCampos[1] & B1) != 0)
                {
                    fSpread24Hrs = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                    Debug.WriteLine("fSpread24Hrs: " + fSpread24Hrs);
                }
                if ((szMascaraCampos[1] & B2) != 0)
                {
                    fPrecioCompra48Hrs = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                    Debug.WriteLine("fPrecioCompra48Hrs: " + fPrecioCompra48Hrs);
                }
                if ((szMascaraCampos[1] & B3) != 0)
                {
                    fPrecioCompraAnterior48Hrs = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                    Debug.WriteLine("fPrecioCompraAnterior48Hrs: " + fPrecioCompraAnterior48Hrs);
                }
                if ((szMascaraCampos[1] & B4) != 0)
                {
                    fPrecioVenta48Hrs = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                    Debug.WriteLine("fPrecioVenta48Hrs: " + fPrecioVenta48Hrs);
                }
                if ((szMascaraCampos[1] & B5) != 0)
                {
                    fPrecioVentaAnterior48Hrs = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                    Debug.WriteLine("fPrecioVentaAnterior48Hrs: " + fPrecioVentaAnterior48Hrs);
                }
                if ((szMascaraCampos[1] & B6) != 0)
                {
                    fSpread48Hrs = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                    Debug.WriteLine("fSpread48Hrs: " + fSpread48Hrs);
                }
                if ((szMascaraCampos[1] & B7) != 0)
                {
                    fMaxPrecioVenta48Hrs = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                    Debug.WriteLine("fMaxPrecioVenta48Hrs: " + fMaxPrecioVenta48Hrs);
                }
                if ((szMascaraCampos[1] & B8) != 0)
                {
                    fMinPrecioVenta48Hrs = BitConverter.ToSingle(buffer, i);
                    i = i + 4;
                    Debug.WriteLine("fMinPrecioVenta48Hrs: " + fMinPrecioVenta48Hrs);
                }
            }
            Debug.IndentLevel = Debug.IndentLevel - 1;
        }

        /// <summary>
        /// fills the variables contained in this class using the setVariablesMatchBufferEndiannes function
        /// </summary>
        /// <param name="rawData">the buffer containing the raw data</param>
        /// <param name="isBufferLittleEndian"></param>
        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            // RawData is assigned before parsing and is the exact buffer that gets parsed.
            RawData = rawData;

            // An exception from the parser propagates to the caller. Fields assigned before the
            // failing read keep their new values.
            setVariablesMatchBufferEndiannes(RawData, isBufferLittleEndian);
        }
    }
}
