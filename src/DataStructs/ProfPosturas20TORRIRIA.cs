/*
 * Unpacks a bitmask-selected record (date, time, action, side and status bytes, then twenty
 * Precio, NumOrdenes and VolAcumulado groups) from a byte buffer into public fields. The
 * seven-argument fillVariables keeps the buffer as RawData and passes it, together with
 * caller-supplied market, value type, exchange, symbol bytes and mask, to the masked
 * setVariablesMatchBufferEndiannes, which reads each flagged field at a running offset. The offset
 * reached at the end becomes the byte count from getHeaderTotalBytes; until then it is -1, taken
 * from ProfPosturas20.INVALID_RESULT. The type reports the TORRIRIAProfPosturas20 enum tag, the
 * same value ProfPosturas20 reports.
 */
using Parser.Utils;
using System;

namespace Parser.DTO.DataStructs
{
    /// <summary>
    /// Public-field container filled by a mask-driven decode; bits left clear do not reset their
    /// fields, so a reused instance can carry values from a previous buffer.
    /// </summary>
    public class ProfPosturas20TORRIRIA : StructuredData
    {
        //----------------------------------------------------------------------
        // TORRIRIA Logic:
        //----------------------------------------------------------------------
        private int HeaderTotalBytes_variable = ProfPosturas20.INVALID_RESULT;

        //----------------------------------------------------------------------
        public static readonly int INVALID_RESULT = -1;

        /// <summary>
        /// Bit weights 1 to 128; each mask byte is tested from B1 upward, matching the order fields
        /// appear in the buffer.
        /// </summary>
        private static readonly byte B1 = 1;
        private static readonly byte B2 = 2;
        private static readonly byte B3 = 4;
        private static readonly byte B4 = 8;

        private static readonly byte B5 = 16;
        private static readonly byte B6 = 32;
        private static readonly byte B7 = 64;
        private static readonly byte B8 = 128;

        //----------------------------------------------------------------------
        public ProfPosturas20Struct ProfPosturasStruct;

        /// <summary>
        /// Taken verbatim from the fillVariables arguments; the buffer holds none of these.
        /// </summary>
        public ushort usTipoMercado;
        public ushort usTipoValor;
        public ushort usBolsa;
        public string strSimbolo;

        /// <summary>
        /// Sixty-five buffer fields, read in declaration order when flagged: Fecha, Hora, Accion,
        /// Lado, EstadoEmision, then twenty groups of Precio, NumOrdenes and VolAcumulado.
        /// </summary>
        public ushort Fecha;
        public uint Hora;
        public ushort Accion;
        /// <summary>
        /// Lado and EstadoEmision keep the raw byte as a one-byte array.
        /// </summary>
        public byte[] Lado;
        public byte[] EstadoEmision;
        public double Precio1;
        public ushort NumOrdenes1;
        /// <summary>
        /// Each VolAcumulado is filled from a 4-byte unsigned read, so the layout reserves 4 bytes
        /// per flagged VolAcumulado despite the 64-bit field.
        /// </summary>
        public ulong VolAcumulado1;
        public double Precio2;
        public ushort NumOrdenes2;
        public ulong VolAcumulado2;
        public double Precio3;
        public ushort NumOrdenes3;
        public ulong VolAcumulado3;
        public double Precio4;
        public ushort NumOrdenes4;
        public ulong VolAcumulado4;
        public double Precio5;
        public ushort NumOrdenes5;
        public ulong VolAcumulado5;
        public double Precio6;
        public ushort NumOrdenes6;
        public ulong VolAcumulado6;
        public double Precio7;
        public ushort NumOrdenes7;
        public ulong VolAcumulado7;
        public double Precio8;
        public ushort NumOrdenes8;
        public ulong VolAcumulado8;
        public double Precio9;
        public ushort NumOrdenes9;
        public ulong VolAcumulado9;
        public double Precio10;
        public ushort NumOrdenes10;
        public ulong VolAcumulado10;

