/*
 * Decodes one element record: a fixed header (market type, value type, exchange key, 13-byte
 * symbol and mask length) is mapped from the buffer, the mask bytes that follow are copied, and
 * the remaining payload is handed to at most one type-specific decoder chosen from the header
 * values. fillVariables must run first, because it sets RawData and ElementosStruct, which
 * fillVariablesWithStruct reads while advancing iWalkerStruct. The chosen decoder receives the
 * header values, the mask and the payload, and is given this record's StructHeaderDatos. Every
 * other decoder field stays null.
 */
using System;
using Util = Parser.Utils.Util;

namespace Parser.DTO.DataStructs
{
    /// <summary>
    /// Holds the decoded header and one reference per payload decoder. Callers learn which kind of
    /// payload was decoded by checking which decoder field is non-null.
    /// </summary>
    public class Elementos : StructuredData
    {
        public static readonly int INVALID_RESULT = -1;
        /// <summary>
        /// Initialised to INVALID_RESULT and not reassigned within this class. The consumed header
        /// length is tracked in iWalkerStruct instead.
        /// </summary>
        private int HeaderTotalBytes_variable = INVALID_RESULT;
        private int ContentDataIndex = Dolar.INVALID_RESULT;
        /// <summary>
        /// Fixed-layout view of the header produced by Util.ByteArrayToStructure.
        /// fillVariablesWithStruct copies its fields out one by one.
        /// </summary>
        public ElementosStruct ElementosStruct;
        public bool IsRawDataEncrypted = true;
        public bool IsRawDataCompressed = false;

        /// <summary>
        /// Byte offset into RawData. After fillVariables it equals 21 plus the copied mask length,
        /// which is where the payload passed to the decoders begins.
        /// </summary>
        public int iWalkerStruct = 0;

        /// <summary>
        /// At most one of these decoder fields is set per fillVariables call, because the selecting
        /// conditions below never overlap. An unmatched value type leaves all of them null.
        /// </summary>
        public ProfPosturas _profPosturas = null;
        public ProfPosturas20 _profPosturas20 = null;
        public ProfPosturas10Integrado _profPosturas10Integrado = null;
        public CriptoProfPosturas _criptoProfPosturas = null;
        public BondesInterno2 _BondesInterno2 = null;
        public BonosInterno2 _BonosInterno2 = null;
        public BonosPIPSA _BonosPIPSA = null;
        public CetesInterno _CetesInterno = null;
        public DivsasInterno _DivsasInterno = null;
        public EmbiInterno _EmbiInterno = null;
        public EurobonoValmer _EurobonoValmer = null;
        public HechoDeuda _HechoDeuda = null;
        public JPMInterno _JPMInterno = null;
        public MetalesInterno _MetalesInterno = null;
        public PapelBancarioInterno _PapelBancarioInterno = null;
        public UdiBonosInterno _UdiBonosInterno = null;
        public IndicadoresInterno _IndicadoresInterno = null;

        /// <summary>
        /// The numeric suffixes on the first five header fields are their byte offsets in the
        /// record, matching the widths added to iWalkerStruct in fillVariablesWithStruct.
        /// </summary>
        public ushort TipoMercado_0;                    //Longitud: 02
        public ushort TipoValor_2;                      //Longitud: 02
        public ushort CveBolsa_4;                       //Longitud: 02
        public byte[] simbolo_6;                        //Longitud: 13
        public ushort TamMascara_19;                    //Longitud: 02
        public ushort TamMascara_22;               //ushort
        /// <summary>
        /// Presence mask copied from just after the header. The payload decoders read a field only
        /// where its bit is set.
        /// </summary>
        public byte[] Mask;           //byte[]

        /// <summary>
        /// MemberwiseClone is shallow, so the clone shares RawData, simbolo_6, Mask and every
        /// decoder instance with the original.
        /// </summary>
        public override StructuredData Clone()
        {
            return this.MemberwiseClone() as Elementos;
        }

