/*
 * Decodes an order-book depth message with up to ten buy and ten sell levels, where each field is
 * present or absent according to a bit mask supplied by the caller. The header values, symbol and
 * mask come from the enclosing Elementos record through the seven-argument fillVariables, which
 * stores RawData and passes everything to the mask-driven reader. That reader walks the mask bytes
 * in order and, for each set bit, reads the next field at a running offset. A field's position
 * therefore depends on every earlier bit. The total number of bytes consumed becomes the value of
 * getHeaderTotalBytes.
 */
using Parser.Utils;
using System;
using Util = Parser.Utils.Util;

namespace Parser.DTO.DataStructs
{
    /// <summary>
    /// Field declaration order differs from the order in the buffer. The buffer carries Fecha, Hora
    /// and Accion; then all ten buy levels (price, count, volume); then all ten sell levels; then
    /// the 64-byte emission state. That is 64 mask bits in all.
    /// </summary>
    public class ProfPosturas : StructuredData
    {
        public static readonly int INVALID_RESULT = -1;
        /// <summary>
        /// Stays INVALID_RESULT (-1) until the mask-driven reader runs. After that it holds the
        /// number of payload bytes consumed.
        /// </summary>
        private int HeaderTotalBytes_variable = INVALID_RESULT;
        /// <summary>
        /// Filled only by the two-argument fillVariables, which maps the whole buffer onto this
        /// struct.
        /// </summary>
        public ProfPosturasStruct ProfPosturasStruct;
        public bool IsRawDataEncrypted = true;
        public bool IsRawDataCompressed = false;

        /// <summary>
        /// These header values are copied as given by the caller and are not read from the buffer.
        /// </summary>
        public ushort usTipoMercado;
        public ushort usTipoValor;
        public ushort usBolsa;
        public string strSimbolo;
        /// <summary>
        /// A field whose mask bit is clear is not written, so it keeps its previous value. On a
        /// newly created instance, as Elementos uses, that is zero or null.
        /// </summary>
        public ushort Fecha;
        public uint Hora;
        public ushort Accion;
        public float PrecioCompra1;
        public ushort NumCompra1;
        /// <summary>
        /// Each Vol field is declared ulong but takes 4 bytes in the buffer; it is read with
        /// ToUInt32 and widened.
        /// </summary>
        public ulong VolCompra1;
        public float PrecioVenta1;
        public ushort NumVenta1;
        public ulong VolVenta1;
        public float PrecioCompra2;
        public ushort NumCompra2;
        public ulong VolCompra2;
        public float PrecioVenta2;
        public ushort NumVenta2;
        public ulong VolVenta2;
        public float PrecioCompra3;
        public ushort NumCompra3;
        public ulong VolCompra3;
        public float PrecioVenta3;
        public ushort NumVenta3;
        public ulong VolVenta3;
        public float PrecioCompra4;
        public ushort NumCompra4;
        public ulong VolCompra4;
        public float PrecioVenta4;
        public ushort NumVenta4;
        public ulong VolVenta4;
        public float PrecioCompra5;
        public ushort NumCompra5;
        public ulong VolCompra5;
        public float PrecioVenta5;
        public ushort NumVenta5;
        public ulong VolVenta5;
        public float PrecioCompra6;
        public ushort NumCompra6;
        public ulong VolCompra6;
        public float PrecioVenta6;
        public ushort NumVenta6;
        public ulong VolVenta6;
        public float PrecioCompra7;
        public ushort NumCompra7;
        public ulong VolCompra7;
        public float PrecioVenta7;
        public ushort NumVenta7;
        public ulong VolVenta7;
        public float PrecioCompra8;
        public ushort NumCompra8;
        public ulong VolCompra8;
        public float PrecioVenta8;
        public ushort NumVenta8;
        public ulong VolVenta8;
        public float PrecioCompra9;
        public ushort NumCompra9;
        public ulong VolCompra9;
        public float PrecioVenta9;
        public ushort NumVenta9;
        public ulong VolVenta9;
        public float PrecioCompra10;
        public ushort NumCompra10;
        public ulong VolCompra10;
        public float PrecioVenta10;
        public ushort NumVenta10;
        public ulong VolVenta10;
        /// <summary>
        /// Decoded from a fixed 64-byte block, the last field in buffer order.
        /// </summary>
        public string strEstadoEmision;

        /// <summary>
        /// Shallow copy: the RawData array is shared with the original, while value fields and
        /// ProfPosturasStruct are copied.
        /// </summary>
        public override StructuredData Clone()
        {
            return this.MemberwiseClone() as ProfPosturas;
        }

        private void fillVariablesWithStruct()
        {
        }