        public double Precio11;
        public ushort NumOrdenes11;
        public ulong VolAcumulado11;
        public double Precio12;
        public ushort NumOrdenes12;
        public ulong VolAcumulado12;
        public double Precio13;
        public ushort NumOrdenes13;
        public ulong VolAcumulado13;
        public double Precio14;
        public ushort NumOrdenes14;
        public ulong VolAcumulado14;
        public double Precio15;
        public ushort NumOrdenes15;
        public ulong VolAcumulado15;
        public double Precio16;
        public ushort NumOrdenes16;
        public ulong VolAcumulado16;
        public double Precio17;
        public ushort NumOrdenes17;
        public ulong VolAcumulado17;
        public double Precio18;
        public ushort NumOrdenes18;
        public ulong VolAcumulado18;

        public double Precio19;
        public ushort NumOrdenes19;
        public ulong VolAcumulado19;
        public double Precio20;
        public ushort NumOrdenes20;
        public ulong VolAcumulado20;

        public string strEstadoEmision;

        //----------------------------------------------------------------------
        public override StructuredData Clone()
        {
            // Shallow copy: the arrays RawData, Lado and EstadoEmision are shared between clone
            // and original, not duplicated.
            return this.MemberwiseClone() as ProfPosturas20TORRIRIA;
        }

        private void fillVariablesWithStruct()
        {
        }

        //----------------------------------------------------------------------
        public override int getHeaderTotalBytes()
        {
            // Byte count of the last completed masked decode, or -1 before any; a decode that
            // throws leaves the earlier count.
            return this.HeaderTotalBytes_variable;
        }

        public override StructuredData getStructuredDataType()
        {
            return new DTO.DataStructs.ProfPosturas20();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            // Same tag that ProfPosturas20 returns, so code switching on this enum cannot tell the
            // two classes apart.
            return DataStructs.StructuredDataType.TORRIRIAProfPosturas20;
        }

        private string TrimFromZero(string input)
        {
            // Keeps only the text before the first NUL: "XY\0Z" yields "XY", a string without NUL
            // is unchanged, "\0..." yields "".
            int i = input.IndexOf('\0');
            if (i < 0) return input;
            else return input.Substring(0, i);
        }