        /// <summary>
        /// Advances iWalkerStruct by each header field's width (2+2+2+13+2 = 21), then copies the
        /// mask from RawData starting at that offset.
        /// </summary>
        private unsafe void fillVariablesWithStruct()
        {

            iWalkerStruct = 0;
            TipoMercado_0 = ElementosStruct.TipoMercado_0;
            iWalkerStruct += 2;
            TipoValor_2 = ElementosStruct.TipoValor_2;
            iWalkerStruct += 2;
            CveBolsa_4 = ElementosStruct.CveBolsa_4;
            iWalkerStruct += 2;
            // fixed pins this object so that the address of the struct's inline symbol buffer can
            // be taken and its 13 bytes copied into a managed array.
            fixed (byte* pInt1 = &this.ElementosStruct.Simbolo_6) { simbolo_6 = Utils.Util.getByteArrayFromPointer(pInt1, 13, false); }
            iWalkerStruct += 13;
            TamMascara_19 = ElementosStruct.TamMask_19;
            iWalkerStruct += 2;
            // Clamps the mask length to the bytes RawData still holds, so a null or short buffer
            // yields a shorter mask instead of reading past the end. Example: a 30-byte RawData
            // with TamMascara_19 = 12 gives available 9 and maskLength 9, and iWalkerStruct ends
            // at 30.
            int available = RawData == null ? 0 : Math.Max(0, RawData.Length - iWalkerStruct);
            int maskLength = Math.Min((int)TamMascara_19, available);
            Mask = Utils.Util.copyByteArray(RawData, iWalkerStruct, iWalkerStruct + maskLength);
            iWalkerStruct += maskLength;
        }

        public override int getHeaderTotalBytes()
        {
            return HeaderTotalBytes_variable;
        }

        public override StructuredData getStructuredDataType()
        {
            return new Elementos();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            return StructuredDataType.Elementos;
        }

        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian)
        {
        }

        /// <summary>
        /// The struct must be mapped before fillVariablesWithStruct because the header values come
        /// from it, and RawData must be set first because the mask is copied from RawData.
        /// </summary>
        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            RawData = rawData;
            ElementosStruct = Util.ByteArrayToStructure<ElementosStruct>(rawData);
            fillVariablesWithStruct();

            // Payload after the header and mask. Every decoder below receives this same slice, the
            // header values and Mask, and false for the endianness flag.
            byte[] baux2 = Utils.Util.copyByteArray(rawData, iWalkerStruct, rawData.Length);


            // Market 32779 with type 120 is crypto depth on exchange 1010 and the 20-level depth on
            // any other; the remaining checks are independent ifs.
            if ((TipoValor_2 >= 120 && TipoValor_2 <= 120 && TipoMercado_0 >= 32779 && TipoMercado_0 <= 32779 && (CveBolsa_4 >= 1010 && CveBolsa_4 <= 1010)))
            {
                _criptoProfPosturas = new CriptoProfPosturas();
                _criptoProfPosturas.fillVariables(baux2, false, TipoMercado_0, TipoValor_2, CveBolsa_4, simbolo_6, Mask);
                _criptoProfPosturas.StructHeaderDatos = StructHeaderDatos;
            }

            // The same market and type on any other exchange is the 20-level depth.
            else if ((TipoMercado_0 >= 32779 && TipoMercado_0 <= 32779) && (TipoValor_2 >= 120 && TipoValor_2 <= 120))
            {
                _profPosturas20 = new ProfPosturas20();
                _profPosturas20.fillVariables(baux2, false, TipoMercado_0, TipoValor_2, CveBolsa_4, simbolo_6, Mask);
                _profPosturas20.StructHeaderDatos = StructHeaderDatos;
            }

            // Market 32780 with value type 120 selects the 10-level depth decoded by ProfPosturas.
            if ((TipoMercado_0 >= 32780 && TipoMercado_0 <= 32780) && (TipoValor_2 >= 120 && TipoValor_2 <= 120))
            {
                _profPosturas = new ProfPosturas();
                _profPosturas.fillVariables(baux2, false, TipoMercado_0, TipoValor_2, CveBolsa_4, simbolo_6, Mask);
                _profPosturas.StructHeaderDatos = StructHeaderDatos;
            }

            // The remaining branches test only TipoValor_2. Paired bounds with equal ends are
            // single-value checks (9 only here), while 20–59, 310–490, 3–4 and 1–2 are real
            // ranges. None of them contains 120, so they never fire alongside the depth branches.
            if ((TipoValor_2 >= 9 && TipoValor_2 <= 9))
            {
                _BondesInterno2 = new BondesInterno2();
                _BondesInterno2.fillVariables(baux2, false, TipoMercado_0, TipoValor_2, CveBolsa_4, simbolo_6, Mask);
                _BondesInterno2.StructHeaderDatos = StructHeaderDatos;
            }

            if ((TipoValor_2 >= 11 && TipoValor_2 <= 11))
            {
                _BonosInterno2 = new BonosInterno2();
                _BonosInterno2.fillVariables(baux2, false, TipoMercado_0, TipoValor_2, CveBolsa_4, simbolo_6, Mask);
                _BonosInterno2.StructHeaderDatos = StructHeaderDatos;
            }

