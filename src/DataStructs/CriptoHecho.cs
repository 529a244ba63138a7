/*
 * Decodes a fixed-layout record into public fields. fillVariables keeps the byte array in RawData
 * and marshals it into criptoHechoStruct through Util.ByteArrayToStructure.
 * fillVariablesWithStruct then copies every struct member into the matching public field, pinning
 * the struct to copy out the 21 instrument bytes. The other overrides report the constant 181-byte
 * size and the enum tag, and return a fresh empty instance or a shallow copy.
 */
using Parser.Utils;

namespace Parser.DTO.DataStructs
{
    public class CriptoHecho : StructuredData
    {
        

        //Estructura
        public CriptoHechoStruct criptoHechoStruct;

        /// <summary>
        /// getHeaderTotalBytes reports this as the record size. It is a constant and does not
        /// depend on rawData.Length.
        /// </summary>
        public static readonly int HEADER_TOTAL_BYTES = 181;
        
        public bool IsRawDataEncrypted = true;
        public bool IsRawDataCompressed = false;

        public short TipoMercado_0;
        public short TipoValor_2;
        public short Bolsa_4;
        public byte[] Instrumento_6 =  new byte[21];
        /// <summary>
        /// The numeric suffixes advance by the size of the previous field. Instrumento_6 spans 21
        /// bytes, so Amount_27 follows at 6 + 21 = 27.
        /// </summary>
        public double Amount_27;
        public double Price_35;
        public short Fecha_43;
        public float Hora_45;
        public double Open_49;
        public double High_57;
        public double Low_65;
        public double PrecioAnterior_73;
        public short FechaPrecioAnterior_81;
        public short BidAsk_83;

        public override StructuredData Clone()
        {
            // MemberwiseClone copies references, so the clone shares the Instrumento_6 and RawData
            // arrays with the original.
            return this.MemberwiseClone() as CriptoHecho;
        }

        public override int getHeaderTotalBytes()
        {
            return HEADER_TOTAL_BYTES;
        }

        public override StructuredData getStructuredDataType()
        {
            // Returns a new, unfilled instance rather than this one.
            return new CriptoHecho();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            return StructuredDataType.CriptoHecho;
        }

        private unsafe void fillVariablesWithStruct()
        {
            TipoMercado_0 = criptoHechoStruct.TipoMercado_0;
            TipoValor_2 = criptoHechoStruct.TipoValor_2;
            Bolsa_4 = criptoHechoStruct.Bolsa_4;
            // fixed pins this object so that the address of the struct's first instrument byte
            // stays valid while the 21 bytes are copied out.
            fixed (byte* tempPtr = &criptoHechoStruct.Instrumento_6)
            {
                //21 bytes because 20 char + zero char
                Instrumento_6 = Utils.Util.getByteArrayFromPointer(tempPtr, 21, false);
            }
            Amount_27 = criptoHechoStruct.Amount_27;
            Price_35 = criptoHechoStruct.Price_35;
            Fecha_43 = criptoHechoStruct.Fecha_43;
            Hora_45 = criptoHechoStruct.Hora_45;
            Open_49 = criptoHechoStruct.Open_49;
            High_57 = criptoHechoStruct.High_57;
            Low_65 = criptoHechoStruct.Low_65;
            PrecioAnterior_73 = criptoHechoStruct.PrecioAnterior_73;
            FechaPrecioAnterior_81 = criptoHechoStruct.FechaPrecioAnterior_81;
            BidAsk_83 = criptoHechoStruct.BidAsk_83;
        }

        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            this.RawData = rawData;
            // isBufferLittleEndian is not consulted here. The struct must be assigned before
            // fillVariablesWithStruct runs; otherwise that method would copy stale values.
            criptoHechoStruct = Utils.Util.ByteArrayToStructure<CriptoHechoStruct>(rawData);
            fillVariablesWithStruct();
        }
    }
}