        /// <summary>
        /// Reads fields strictly in mask order, advancing offset i by each flagged field's width;
        /// absent mask bytes mean no fields from that byte. Example mask {0x00, 0x07}: byte 0 reads
        /// nothing, then Precio2 comes from bytes 0-7, NumOrdenes2 from 8-9, VolAcumulado2 from
        /// 10-13, giving a count of 14.
        /// </summary>
        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian, ushort _usTipoMercado, ushort _usTipoValor, ushort _usBolsa, byte[] _bSimbolo, byte[] _bMascara)
        {
            usTipoMercado = _usTipoMercado;
            usTipoValor = _usTipoValor;
            usBolsa = _usBolsa;
            // Symbol text comes from Util's byte-to-string conversion, with NUL padding then
            // trimmed.
            strSimbolo = TrimFromZero(Utils.Util.getStringFromByteArray(_bSimbolo));

            // i is both the read position and, at the end, the number of bytes consumed from
            // buffer[0].
            int i = 0;
            // A zero-length mask skips every block and yields a count of 0; a null mask fails on
            // Length before anything is read.
            if (_bMascara.Length != 0)
            {
                // Mask byte 0 carries the header fields plus all of group 1; setting only B1 and
                // B2 (0x03) reads Fecha at 0-1 and Hora at 2-5, for a count of 6.
                if ((_bMascara[0] & B1) != 0)
                {
                    this.Fecha = BitConverter.ToUInt16(buffer, i);
                    i += 2;
                }
                if ((_bMascara[0] & B2) != 0)
                {
                    this.Hora = BitConverter.ToUInt32(buffer, i);
                    i += 4;
                }
                if ((_bMascara[0] & B3) != 0)
                {
                    this.Accion = BitConverter.ToUInt16(buffer, i);
                    i += 2;
                }
                if ((_bMascara[0] & B4) != 0)
                {
                    // Copies one byte starting at i (slice end i + 1) and moves past it.
                    this.Lado = Util.copyByteArray(buffer, i, i + 1);
                    i++;
                }
                if ((_bMascara[0] & B5) != 0)
                {
                    this.EstadoEmision = Util.copyByteArray(buffer, i, i + 1);
                    i++;
                }
                if ((_bMascara[0] & B6) != 0)
                {
                    this.Precio1 = BitConverter.ToDouble(buffer, i);
                    i += 8;
                }
                if ((_bMascara[0] & B7) != 0)
                {
                    this.NumOrdenes1 = BitConverter.ToUInt16(buffer, i);
                    i += 2;
                }
                if ((_bMascara[0] & B8) != 0)
                {
                    // VolAcumulado1 advances the offset by four bytes, which fixes where group 2
                    // starts.
                    this.VolAcumulado1 = BitConverter.ToUInt32(buffer, i);
                    i += 4;
                }
            }
            // Mask byte 1: Precio2 through NumOrdenes4; group 4's VolAcumulado continues in mask
            // byte 2.
            if (_bMascara.Length > 1)
            {
                if ((_bMascara[1] & B1) != 0)
                {
                    this.Precio2 = BitConverter.ToDouble(buffer, i);
                    i += 8;
                }
                if ((_bMascara[1] & B2) != 0)
                {
                    this.NumOrdenes2 = BitConverter.ToUInt16(buffer, i);
                    i += 2;
                }
                if ((_bMascara[1] & B3) != 0)
                {
                    this.VolAcumulado2 = BitConverter.ToUInt32(buffer, i);
                    i += 4;
                }
                if ((_bMascara[1] & B4) != 0)
                {
                    this.Precio3 = BitConverter.ToDouble(buffer, i);
                    i += 8;
                }
                if ((_bMascara[1] & B5) != 0)
                {
                    this.NumOrdenes3 = BitConverter.ToUInt16(buffer, i);
                    i += 2;
                }
                if ((_bMascara[1] & B6) != 0)
                {
                    this.VolAcumulado3 = BitConverter.ToUInt32(buffer, i);
                    i += 4;
                }
                if ((_bMascara[1] & B7) != 0)
                {
                    this.Precio4 = BitConverter.ToDouble(buffer, i);
                    i += 8;
                }
                if ((_bMascara[1] & B8) != 0)
                {
                    this.NumOrdenes4 = BitConverter.ToUInt16(buffer, i);
                    i += 2;
                }
            }
            // Mask byte 2 runs from VolAcumulado4 to Precio7; a value of 0x80 alone reads just
            // Precio7 at the current offset.
            if (_bMascara.Length > 2)
            {
                if ((_bMascara[2] & B1) != 0)
                {
                    this.VolAcumulado4 = BitConverter.ToUInt32(buffer, i);
                    i += 4;
                }
                if ((_bMascara[2] & B2) != 0)
                {
                    this.Precio5 = BitConverter.ToDouble(buffer, i);
                    i += 8;
                }
                if ((_bMascara[2] & B3) != 0)
                {
                    this.NumOrdenes5 = BitConverter.ToUInt16(buffer, i);
                    i += 2;
                }
                if ((_bMascara[2] & B4) != 0)
                {
                    this.VolAcumulado5 = BitConverter.ToUInt32(buffer, i);
                    i += 4;
                }
                if ((_bMascara[2] & B5) != 0)
                {
                    this.Precio6 = BitConverter.ToDouble(buffer, i);
                    i += 8;
                }
                if ((_bMascara[2] & B6) != 0)
                {
                    this.NumOrdenes6 = BitConverter.ToUInt16(buffer, i);
                    i += 2;
                }
                if ((_bMascara[2] & B7) != 0)
                {
                    this.VolAcumulado6 = BitConverter.ToUInt32(buffer, i);
                    i += 4;
                }
                if ((_bMascara[2] & B8) != 0)
                {
                    this.Precio7 = BitConverter.ToDouble(buffer, i);
                    i += 8;
                }
            }
            // Mask byte 3 covers NumOrdenes7 through VolAcumulado9 and ends on a whole group.
            if (_bMascara.Length > 3)
            {
                if ((_bMascara[3] & B1) != 0)
                {
                    this.NumOrdenes7 = BitConverter.ToUInt16(buffer, i);
                    i += 2;
                }
                if ((_bMascara[3] & B2) != 0)
                {
                    this.VolAcumulado7 = BitConverter.ToUInt32(buffer, i);
                    i += 4;
                }
                if ((_bMascara[3] & B3) != 0)
                {
                    this.Precio8 = BitConverter.ToDouble(buffer, i);
                    i += 8;
                }
                if ((_bMascara[3] & B4) != 0)
                {
                    this.NumOrdenes8 = BitConverter.ToUInt16(buffer, i);
                    i += 2;
                }
                if ((_bMascara[3] & B5) != 0)
                {
                    this.VolAcumulado8 = BitConverter.ToUInt32(buffer, i);
                    i += 4;
                }
                if ((_bMascara[3] & B6) != 0)
                {
                    this.Precio9 = BitConverter.ToDouble(buffer, i);
                    i += 8;
                }
                if ((_bMascara[3] & B7) != 0)
                {
                    this.NumOrdenes9 = BitConverter.ToUInt16(buffer, i);
                    i += 2;
                }
                if ((_bMascara[3] & B8) != 0)
                {
                    this.VolAcumulado9 = BitConverter.ToUInt32(buffer, i);
                    i += 4;
                }
            }
            // Mask byte 4 restarts the cycle at Precio10, ending with NumOrdenes12.
            if (_bMascara.Length > 4)
            {
                if ((_bMascara[4] & B1) != 0)
                {
                    this.Precio10 = BitConverter.ToDouble(buffer, i);
                    i += 8;
                }
                if ((_bMascara[4] & B2) != 0)
                {
                    this.NumOrdenes10 = BitConverter.ToUInt16(buffer, i);
                    i += 2;
                }
                if ((_bMascara[4] & B3) != 0)
                {
                    this.VolAcumulado10 = BitConverter.ToUInt32(buffer, i);
                    i += 4;
                }
                if ((_bMascara[4] & B4) != 0)
                {
                    this.Precio11 = BitConverter.ToDouble(buffer, i);
                    i += 8;
                }
                if ((_bMascara[4] & B5) != 0)
                {
                    this.NumOrdenes11 = BitConverter.ToUInt16(buffer, i);
                    i += 2;
                }
                if ((_bMascara[4] & B6) != 0)
                {
                    this.VolAcumulado11 = BitConverter.ToUInt32(buffer, i);
                    i += 4;
                }
                if ((_bMascara[4] & B7) != 0)
                {
                    this.Precio12 = BitConverter.ToDouble(buffer, i);
                    i += 8;
                }
                if ((_bMascara[4] & B8) != 0)
                {
                    this.NumOrdenes12 = BitConverter.ToUInt16(buffer, i);
                    i += 2;
                }
            }
            // Mask byte 5 begins with VolAcumulado12 and ends with Precio15.
            if (_bMascara.Length > 5)
            {
                if ((_bMascara[5] & B1) != 0)
                {
                    this.VolAcumulado12 = BitConverter.ToUInt32(buffer, i);
                    i += 4;
                }
                if ((_bMascara[5] & B2) != 0)
                {
                    this.Precio13 = BitConverter.ToDouble(buffer, i);
                    i += 8;
                }
                if ((_bMascara[5] & B3) != 0)
                {
                    this.NumOrdenes13 = BitConverter.ToUInt16(buffer, i);
                    i += 2;
                }
                if ((_bMascara[5] & B4) != 0)
                {
                    this.VolAcumulado13 = BitConverter.ToUInt32(buffer, i);
                    i += 4;
                }
                if ((_bMascara[5] & B5) != 0)
                {
                    this.Precio14 = BitConverter.ToDouble(buffer, i);
                    i += 8;
                }
                if ((_bMascara[5] & B6) != 0)
                {
                    this.NumOrdenes14 = BitConverter.ToUInt16(buffer, i);
                    i += 2;
                }
                if ((_bMascara[5] & B7) != 0)
                {
                    this.VolAcumulado14 = BitConverter.ToUInt32(buffer, i);
                    i += 4;
                }
                if ((_bMascara[5] & B8) != 0)
                {
                    this.Precio15 = BitConverter.ToDouble(buffer, i);
                    i += 8;
                }
            }
            // Mask byte 6 spans NumOrdenes15 to VolAcumulado17, again closing on a group boundary.
            if (_bMascara.Length > 6)
            {
                if ((_bMascara[6] & B1) != 0)
                {
                    this.NumOrdenes15 = BitConverter.ToUInt16(buffer, i);
                    i += 2;
                }
                if ((_bMascara[6] & B2) != 0)
                {
                    this.VolAcumulado15 = BitConverter.ToUInt32(buffer, i);
                    i += 4;
                }
                if ((_bMascara[6] & B3) != 0)
                {
                    this.Precio16 = BitConverter.ToDouble(buffer, i);
                    i += 8;
                }
                if ((_bMascara[6] & B4) != 0)
                {
                    this.NumOrdenes16 = BitConverter.ToUInt16(buffer, i);
                    i += 2;
                }
                if ((_bMascara[6] & B5) != 0)
                {
                    this.VolAcumulado16 = BitConverter.ToUInt32(buffer, i);
                    i += 4;
                }
                if ((_bMascara[6] & B6) != 0)
                {
                    this.Precio17 = BitConverter.ToDouble(buffer, i);
                    i += 8;
                }
                if ((_bMascara[6] & B7) != 0)
                {
                    this.NumOrdenes17 = BitConverter.ToUInt16(buffer, i);
                    i += 2;
                }
                if ((_bMascara[6] & B8) != 0)
                {
                    this.VolAcumulado17 = BitConverter.ToUInt32(buffer, i);
                    i += 4;
                }
            }
            // Mask byte 7 holds Precio18 through NumOrdenes20.
            if (_bMascara.Length > 7)
            {
                if ((_bMascara[7] & B1) != 0)
                {
                    this.Precio18 = BitConverter.ToDouble(buffer, i);
                    i += 8;
                }
                if ((_bMascara[7] & B2) != 0)
                {
                    this.NumOrdenes18 = BitConverter.ToUInt16(buffer, i);
                    i += 2;
                }
                if ((_bMascara[7] & B3) != 0)
                {
                    this.VolAcumulado18 = BitConverter.ToUInt32(buffer, i);
                    i += 4;
                }
                if ((_bMascara[7] & B4) != 0)
                {
                    this.Precio19 = BitConverter.ToDouble(buffer, i);
                    i += 8;
                }
                if ((_bMascara[7] & B5) != 0)
                {
                    this.NumOrdenes19 = BitConverter.ToUInt16(buffer, i);
                    i += 2;
                }
                if ((_bMascara[7] & B6) != 0)
                {
                    this.VolAcumulado19 = BitConverter.ToUInt32(buffer, i);
                    i += 4;
                }
                if ((_bMascara[7] & B7) != 0)
                {
                    this.Precio20 = BitConverter.ToDouble(buffer, i);
                    i += 8;
                }
                if ((_bMascara[7] & B8) != 0)
                {
                    this.NumOrdenes20 = BitConverter.ToUInt16(buffer, i);
                    i += 2;
                }
            }
            // Only B1 of mask byte 8 matters, for VolAcumulado20; all other bits there and any
            // later mask bytes are ignored. Every flag set means 290 bytes consumed.
            if (_bMascara.Length > 8)
            {
                if ((_bMascara[8] & B1) != 0)
                {
                    this.VolAcumulado20 = BitConverter.ToUInt32(buffer, i);
                    i += 4;
                }
            }
            // Written last, so the reported count only changes once every flagged read has
            // succeeded.
            this.HeaderTotalBytes_variable = i;
        }

        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian)
        {
        }

        /// <summary>
        /// Overlays ProfPosturas20Struct on all of rawData via Util; the mask-driven fields and the
        /// byte count are left as they were.
        /// </summary>
        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            RawData = rawData;
            ProfPosturasStruct = Util.ByteArrayToStructure<ProfPosturas20Struct>(rawData);
            fillVariablesWithStruct();
        }

        /// <summary>
        /// Sets RawData before decoding and decodes that very array, so the buffer walked starts at
        /// rawData[0].
        /// </summary>
        public void fillVariables(byte[] rawData, bool isBufferLittleEndian, ushort usTipoMercado, ushort usTipoValor, ushort usBolsa, byte[] bSimbolo, byte[] bMascara)
        {
            RawData = rawData;
            setVariablesMatchBufferEndiannes(RawData, isBufferLittleEndian, usTipoMercado, usTipoValor, usBolsa, bSimbolo, bMascara);
        }

        //----------------------------------------------------------------------

        public bool IsRawDataEncrypted = true;
        /// <summary>
        /// Flags default to encrypted (above) and not compressed.
        /// </summary>
        public bool IsRawDataCompressed = false;
    }
}