            if ((TipoValor_2 >= 119 && TipoValor_2 <= 119))
            {
                _BonosPIPSA = new BonosPIPSA();
                _BonosPIPSA.fillVariables(baux2, false, TipoMercado_0, TipoValor_2, CveBolsa_4, simbolo_6, Mask);
                _BonosPIPSA.StructHeaderDatos = StructHeaderDatos;
            }

            if ((TipoValor_2 >= 5 && TipoValor_2 <= 5))
            {
                _CetesInterno = new CetesInterno();
                _CetesInterno.fillVariables(baux2, false, TipoMercado_0, TipoValor_2, CveBolsa_4, simbolo_6, Mask);
                _CetesInterno.StructHeaderDatos = StructHeaderDatos;
            }

            if ((TipoValor_2 >= 7 && TipoValor_2 <= 7))
            {
                _DivsasInterno = new DivsasInterno();
                _DivsasInterno.fillVariables(baux2, false, TipoMercado_0, TipoValor_2, CveBolsa_4, simbolo_6, Mask);
                _DivsasInterno.StructHeaderDatos = StructHeaderDatos;
            }

            if ((TipoValor_2 >= 16 && TipoValor_2 <= 16))
            {
                _EmbiInterno = new EmbiInterno();
                _EmbiInterno.fillVariables(baux2, false, TipoMercado_0, TipoValor_2, CveBolsa_4, simbolo_6, Mask);
                _EmbiInterno.StructHeaderDatos = StructHeaderDatos;
            }

            if ((TipoValor_2 >= 20 && TipoValor_2 <= 59))
            {
                _EurobonoValmer = new EurobonoValmer();
                _EurobonoValmer.fillVariables(baux2, false, TipoMercado_0, TipoValor_2, CveBolsa_4, simbolo_6, Mask);
                _EurobonoValmer.StructHeaderDatos = StructHeaderDatos;
            }

            if ((TipoValor_2 >= 310 && TipoValor_2 <= 490))
            {
                _HechoDeuda = new HechoDeuda();
                _HechoDeuda.fillVariables(baux2, false, TipoMercado_0, TipoValor_2, CveBolsa_4, simbolo_6, Mask);
                _HechoDeuda.StructHeaderDatos = StructHeaderDatos;
            }

            if ((TipoValor_2 >= 112 && TipoValor_2 <= 112))
            {
                _JPMInterno = new JPMInterno();
                _JPMInterno.fillVariables(baux2, false, TipoMercado_0, TipoValor_2, CveBolsa_4, simbolo_6, Mask);
                _JPMInterno.StructHeaderDatos = StructHeaderDatos;
            }

            if ((TipoValor_2 >= 3 && TipoValor_2 <= 4))
            {
                _MetalesInterno = new MetalesInterno();
                _MetalesInterno.fillVariables(baux2, false, TipoMercado_0, TipoValor_2, CveBolsa_4, simbolo_6, Mask);
                _MetalesInterno.StructHeaderDatos = StructHeaderDatos;
            }

            if ((TipoValor_2 >= 6 && TipoValor_2 <= 6))
            {
                _PapelBancarioInterno = new PapelBancarioInterno();
                _PapelBancarioInterno.fillVariables(baux2, false, TipoMercado_0, TipoValor_2, CveBolsa_4, simbolo_6, Mask);
                _PapelBancarioInterno.StructHeaderDatos = StructHeaderDatos;
            }

            if ((TipoValor_2 >= 10 && TipoValor_2 <= 10))
            {
                _UdiBonosInterno = new UdiBonosInterno();
                _UdiBonosInterno.fillVariables(baux2, false, TipoMercado_0, TipoValor_2, CveBolsa_4, simbolo_6, Mask);
                _UdiBonosInterno.StructHeaderDatos = StructHeaderDatos;
            }


            // A value type matched by no branch leaves every decoder field null, and only the
            // header and Mask are filled.
            if ((TipoValor_2 >= 1 && TipoValor_2 <= 2))
            {
                _IndicadoresInterno = new IndicadoresInterno();
                _IndicadoresInterno.fillVariables(baux2, false, TipoMercado_0, TipoValor_2, CveBolsa_4, simbolo_6, Mask);
                _IndicadoresInterno.StructHeaderDatos = StructHeaderDatos;
            }


        }
    }
}
