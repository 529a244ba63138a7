/*
 * Holds an instrument identity and fifty Price/Amount field pairs, filled in one of two ways. The
 * overriding fillVariables stores rawData and marshals it into criptoProfPosturasStruct;
 * fillVariablesWithStruct has no body, so that path assigns no public field. The seven-argument
 * fillVariables takes usTipoMercado, usTipoValor, usBolsa and the symbol bytes from the caller. It
 * reads Fecha, Hora, BidAsk and the first three Price/Amount pairs from the buffer with
 * BitConverter. getHeaderTotalBytes returns an instance field rather than the 835 constant.
 */
using System;
using Parser.Utils;

namespace Parser.DTO.DataStructs
{
    public class CriptoProfPosturas : StructuredData
    {
        /// <summary>
        /// Only the two-argument fillVariables assigns this field.
        /// </summary>
        public CriptoProfPosturasStruct criptoProfPosturasStruct;

        public ushort TipoMercado_0;
        public ushort TipoValor_2;
        public ushort Bolsa_4;
        /// <summary>
        /// This is a string here, unlike the 21-byte arrays in the other Cripto records. It is set
        /// from the caller's symbol bytes, cut at the first zero char.
        /// </summary>
        public string Instrumento_6;
        public ushort Fecha_27;
        public uint Hora_29;
        public ushort BidAsk_33;

        /// <summary>
        /// Each Price/Amount pair takes 16 bytes, so the suffixes step by 16 (35, 51, 67 and so
        /// on). The shown code assigns only pairs 1 to 3.
        /// </summary>
        public double Price1_35;
        public double Amount1_43;

        public double Price2_51;
        public double Amount2_59;

        public double Price3_67;
        public double Amount3_75;

        public double Price4_83;
        public double Amount4_91;

        public double Price5_99;
        public double Amount5_107;

        public double Price6_115;
        public double Amount6_123;

        public double Price7_131;
        public double Amount7_139;

        public double Price8_147;
        public double Amount8_155;

        public double Price9_163;
        public double Amount9_171;

        public double Price10_179;
        public double Amount10_187;

        public double Price11_195;
        public double Amount11_203;

        public double Price12_211;
        public double Amount12_219;


        public double Price13_227;
        public double Amount13_235;

        public double Price14_243;
        public double Amount14_251;

        public double Price15_259;
        public double Amount15_267;

        public double Price16_275;
        public double Amount16_283;

        public double Price17_291;
        public double Amount17_299;


        public double Price18_307;
        public double Amount18_315;

        public double Price19_323;
        public double Amount19_331;

        public double Price20_339;
        public double Amount20_347;

        public double Price21_355;
        public double Amount21_363;


        public double Price22_371;
        public double Amount22_379;

        public double Price23_387;
        public double Amount23_395;

        public double Price24_403;
        public double Amount24_411;

        public double Price25_419;
        public double Amount25_427;


        public double Price26_435;
        public double Amount26_443;

        public double Price27_451;
        public double Amount27_459;

        public double Price28_467;
        public double Amount28_475;

        public double Price29_483;
        public double Amount29_491;

        public double Price30_499;
        public double Amount30_507;

        public double Price31_515;
        public double Amount31_523;

        public double Price32_531;
        public double Amount32_539;

        public double Price33_547;
        public double Amount33_555;

        public double Price34_563;
        public double Amount34_571;

        public double Price35_579;
        public double Amount35_587;

        public double Price36_595;
        public double Amount36_603;

        public double Price37_611;
        public double Amount37_619;

        public double Price38_627;
        public double Amount38_635;

        public double Price39_643;
        public double Amount39_651;

        public double Price40_659;
        public double Amount40_667;

        public double Price41_675;
        public double Amount41_683;

        public double Price42_691;
        public double Amount42_699;

        public double Price43_707;
        public double Amount43_715;

        public double Price44_723;
        public double Amount44_731;

        public double Price45_739;
        public double Amount45_747;

        public double Price46_755;
        public double Amount46_763;

        public double Price47_771;
        public double Amount47_779;

        public double Price48_787;
        public double Amount48_795;

        public double Price49_803;
        public double Amount49_811;

        public double Price50_819;
        public double Amount50_827;



