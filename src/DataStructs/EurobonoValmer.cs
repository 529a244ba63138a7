/*
 * Decodes a bond valuation message into public fields. The mask-driven fillVariables overload
 * stores the message identifiers, then reads numeric values and fixed-width text zones from the
 * payload. Each field is present only when its bit is set in one of up to five mask bytes. Fields
 * are packed back to back in mask-byte then bit order with one running offset, so clear bits shift
 * everything after them. Text zones are cut out with Util.copyByteArray and turned into strings by
 * Util.getStringFromByteArray. The plain fillVariables overload maps the buffer onto
 * EurobonoValmerStruct via Util.ByteArrayToStructure instead.
 */
using Parser.Utils;
using System;

namespace Parser.DTO.DataStructs
{
    public class EurobonoValmer : StructuredData
    {
        public static readonly int INVALID_RESULT = -1;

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

        public EurobonoValmerStruct eurobonoValmerStruct;

        ///SEDSIFMENSAJE
        public ushort usTipoMercado;
        public ushort usTipoValor;
        public ushort usBolsa;
        public string strSimbolo;//[6]


        ///EMDMBUFFPYDATABURSETIL

        //cabecera
        public ushort Fecha_0;
        /// <summary>
        /// Suffixes give offsets in the full layout where every bit is set: group0 ends at 99,
        /// group1 at 160, group2 at 208, group3 at 326 and group4 at 424, the full payload size.
        /// </summary>
        public uint Hora_2;
        /// <summary>
        /// String fields start empty rather than null, so unread text fields can be used without a
        /// null check; the bracketed number is the zone width in bytes.
        /// </summary>
        public String TipoValor_6 = "";//[5]

        //group0  1
        public String Emisora_11 = "";//[10]
        public String Serie_21 = "";//[10]
        public String Emisor_31 = "";//[40]
        public String Tipo_71 = "";//[20]
        public double Rendimiento_91;

        //group1 2
        public double Sobretasa_99;
        public float TasaCupon_107;
        public ushort FechadeColocacion_111;//Fecha de Colocación
        public ushort FechadeVencimientoJuliana_113;//Fecha de Vencimiento
        public String TasadeRevision_115 = "";//[15]
        public String FITCH_130 = "";//[10]
        public String Moodys_140 = "";//[10]
        public String SP_150 = "";//[10]


        //group2  3
        public ushort IniciodeCupon_160;
        public ushort FindeCupon_162;
        public String Moneda_164 = "";//[4]
        public double PrecioenMonedadeOrigen_168;
        public double AnteriorDouble_176;
        public double VariacionunitariaDouble_184;
        public double VariacionporcentualDouble_192;
        public double Duracion_200;

        //group3   4
        public double Convexidad_208;
        public double ValorNominalOriginal_216;
        public double MontoenCirculacionDouble_224;
        public ushort FrecuenciadePago_232;
        public String MetododeCalculo_234 = "";//[25]
        public String NombreCorto_259 = "";//[12]
        public String Pais_271 = "";//[25];
        public String Colateral_296 = "";//[30]

        //group4   5
        public String SectorEconomico_326 = "";//[40]
        public String CUSIP_366 = "";//[20]
        public ulong COMMON_386;
        public String ISIN_394 = "";//[15]
        public String ISINVINCULADO_409 = "";//[15]



