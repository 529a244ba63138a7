/*
 * Decodes a smaller fixed-layout record in the same way as CriptoHecho. fillVariables stores
 * rawData in RawData and marshals it into criptoLastPosturaStruct with Util.ByteArrayToStructure.
 * It then copies each struct member into a public field, pinning the struct to pull out the 21
 * instrument bytes. The other overrides report the constant 181-byte size and the enum tag, and
 * return a fresh instance or a shallow copy.
 */
using Parser.Utils;

namespace Parser.DTO.DataStructs
{
    public class CriptoLastPostura : StructuredData
    {

        //Estructura
        public CriptoLastPosturaStruct criptoLastPosturaStruct;

        public static readonly int HEADER_TOTAL_BYTES = 181;

        public bool IsRawDataEncrypted = true;
        public bool IsRawDataCompressed = false;

        public short TipoMercado_0;
        public short TipoValor_2;
        public short Bolsa_4;
        public byte[] Instrumento_6 = new byte[21];
        /// <summary>
        /// BidAsk_27 directly follows the 21-byte instrument (6 + 21 = 27). Price_29 follows this
        /// 2-byte short.
        /// </summary>
        public short BidAsk_27;
        public double Price_29;
        public double Amount_37;
        public short Fecha_45;
        public float Hora_47;

        public override StructuredData Clone()
        {
            // This is a shallow copy: the clone shares the Instrumento_6 and RawData arrays with
            // the original.
            return this.MemberwiseClone() as CriptoLastPostura;
        }

        public override int getHeaderTotalBytes()
        {
            return HEADER_TOTAL_BYTES;
        }

        public override StructuredData getStructuredDataType()
        {
            return new CriptoLastPostura();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            return StructuredDataType.CriptoLastPostura;
        }

        private unsafe void fillVariablesWithStruct()
        {
            TipoMercado_0 = criptoLastPosturaStruct.TipoMercado_0;
            TipoValor_2 = criptoLastPosturaStruct.TipoValor_2;
            Bolsa_4 = criptoLastPosturaStruct.Bolsa_4;
            // Pinning keeps the address of the struct field fixed during the 21-byte copy.
            fixed (byte* tempPtr = &criptoLastPosturaStruct.Instrumento_6)
            {
                //21 bytes because 20 char + zero char
                Instrumento_6 = Utils.Util.getByteArrayFromPointer(tempPtr, 21, false);
            }
            BidAsk_27 = criptoLastPosturaStruct.BidAsk_27;
            Price_29 = criptoLastPosturaStruct.Price_29;
            Amount_37 = criptoLastPosturaStruct.Amount_37;
            Fecha_45 = criptoLastPosturaStruct.Fecha_45;
            Hora_47 = criptoLastPosturaStruct.Hora_47;
        }

        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            this.RawData = rawData;
            // This assignment must precede fillVariablesWithStruct, which reads this field.
            criptoLastPosturaStruct = Utils.Util.ByteArrayToStructure<CriptoLastPosturaStruct>(rawData);
            fillVariablesWithStruct();
        }
    }
}