        /// <summary>
        /// 835 equals 35 + 50 × 16, the offset just past Amount50_827 (827 + 8).
        /// getHeaderTotalBytes does not return this value.
        /// </summary>
        public static readonly int HEADER_TOTAL_BYTES = 835;
        public static readonly int INVALID_RESULT = -1;
        /// <summary>
        /// Starts at INVALID_RESULT (-1). No method of this class assigns it, so
        /// getHeaderTotalBytes reports -1.
        /// </summary>
        private int HeaderTotalBytes_variable = INVALID_RESULT;
        public bool IsRawDataEncrypted = true;
        public bool IsRawDataCompressed = false;

        public override StructuredData Clone()
        {
            // This is a shallow copy. RawData is shared with the original, and Instrumento_6 is an
            // immutable string, so the array is the only shared mutable state.
            return this.MemberwiseClone() as CriptoProfPosturas;
        }

        public override int getHeaderTotalBytes()
        {
            return HeaderTotalBytes_variable;
        }

        public override StructuredData getStructuredDataType()
        {
            return new CriptoProfPosturas();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            return StructuredDataType.CriptoProfPosturas;
        }

        /// <summary>
        /// Cuts a decoded string at its first zero char, so "AB\0\0" becomes "AB". A string with no
        /// zero comes back unchanged, and an empty string stays empty. A null input throws
        /// NullReferenceException at IndexOf.
        /// </summary>
        private string TrimFromZero(string input)
        {

            int index = input.IndexOf('\0');
            if (index < 0)
                return input;

            return input.Substring(0, index);
        }

        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian, ushort _usTipoMercado, ushort _usTipoValor, ushort _usBolsa, byte[] _bSimbolo, byte[] _bMascara)
        {


            TipoMercado_0 = _usTipoMercado;
            TipoValor_2 = _usTipoValor;
            Bolsa_4 = _usBolsa;
            Instrumento_6 = TrimFromZero(Utils.Util.getStringFromByteArray(_bSimbolo));


            // Reading starts at byte 8 of buffer and advances by each field's size. Fecha is read
            // at 8, Hora at 10, BidAsk at 14, Price1 at 16, Amount1 at 24, Price2 at 32, Amount2
            // at 40, Price3 at 48 and Amount3 at 56. The buffer therefore needs at least 64 bytes,
            // or BitConverter throws.
            int currentSectionStart = 8;

            // BitConverter reads in host byte order, and no bytes are swapped before these reads.
            Fecha_27 = BitConverter.ToUInt16(buffer, currentSectionStart);
            currentSectionStart += 2;
            Hora_29 = BitConverter.ToUInt32(buffer, currentSectionStart);
            currentSectionStart += 4;
            BidAsk_33 = BitConverter.ToUInt16(buffer, currentSectionStart);
            currentSectionStart += 2;

            Price1_35 = BitConverter.ToDouble(buffer, currentSectionStart);
            currentSectionStart += 8;
            Amount1_43 = BitConverter.ToDouble(buffer, currentSectionStart);
            currentSectionStart += 8;

            Price2_51 = BitConverter.ToDouble(buffer, currentSectionStart);
            currentSectionStart += 8;
            Amount2_59 = BitConverter.ToDouble(buffer, currentSectionStart);
            currentSectionStart += 8;

            Price3_67 = BitConverter.ToDouble(buffer, currentSectionStart);
            currentSectionStart += 8;
            Amount3_75 = BitConverter.ToDouble(buffer, currentSectionStart);
            currentSectionStart += 8;


        }

        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian)
        {
        }

        private void fillVariablesWithStruct()
        {
        }

        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            this.RawData = rawData;
            criptoProfPosturasStruct = Utils.Util.ByteArrayToStructure<CriptoProfPosturasStruct>(rawData);
            fillVariablesWithStruct();
        }


        /// <summary>
        /// Sets RawData first and then parses from that same array, so all offsets are relative to
        /// the start of rawData.
        /// </summary>
        public void fillVariables(byte[] rawData, bool isBufferLittleEndian, ushort usTipoMercado, ushort usTipoValor, ushort usBolsa, byte[] bSimbolo, byte[] bMascara)
        {
            this.RawData = rawData;
            setVariablesMatchBufferEndiannes(RawData, isBufferLittleEndian, usTipoMercado, usTipoValor, usBolsa, bSimbolo, bMascara);
        }
    }

}