        /// <summary>
        /// Shallow copy: value fields and strings are duplicated by reference or value as they
        /// stand, and arrays are shared with the original.
        /// </summary>
        public override StructuredData Clone()
        {
            return this.MemberwiseClone() as EurobonoValmer;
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
            return new EurobonoValmer();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            return StructuredDataType.EurobonoValmer;
        }
        /// <summary>
        /// Each mask byte maps to one group of fields, bit 1 first, and a group is read only when
        /// the mask has that many bytes. Fields whose bit is clear keep their previous values, and
        /// _bMascara must not be null. Example: mask {0x03, 0x01} reads Fecha_0 at offset 0, Hora_2
        /// at 2 and Sobretasa_99 as a double at offset 6, not 99. Unlike the other two message
        /// types, no Debug trace is written.
        /// </summary>
        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian, ushort _usTipoMercado, ushort _usTipoValor, ushort _usBolsa, byte[] _bSimbolo, byte[] _bMascara)
        {

            usTipoMercado = _usTipoMercado;
            usTipoValor = _usTipoValor;
            usBolsa = _usBolsa;
            strSimbolo = Util.getStringFromByteArray(_bSimbolo);
            // Running byte offset into buffer, shared by all five groups; it grows only for fields
            // actually read.
            int acumulador = 0;


            //Buffer01
            //cabecera
            if (_bMascara.Length > 0)
            {
                if ((_bMascara[0] & BIT_FLAG_1) != 0) { Fecha_0 = BitConverter.ToUInt16(buffer, acumulador); acumulador += 2; }
                if ((_bMascara[0] & BIT_FLAG_2) != 0) { Hora_2 = BitConverter.ToUInt32(buffer, acumulador); acumulador += 4; }
                // Text zones advance the offset by their fixed width whatever characters the zone
                // holds, which keeps later fields aligned.
                if ((_bMascara[0] & BIT_FLAG_3) != 0) { byte[] zone = Util.copyByteArray(buffer, acumulador, acumulador + 5); TipoValor_6 = Util.getStringFromByteArray(zone); acumulador += 5; }

                //group0
                if ((_bMascara[0] & BIT_FLAG_4) != 0) { byte[] zone = Util.copyByteArray(buffer, acumulador, acumulador + 10); Emisora_11 = Util.getStringFromByteArray(zone); acumulador += 10; }
                if ((_bMascara[0] & BIT_FLAG_5) != 0) { byte[] zone = Util.copyByteArray(buffer, acumulador, acumulador + 10); Serie_21 = Util.getStringFromByteArray(zone); acumulador += 10; }
                if ((_bMascara[0] & BIT_FLAG_6) != 0) { byte[] zone = Util.copyByteArray(buffer, acumulador, acumulador + 40); Emisor_31 = Util.getStringFromByteArray(zone); acumulador += 40; }
                if ((_bMascara[0] & BIT_FLAG_7) != 0) { byte[] zone = Util.copyByteArray(buffer, acumulador, acumulador + 20); Tipo_71 = Util.getStringFromByteArray(zone); acumulador += 20; }
                if ((_bMascara[0] & BIT_FLAG_8) != 0) { Rendimiento_91 = BitConverter.ToDouble(buffer, acumulador); acumulador += 8; }  // Double
            }
            //Buffer02
            //group1      
            if (_bMascara.Length > 1)
            {
                // The second mask byte starts group1; in the full layout its first field sits at
                // offset 99, right after the 8-byte Rendimiento_91.
                if ((_bMascara[1] & BIT_FLAG_1) != 0) { Sobretasa_99 = BitConverter.ToDouble(buffer, acumulador); acumulador += 8; }  // Double
                if ((_bMascara[1] & BIT_FLAG_2) != 0) { TasaCupon_107 = System.BitConverter.ToSingle(buffer, acumulador); acumulador += 4; }
                // Dates are read as 2-byte unsigned values and stored as they stand, with no
                // calendar conversion here.
                if ((_bMascara[1] & BIT_FLAG_3) != 0) { FechadeColocacion_111 = BitConverter.ToUInt16(buffer, acumulador); acumulador += 2; }
                if ((_bMascara[1] & BIT_FLAG_4) != 0) { FechadeVencimientoJuliana_113 = BitConverter.ToUInt16(buffer, acumulador); acumulador += 2; }
                if ((_bMascara[1] & BIT_FLAG_5) != 0) { byte[] zone = Util.copyByteArray(buffer, acumulador, acumulador + 15); TasadeRevision_115 = Util.getStringFromByteArray(zone); acumulador += 15; }
                if ((_bMascara[1] & BIT_FLAG_6) != 0) { byte[] zone = Util.copyByteArray(buffer, acumulador, acumulador + 10); FITCH_130 = Util.getStringFromByteArray(zone); acumulador += 10; }
                if ((_bMascara[1] & BIT_FLAG_7) != 0) { byte[] zone = Util.copyByteArray(buffer, acumulador, acumulador + 10); Moodys_140 = Util.getStringFromByteArray(zone); acumulador += 10; }
                if ((_bMascara[1] & BIT_FLAG_8) != 0) { byte[] zone = Util.copyByteArray(buffer, acumulador, acumulador + 10); SP_150 = Util.getStringFromByteArray(zone); acumulador += 10; }

            }
            ////group2   
            if (_bMascara.Length > 2)
            {
                if ((_bMascara[2] & BIT_FLAG_1) != 0) { IniciodeCupon_160 = BitConverter.ToUInt16(buffer, acumulador); acumulador += 2; }
                if ((_bMascara[2] & BIT_FLAG_2) != 0) { FindeCupon_162 = BitConverter.ToUInt16(buffer, acumulador); acumulador += 2; }
                // Moneda_164 is a 4-byte text zone between the two ushort coupon fields and the
                // run of five doubles.
                if ((_bMascara[2] & BIT_FLAG_3) != 0) { byte[] zone = Util.copyByteArray(buffer, acumulador, acumulador + 4); Moneda_164 = Util.getStringFromByteArray(zone); acumulador += 4; }
                if ((_bMascara[2] & BIT_FLAG_4) != 0) { PrecioenMonedadeOrigen_168 = System.BitConverter.ToDouble(buffer, acumulador); acumulador += 8; }  // Double
                if ((_bMascara[2] & BIT_FLAG_5) != 0) { AnteriorDouble_176 = System.BitConverter.ToDouble(buffer, acumulador); acumulador += 8; }  // Double
                if ((_bMascara[2] & BIT_FLAG_6) != 0) { VariacionunitariaDouble_184 = System.BitConverter.ToDouble(buffer, acumulador); acumulador += 8; }  // Double
                if ((_bMascara[2] & BIT_FLAG_7) != 0) { VariacionporcentualDouble_192 = System.BitConverter.ToDouble(buffer, acumulador); acumulador += 8; }  // Double
                if ((_bMascara[2] & BIT_FLAG_8) != 0) { Duracion_200 = System.BitConverter.ToDouble(buffer, acumulador); acumulador += 8; }  // Double
            }
            //group3   
            if (_bMascara.Length > 3)
            {
                // Group3 mixes three doubles, one ushort and four text zones, 118 bytes in all,
                // spanning offsets 208 to 326 in the full layout.
                if ((_bMascara[3] & BIT_FLAG_1) != 0) { Convexidad_208 = System.BitConverter.ToDouble(buffer, acumulador); acumulador += 8; }  // Double
                if ((_bMascara[3] & BIT_FLAG_2) != 0) { ValorNominalOriginal_216 = System.BitConverter.ToDouble(buffer, acumulador); acumulador += 8; }  // Double
                if ((_bMascara[3] & BIT_FLAG_3) != 0) { MontoenCirculacionDouble_224 = System.BitConverter.ToDouble(buffer, acumulador); acumulador += 8; }  // Double
                if ((_bMascara[3] & BIT_FLAG_4) != 0) { FrecuenciadePago_232 = BitConverter.ToUInt16(buffer, acumulador); acumulador += 2; }
                if ((_bMascara[3] & BIT_FLAG_5) != 0) { byte[] zone = Util.copyByteArray(buffer, acumulador, acumulador + 25); MetododeCalculo_234 = Util.getStringFromByteArray(zone); acumulador += 25; }
                if ((_bMascara[3] & BIT_FLAG_6) != 0) { byte[] zone = Util.copyByteArray(buffer, acumulador, acumulador + 12); NombreCorto_259 = Util.getStringFromByteArray(zone); acumulador += 12; }
                if ((_bMascara[3] & BIT_FLAG_7) != 0) { byte[] zone = Util.copyByteArray(buffer, acumulador, acumulador + 25); Pais_271 = Util.getStringFromByteArray(zone); acumulador += 25; }
                if ((_bMascara[3] & BIT_FLAG_8) != 0) { byte[] zone = Util.copyByteArray(buffer, acumulador, acumulador + 30); Colateral_296 = Util.getStringFromByteArray(zone); acumulador += 30; }

            }
            ////group4   
            if (_bMascara.Length > 4)
            {
                // Only the first five bits of the fifth mask byte are read; higher bits and any
                // further mask bytes are ignored.
                if ((_bMascara[4] & BIT_FLAG_1) != 0) { byte[] zone = Util.copyByteArray(buffer, acumulador, acumulador + 40); SectorEconomico_326 = Util.getStringFromByteArray(zone); acumulador += 40; }
                if ((_bMascara[4] & BIT_FLAG_2) != 0) { byte[] zone = Util.copyByteArray(buffer, acumulador, acumulador + 20); CUSIP_366 = Util.getStringFromByteArray(zone); acumulador += 20; }
                // 8-byte unsigned integer, so ISIN_394 follows COMMON_386 by 8 bytes.
                if ((_bMascara[4] & BIT_FLAG_3) != 0) { COMMON_386 = BitConverter.ToUInt64(buffer, acumulador); acumulador += 8; }
                if ((_bMascara[4] & BIT_FLAG_4) != 0) { byte[] zone = Util.copyByteArray(buffer, acumulador, acumulador + 15); ISIN_394 = Util.getStringFromByteArray(zone); acumulador += 15; }
                if ((_bMascara[4] & BIT_FLAG_5) != 0) { byte[] zone = Util.copyByteArray(buffer, acumulador, acumulador + 15); ISINVINCULADO_409 = Util.getStringFromByteArray(zone); acumulador += 15; }

            }

        }

        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian)
        {

        }



        /// <summary>
        /// Keeps rawData as RawData and maps it onto EurobonoValmerStruct via
        /// Util.ByteArrayToStructure, with no mask involved.
        /// </summary>
        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            RawData = rawData;
            eurobonoValmerStruct = Util.ByteArrayToStructure<EurobonoValmerStruct>(rawData);
            fillVariablesWithStruct();

        }

        /// <summary>
        /// Mask-driven entry point: the identifiers are stored before payload decoding, so if
        /// BitConverter throws on a short buffer, the identifiers and all earlier fields are
        /// already set.
        /// </summary>
        public void fillVariables(byte[] rawData, bool isBufferLittleEndian, ushort usTipoMercado, ushort usTipoValor,
            ushort usBolsa, byte[] bSimbolo, byte[] bMascara)
        {
            RawData = rawData;
            setVariablesMatchBufferEndiannes(RawData, isBufferLittleEndian, usTipoMercado, usTipoValor, usBolsa, bSimbolo, bMascara);
        }
    }
}
