/*
 * Decodes one currency quote message into public fields. The mask-driven fillVariables overload
 * stores the message identifiers. It then reads the date, time, buy, sell and spread values from
 * the payload, but only for the bits set in the first mask byte. Those values are packed back to
 * back in bit order. The other fillVariables overload maps the whole buffer onto
 * DivisasInternoStruct through Util.ByteArrayToStructure instead. Clone and getStructuredDataType
 * let a caller copy a filled instance or get a new empty one of the same kind.
 */
using Parser.Utils;
using System;

namespace Parser.DTO.DataStructs
{
    public class DivsasInterno : StructuredData
    {
        public static readonly int INVALID_RESULT = -1;

        /// <summary>
        /// Single-bit masks tested against a mask byte; BIT_FLAG_n selects the n-th field of that
        /// byte's group, with the lowest bit tested first.
        /// </summary>
        private static readonly byte BIT_FLAG_1 = 1;
        private static readonly byte BIT_FLAG_2 = 2;
        private static readonly byte BIT_FLAG_3 = 4;
        private static readonly byte BIT_FLAG_4 = 8;
        private static readonly byte BIT_FLAG_5 = 16;
        private static readonly byte BIT_FLAG_6 = 32;
        private static readonly byte BIT_FLAG_7 = 64;
        private static readonly byte BIT_FLAG_8 = 128;

        private int HeaderTotalBytes_variable = INVALID_RESULT;


        public bool IsRawDataEncrypted = true;
        public bool IsRawDataCompressed = false;

        public DivisasInternoStruct divisasInternoStruct;

        ///SEDSIFMENSAJE
        public ushort usTipoMercado;
        public ushort usTipoValor;
        public ushort usBolsa;
        public string strSimbolo;//[6]


        ///EMDMINTERNOBUFFPYDATABURSETIL

        //cabecera
        public ushort Fecha_0;
        /// <summary>
        /// The numeric suffixes are byte offsets only when every earlier field is present; a
        /// field's actual position depends on the mask.
        /// </summary>
        public uint Hora_2;
        public float Compra_6;
        public float Venta_10;
        public float Spread_14;



        /// <summary>
        /// Shallow copy: value fields are duplicated, while references such as arrays are shared
        /// with the original.
        /// </summary>
        public override StructuredData Clone()
        {
            return this.MemberwiseClone() as DivsasInterno;
        }
        private void fillVariablesWithStruct()
        {
        }

        /// <summary>
        /// Reports HeaderTotalBytes_variable, which starts at INVALID_RESULT (-1).
        /// </summary>
        public override int getHeaderTotalBytes()
        {
            return HeaderTotalBytes_variable;
        }

        public override StructuredData getStructuredDataType()
        {
            return new DivsasInterno();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            return StructuredDataType.DivisasInterno;
        }

        /// <summary>
        /// Reads only the flagged fields and advances acumulador by each field's size, so a field's
        /// position is the sum of the sizes of the flagged fields before it. Example: mask[0] =
        /// 0x05 reads Fecha_0 at offset 0 (2 bytes) and Compra_6 at offset 2, leaving acumulador at
        /// 6. Fields whose bit is clear keep their previous values.
        /// </summary>
        private void setVariablesMatchBufferEndiannes(
            byte[] buffer,
            bool isBufferLittleEndian,
            ushort _usTipoMercado,
            ushort _usTipoValor,
            ushort _usBolsa,
            byte[] _bSimbolo,
            byte[] _bMascara)
        {
            System.Diagnostics.Debug.WriteLine("----------------------------------------------------------------");
            usTipoMercado = _usTipoMercado;
            usTipoValor = _usTipoValor;
            usBolsa = _usBolsa;
            strSimbolo = Util.getStringFromByteArray(_bSimbolo);
            System.Diagnostics.Debug.WriteLine("-------------Divisas." + usTipoMercado + "." + usTipoValor + "." + usBolsa + "." + strSimbolo + "-----------------");
            System.Diagnostics.Debug.IndentLevel++;
            int acumulador = 0;
            // An empty mask reads no payload, and bits above the fifth are not examined; a buffer
            // too short for a flagged field makes BitConverter throw.
            if (_bMascara.Length > 0)
            {
                if ((_bMascara[0] & BIT_FLAG_1) != 0) { Fecha_0 = BitConverter.ToUInt16(buffer, acumulador); acumulador += 2; System.Diagnostics.Debug.WriteLine("Fecha: " + Fecha_0);}  // UInt
                if ((_bMascara[0] & BIT_FLAG_2) != 0) { Hora_2 = BitConverter.ToUInt32(buffer, acumulador); acumulador += 4; System.Diagnostics.Debug.WriteLine("Hora: " + Hora_2);}
                if ((_bMascara[0] & BIT_FLAG_3) != 0) { Compra_6 = BitConverter.ToSingle(buffer, acumulador); acumulador += 4; System.Diagnostics.Debug.WriteLine("Compra: " + Compra_6);}
                if ((_bMascara[0] & BIT_FLAG_4) != 0) { Venta_10 = BitConverter.ToSingle(buffer, acumulador); acumulador += 4; System.Diagnostics.Debug.WriteLine("Venta: " + Venta_10);}
                if ((_bMascara[0] & BIT_FLAG_5) != 0) { Spread_14 = BitConverter.ToSingle(buffer, acumulador); acumulador += 4; System.Diagnostics.Debug.WriteLine("Spread: " + Spread_14);}
                System.Diagnostics.Debug.IndentLevel--;
            }
        
        }

        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian)
        {
        
        }



        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            RawData = rawData;
            divisasInternoStruct = Util.ByteArrayToStructure<DivisasInternoStruct>(rawData);
            fillVariablesWithStruct();

        }

        /// <summary>
        /// Entry point for mask-driven decoding; the identifiers arrive separately from the payload
        /// bytes, and a null mask throws when its Length is read.
        /// </summary>
        public void fillVariables(byte[] rawData, bool isBufferLittleEndian, ushort usTipoMercado, ushort usTipoValor,
            ushort usBolsa, byte[] bSimbolo, byte[] bMascara)
        {
            RawData = rawData;
            setVariablesMatchBufferEndiannes(RawData, isBufferLittleEndian, usTipoMercado, usTipoValor, usBolsa, bSimbolo, bMascara);
        }
    }
}
