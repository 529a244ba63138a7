/*
 * Decodes an index quote message into public fields. The mask-driven fillVariables overload stores
 * the message identifiers, then reads up to eighteen numeric values, each present only when its
 * bit is set in one of up to three mask bytes. Values are packed back to back in mask-byte then
 * bit order, so each read offset depends on which earlier bits are set. Trace lines for the
 * decoded values go to Debug output. The plain fillVariables overload maps the whole buffer onto
 * EmbiInternoStruct through Util.ByteArrayToStructure instead, and Clone and getStructuredDataType
 * return a shallow copy or a new empty instance.
 */
using Parser.Utils;
using System;

namespace Parser.DTO.DataStructs
{
    public class EmbiInterno : StructuredData
    {    
        public static readonly int INVALID_RESULT = -1;

        /// <summary>
        /// Bit masks for the eight fields of a mask byte; the lowest bit is tested first.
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
        
        public EmbiInternoStruct embiInternoStruct;

        ///SEDSIFMENSAJE
        public ushort usTipoMercado;
        public ushort usTipoValor;
        public ushort usBolsa;
        public string strSimbolo;//[6]
        
        ///EMDMINTERNOBUFFPYDATABURSETIL
        
        //cabecera
        public ushort Fecha_0;
        public uint Hora_2;
        //1
        public Double StrippedSpread_6;
        public ushort StrippedSpreadChange_14;
        public Double IndexLevel_16;
        public float DailyReturn_24;
        public Double FaceOS_28;
        public Double MktCap_36;          
        //2
        public float MktCapPctg_44; 
        public float AvrLife_48;
        public float EIRDuration_52;
        public float BlendedYTM_56;
        public float StrippedYTM_60;
        public Double BlendedSpread_64;
        public float SpreadDuration_72; 
        //3
        public float DailyChangePctg_76;		
        public float MTDChangePctg_80;	
        public float YTDChangePctg_84;	
        

        
        /// <summary>
        /// Shallow copy: value fields are duplicated, while references such as arrays are shared
        /// with the original.
        /// </summary>
        public override StructuredData Clone()
        {
            return this.MemberwiseClone() as EmbiInterno;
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

        /// <summary>
        /// Returns a new empty instance, so a caller can create another decoder of this kind
        /// without knowing the concrete class.
        /// </summary>
        public override StructuredData getStructuredDataType()
        {
            return new EmbiInterno();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            return StructuredDataType.EmbiInterno;
        }
        /// <summary>
        /// Walks the mask bytes in order with one running offset, acumulador, shared across all
        /// three groups, so a clear bit in an earlier byte shifts every later field. Example: mask
        /// {0x01, 0x20} reads Fecha_0 at offset 0 and then BlendedSpread_64 as a double at offset
        /// 2, ending at 10. Fields whose bit is clear keep their previous values.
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
            System.Diagnostics.Debug.WriteLine("-------------embi." + usTipoMercado + "." + usTipoValor + "." + usBolsa + "." + strSimbolo + "-----------------");
            // Indents the trace lines for this message; the matching decrement is at the end.
            System.Diagnostics.Debug.IndentLevel++;
            int acumulador = 0;
            // Each mask byte is checked only if present, so a one-byte mask decodes at most the
            // first eight fields and leaves the rest unchanged.
            if (_bMascara.Length > 0)
            {
                if ((_bMascara[0] & BIT_FLAG_1) != 0) { Fecha_0 = BitConverter.ToUInt16(buffer, acumulador); acumulador += 2; System.Diagnostics.Debug.WriteLine("Fecha: " + Fecha_0);} 
                if ((_bMascara[0] & BIT_FLAG_2) != 0) { Hora_2 = BitConverter.ToUInt32(buffer, acumulador); acumulador += 4; System.Diagnostics.Debug.WriteLine("Hora: " + Hora_2);}
                // Doubles advance the offset by 8 bytes, floats by 4 and ushorts by 2; a buffer
                // too short for a flagged field makes BitConverter throw.
                if ((_bMascara[0] & BIT_FLAG_3) != 0) { StrippedSpread_6 = BitConverter.ToDouble(buffer, acumulador); acumulador += 8; System.Diagnostics.Debug.WriteLine("Stripped Spread: "+StrippedSpread_6);} 
                if ((_bMascara[0] & BIT_FLAG_4) != 0) { StrippedSpreadChange_14 = BitConverter.ToUInt16(buffer, acumulador); acumulador += 2; System.Diagnostics.Debug.WriteLine("Stripped Spread Change: " + StrippedSpreadChange_14); }
                if ((_bMascara[0] & BIT_FLAG_5) != 0) { IndexLevel_16 = BitConverter.ToDouble(buffer, acumulador); acumulador += 8; System.Diagnostics.Debug.WriteLine("Index Level: " + IndexLevel_16); }  
                if ((_bMascara[0] & BIT_FLAG_6) != 0) { DailyReturn_24 = BitConverter.ToSingle(buffer, acumulador); acumulador += 4; System.Diagnostics.Debug.WriteLine("Daily Return: "+ DailyReturn_24); }  
                if ((_bMascara[0] & BIT_FLAG_7) != 0) { FaceOS_28 = BitConverter.ToDouble(buffer, acumulador); acumulador += 8; System.Diagnostics.Debug.WriteLine("Face OS: " + FaceOS_28); }
                if ((_bMascara[0] & BIT_FLAG_8) != 0) { MktCap_36 = BitConverter.ToDouble(buffer, acumulador); acumulador += 8; System.Diagnostics.Debug.WriteLine("Mkt Cap: " + MktCap_36);}
            }
            if (_bMascara.Length > 1) 
            { 
                
                // The second mask byte continues from wherever the first group left acumulador;
                // with every bit set that is offset 44.
                if ((_bMascara[1] & BIT_FLAG_1) != 0) { MktCapPctg_44 = BitConverter.ToSingle(buffer, acumulador); acumulador += 4; System.Diagnostics.Debug.WriteLine("Mkt Cap %: " + MktCapPctg_44); } 
		        if ((_bMascara[1] & BIT_FLAG_2) != 0) { AvrLife_48 = BitConverter.ToSingle(buffer, acumulador); acumulador += 4; System.Diagnostics.Debug.WriteLine("Average Life: " + AvrLife_48); } 
                if ((_bMascara[1] & BIT_FLAG_3) != 0) { EIRDuration_52 = BitConverter.ToSingle(buffer, acumulador); acumulador += 4; System.Diagnostics.Debug.WriteLine("EIR Duration: " + EIRDuration_52); }   
                if ((_bMascara[1] & BIT_FLAG_4) != 0) { BlendedYTM_56 = BitConverter.ToSingle(buffer, acumulador); acumulador += 4; System.Diagnostics.Debug.WriteLine("Blended YTM: " + BlendedYTM_56); } 
		        if ((_bMascara[1] & BIT_FLAG_5) != 0) { StrippedYTM_60 = BitConverter.ToSingle(buffer, acumulador); acumulador += 4; System.Diagnostics.Debug.WriteLine("Stripped YTM: " + StrippedYTM_60); }
                if ((_bMascara[1] & BIT_FLAG_6) != 0) { BlendedSpread_64 = BitConverter.ToDouble(buffer, acumulador); acumulador += 8; System.Diagnostics.Debug.WriteLine("Blended Spread: " + BlendedSpread_64); }     
                if ((_bMascara[1] & BIT_FLAG_7) != 0) { SpreadDuration_72 = BitConverter.ToSingle(buffer, acumulador); acumulador += 4; System.Diagnostics.Debug.WriteLine("Spread Duration: " + SpreadDuration_72); } 
                if ((_bMascara[1] & BIT_FLAG_8) != 0) { DailyChangePctg_76 = BitConverter.ToSingle(buffer, acumulador); acumulador += 4; System.Diagnostics.Debug.WriteLine("Daily Change %: " + DailyChangePctg_76); }	
                
            }
            if (_bMascara.Length > 2) 
            {
         		
                // The third mask byte uses only its first two bits; higher bits and any further
                // mask bytes are not read.
                if ((_bMascara[2] & BIT_FLAG_1) != 0) { MTDChangePctg_80 = BitConverter.ToSingle(buffer, acumulador); acumulador += 4; System.Diagnostics.Debug.WriteLine("MTD Change %: " + MTDChangePctg_80); } 
		        if ((_bMascara[2] & BIT_FLAG_2) != 0) { YTDChangePctg_84 = BitConverter.ToSingle(buffer, acumulador); acumulador += 4; System.Diagnostics.Debug.WriteLine("YTD Change %: " + YTDChangePctg_84); }	

            }
            System.Diagnostics.Debug.IndentLevel--;
        }

        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian)
        {

        }



        /// <summary>
        /// Keeps rawData as RawData and maps it onto EmbiInternoStruct through
        /// Util.ByteArrayToStructure, with no mask involved.
        /// </summary>
        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            RawData = rawData;
            embiInternoStruct = Util.ByteArrayToStructure<EmbiInternoStruct>(rawData);
            fillVariablesWithStruct();

        }

        /// <summary>
        /// Entry point for mask-driven decoding; bSimbolo is converted to strSimbolo by
        /// Util.getStringFromByteArray before any payload is read, and a null mask throws when its
        /// Length is read.
        /// </summary>
        public void fillVariables(byte[] rawData, bool isBufferLittleEndian, ushort usTipoMercado, ushort usTipoValor,
            ushort usBolsa, byte[] bSimbolo, byte[] bMascara)
        {
            RawData = rawData;
            setVariablesMatchBufferEndiannes(RawData, isBufferLittleEndian, usTipoMercado, usTipoValor, usBolsa, bSimbolo, bMascara);
        }
    }
}