        /// <summary>
        /// Meaningful only after the seven-argument fillVariables has run; before that it returns
        /// -1.
        /// </summary>
        public override int getHeaderTotalBytes()
        {
            return HeaderTotalBytes_variable;
        }

        /// <summary>
        /// Returns a new, empty instance of this type, not this one.
        /// </summary>
        public override StructuredData getStructuredDataType()
        {
            return new ProfPosturas();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            return StructuredDataType.ProfPosturas;
        }

        /// <summary>
        /// Bit values 1 through 128, lowest first: B1 tests bit 0 of a mask byte and B8 tests bit
        /// 7.
        /// </summary>
        private static readonly byte B1 = (byte)1;
        private static readonly byte B2 = (byte)2;
        private static readonly byte B3 = (byte)4;
        private static readonly byte B4 = (byte)8;
        private static readonly byte B5 = (byte)16;
        private static readonly byte B6 = (byte)32;
        private static readonly byte B7 = (byte)64;
        private static readonly byte B8 = (byte)128;


        /// <summary>
        /// Mask bit k of byte j selects field number 8j+k, counting from 0 in buffer order: byte 0
        /// B1 is Fecha, and byte 4 B2 is PrecioVenta1 as field 33. Values are read with
        /// BitConverter in the host's byte order, and isBufferLittleEndian is not consulted. A null
        /// _bMascara throws at the first Length check. A buffer shorter than the set bits require
        /// makes BitConverter throw.
        /// </summary>
        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian, ushort _usTipoMercado, ushort _usTipoValor, ushort _usBolsa, byte[] _bSimbolo, byte[] _bMascara)
        {
            usTipoMercado = _usTipoMercado;
            usTipoValor = _usTipoValor;
            usBolsa = _usBolsa;
            // The symbol is converted before any buffer read and does not move the offset.
            strSimbolo = Utils.Util.getStringFromByteArray(_bSimbolo);//OJO AQUI NO SE UTILIZAN EN TODAS
            // Running read offset into buffer. Each present field advances it by its width: 2 for
            // ushort, 4 for uint, float and volume, and 64 for the emission state.
            int iyouWalker = 0;
            // Each mask byte is processed only if the mask is long enough. A 1-byte mask can
            // select at most the first eight fields, and an empty mask reads nothing. Example:
            // byte 0 = 0x0B (1+2+8) reads Fecha at 0, Hora at 2 and PrecioCompra1 at 6, leaving
            // the offset at 10; Accion is skipped and takes no space.
            if (_bMascara.Length > 0)
            {
                if ((_bMascara[0] & B1) != 0)
                {
                    Fecha = BitConverter.ToUInt16(buffer, iyouWalker);
                    iyouWalker += 2;
                }
                if ((_bMascara[0] & B2) != 0)
                {
                    Hora = BitConverter.ToUInt32(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[0] & B3) != 0)
                {
                    Accion = BitConverter.ToUInt16(buffer, iyouWalker);
                    iyouWalker += 2;
                }
                if ((_bMascara[0] & B4) != 0)
                {
                    PrecioCompra1 = BitConverter.ToSingle(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[0] & B5) != 0)
                {
                    NumCompra1 = BitConverter.ToUInt16(buffer, iyouWalker);
                    iyouWalker += 2;
                }
                if ((_bMascara[0] & B6) != 0)
                {
                    VolCompra1 = BitConverter.ToUInt32(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[0] & B7) != 0)
                {
                    PrecioCompra2 = BitConverter.ToSingle(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[0] & B8) != 0)
                {
                    NumCompra2 = BitConverter.ToUInt16(buffer, iyouWalker);
                    iyouWalker += 2;
                }
            }
            // Byte 1 continues the buy side: VolCompra2, then price, count and volume of levels 3
            // and 4, then PrecioCompra5. With every bit of byte 0 set, the offset on entry here is
            // 2+4+2+4+2+4+4+2 = 24.
            if (_bMascara.Length > 1)
            {
                if ((_bMascara[1] & B1) != 0)
                {
                    VolCompra2 = BitConverter.ToUInt32(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[1] & B2) != 0)
                {
                    PrecioCompra3 = BitConverter.ToSingle(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[1] & B3) != 0)
                {
                    NumCompra3 = BitConverter.ToUInt16(buffer, iyouWalker);
                    iyouWalker += 2;
                }
                if ((_bMascara[1] & B4) != 0)
                {
                    VolCompra3 = BitConverter.ToUInt32(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[1] & B5) != 0)
                {
                    PrecioCompra4 = BitConverter.ToSingle(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[1] & B6) != 0)
                {
                    NumCompra4 = BitConverter.ToUInt16(buffer, iyouWalker);
                    iyouWalker += 2;
                }
                if ((_bMascara[1] & B7) != 0)
                {
                    VolCompra4 = BitConverter.ToUInt32(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[1] & B8) != 0)
                {
                    PrecioCompra5 = BitConverter.ToSingle(buffer, iyouWalker);
                    iyouWalker += 4;
                }
            }
            // Byte 2 covers NumCompra5 through VolCompra7. Because the mapping is one flat
            // sequence, a level's fields can straddle mask bytes, as level 5 does.
            if (_bMascara.Length > 2)
            {
                if ((_bMascara[2] & B1) != 0)
                {
                    NumCompra5 = BitConverter.ToUInt16(buffer, iyouWalker);
                    iyouWalker += 2;
                }
                if ((_bMascara[2] & B2) != 0)
                {
                    VolCompra5 = BitConverter.ToUInt32(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[2] & B3) != 0)
                {
                    PrecioCompra6 = BitConverter.ToSingle(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[2] & B4) != 0)
                {
                    NumCompra6 = BitConverter.ToUInt16(buffer, iyouWalker);
                    iyouWalker += 2;
                }
                if ((_bMascara[2] & B5) != 0)
                {
                    VolCompra6 = BitConverter.ToUInt32(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[2] & B6) != 0)
                {
                    PrecioCompra7 = BitConverter.ToSingle(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[2] & B7) != 0)
                {
                    NumCompra7 = BitConverter.ToUInt16(buffer, iyouWalker);
                    iyouWalker += 2;
                }
                if ((_bMascara[2] & B8) != 0)
                {
                    VolCompra7 = BitConverter.ToUInt32(buffer, iyouWalker);
                    iyouWalker += 4;
                }
            }
            // Byte 3 finishes buy levels 8 to 10 except VolCompra10, which falls into byte 4.
            if (_bMascara.Length > 3)
            {
                if ((_bMascara[3] & B1) != 0)
                {
                    PrecioCompra8 = BitConverter.ToSingle(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[3] & B2) != 0)
                {
                    NumCompra8 = BitConverter.ToUInt16(buffer, iyouWalker);
                    iyouWalker += 2;
                }
                if ((_bMascara[3] & B3) != 0)
                {
                    VolCompra8 = BitConverter.ToUInt32(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[3] & B4) != 0)
                {
                    PrecioCompra9 = BitConverter.ToSingle(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[3] & B5) != 0)
                {
                    NumCompra9 = BitConverter.ToUInt16(buffer, iyouWalker);
                    iyouWalker += 2;
                }
                if ((_bMascara[3] & B6) != 0)
                {
                    VolCompra9 = BitConverter.ToUInt32(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[3] & B7) != 0)
                {
                    PrecioCompra10 = BitConverter.ToSingle(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[3] & B8) != 0)
                {
                    NumCompra10 = BitConverter.ToUInt16(buffer, iyouWalker);
                    iyouWalker += 2;
                }
            }
            // Byte 4 starts the sell side at bit B2, after VolCompra10. With all earlier bits set,
            // the header fields take 8 bytes and the ten buy levels 100, so PrecioVenta1 starts at
            // offset 108.
            if (_bMascara.Length > 4)
            {
                if ((_bMascara[4] & B1) != 0)
                {
                    VolCompra10 = BitConverter.ToUInt32(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[4] & B2) != 0)
                {
                    PrecioVenta1 = BitConverter.ToSingle(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[4] & B3) != 0)
                {
                    NumVenta1 = BitConverter.ToUInt16(buffer, iyouWalker);
                    iyouWalker += 2;
                }
                if ((_bMascara[4] & B4) != 0)
                {
                    VolVenta1 = BitConverter.ToUInt32(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[4] & B5) != 0)
                {
                    PrecioVenta2 = BitConverter.ToSingle(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[4] & B6) != 0)
                {
                    NumVenta2 = BitConverter.ToUInt16(buffer, iyouWalker);
                    iyouWalker += 2;
                }
                if ((_bMascara[4] & B7) != 0)
                {
                    VolVenta2 = BitConverter.ToUInt32(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[4] & B8) != 0)
                {
                    PrecioVenta3 = BitConverter.ToSingle(buffer, iyouWalker);
                    iyouWalker += 4;
                }
            }
            // Byte 5 covers NumVenta3 through VolVenta5.
            if (_bMascara.Length > 5)
            {
                if ((_bMascara[5] & B1) != 0)
                {
                    NumVenta3 = BitConverter.ToUInt16(buffer, iyouWalker);
                    iyouWalker += 2;
                }
                if ((_bMascara[5] & B2) != 0)
                {
                    VolVenta3 = BitConverter.ToUInt32(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[5] & B3) != 0)
                {
                    PrecioVenta4 = BitConverter.ToSingle(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[5] & B4) != 0)
                {
                    NumVenta4 = BitConverter.ToUInt16(buffer, iyouWalker);
                    iyouWalker += 2;
                }
                if ((_bMascara[5] & B5) != 0)
                {
                    VolVenta4 = BitConverter.ToUInt32(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[5] & B6) != 0)
                {
                    PrecioVenta5 = BitConverter.ToSingle(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[5] & B7) != 0)
                {
                    NumVenta5 = BitConverter.ToUInt16(buffer, iyouWalker);
                    iyouWalker += 2;
                }
                if ((_bMascara[5] & B8) != 0)
                {
                    VolVenta5 = BitConverter.ToUInt32(buffer, iyouWalker);
                    iyouWalker += 4;
                }
            }
            // Byte 6 covers PrecioVenta6 through NumVenta8.
            if (_bMascara.Length > 6)
            {
                if ((_bMascara[6] & B1) != 0)
                {
                    PrecioVenta6 = BitConverter.ToSingle(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[6] & B2) != 0)
                {
                    NumVenta6 = BitConverter.ToUInt16(buffer, iyouWalker);
                    iyouWalker += 2;
                }
                if ((_bMascara[6] & B3) != 0)
                {
                    VolVenta6 = BitConverter.ToUInt32(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[6] & B4) != 0)
                {
                    PrecioVenta7 = BitConverter.ToSingle(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[6] & B5) != 0)
                {
                    NumVenta7 = BitConverter.ToUInt16(buffer, iyouWalker);
                    iyouWalker += 2;
                }
                if ((_bMascara[6] & B6) != 0)
                {
                    VolVenta7 = BitConverter.ToUInt32(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[6] & B7) != 0)
                {
                    PrecioVenta8 = BitConverter.ToSingle(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[6] & B8) != 0)
                {
                    NumVenta8 = BitConverter.ToUInt16(buffer, iyouWalker);
                    iyouWalker += 2;
                }
            }
            // Byte 7 covers VolVenta8 through VolVenta10, then the emission state. Mask bytes past
            // index 7 are never examined.
            if (_bMascara.Length > 7)
            {
                if ((_bMascara[7] & B1) != 0)
                {
                    VolVenta8 = BitConverter.ToUInt32(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[7] & B2) != 0)
                {
                    PrecioVenta9 = BitConverter.ToSingle(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[7] & B3) != 0)
                {
                    NumVenta9 = BitConverter.ToUInt16(buffer, iyouWalker);
                    iyouWalker += 2;
                }
                if ((_bMascara[7] & B4) != 0)
                {
                    VolVenta9 = BitConverter.ToUInt32(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[7] & B5) != 0)
                {
                    PrecioVenta10 = BitConverter.ToSingle(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[7] & B6) != 0)
                {
                    NumVenta10 = BitConverter.ToUInt16(buffer, iyouWalker);
                    iyouWalker += 2;
                }
                if ((_bMascara[7] & B7) != 0)
                {
                    VolVenta10 = BitConverter.ToUInt32(buffer, iyouWalker);
                    iyouWalker += 4;
                }
                if ((_bMascara[7] & B8) != 0)
                {
                    // Copies the next 64 bytes and converts them to text. With every bit set, this
                    // block starts at 8 + 100 + 100 = 208 and the total consumed is 272.
                    byte[] _bEstadoEmision = Utils.Util.copyByteArray(buffer, iyouWalker, iyouWalker + 64);
                    strEstadoEmision = Utils.Util.getStringFromByteArray(_bEstadoEmision);
                    iyouWalker += 64;
                }
            }
            // Records the consumed length as the size reported by getHeaderTotalBytes. For an
            // empty mask this is 0.
            HeaderTotalBytes_variable = iyouWalker;
        }

        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian)
        {
        }

        /// <summary>
        /// Maps the whole buffer onto ProfPosturasStruct. The mask-driven reader does not run here,
        /// so the named fields and getHeaderTotalBytes are left as they were.
        /// </summary>
        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            RawData = rawData;
            ProfPosturasStruct = Util.ByteArrayToStructure<ProfPosturasStruct>(rawData);
            fillVariablesWithStruct();
        }

        /// <summary>
        /// Entry point used by Elementos: stores the payload as RawData and decodes it against the
        /// given mask. bMascara must be non-null, and the payload must hold every field its bits
        /// select.
        /// </summary>
        public void fillVariables(byte[] rawData, bool isBufferLittleEndian,ushort usTipoMercado, ushort usTipoValor, ushort usBolsa, byte[] bSimbolo, byte[] bMascara)
        {
            RawData = rawData;
            setVariablesMatchBufferEndiannes(RawData, isBufferLittleEndian,usTipoMercado, usTipoValor, usBolsa, bSimbolo, bMascara);
        }
    }
}
