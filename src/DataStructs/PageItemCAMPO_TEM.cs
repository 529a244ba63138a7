/*
 * Decodes one fixed-layout template field. The layout is a ten-byte header of two 16-bit numbers
 * and six single bytes, the last byte being the text length, followed by that many text bytes.
 * fillVariables stores the buffer and parses from index 0, then records the consumed byte count
 * for getHeaderTotalBytes so the parent parser can step to the next field. Date, page, folio,
 * flag, index and sum fields are not read here; the parent sets them.
 */
using System;
using Parser.DTO.DataStructs;
using Parser.Utils;

namespace Parser.DTO.DataStructs
{
    public class PageItemCAMPO_TEM : StructuredData
    {
        public static readonly int INVALID_RESULT = -1;

        /// <summary>
        /// Remains -1 until setVariablesMatchBufferEndiannes completes.
        /// </summary>
        private int HeaderTotalBytes_variable = PageItemCAMPO_TEM.INVALID_RESULT;

        public bool IsRawDataEncrypted = true;
        public bool IsRawDataCompressed = true;
        public bool isExtendedField = false;

        public ushort usNum_Campo_0;
        public ushort usCampo_en_Reset_2;
        public byte byFont_4;
        public byte byColor_5;
        public byte byRenglon_6;
        public byte byColumna_7;
        public byte bylong_max_8;
        public byte bylong_texto_9;
        public byte[] Texto_10;
        public string strTexto;
        public ushort usFecha = 0;
        public ushort usNumPagina = 0;
        public ushort usFolioTemplate = 0;
        public bool bNoRecord = false;
        public bool bRecord = false;
        public bool bDependsofDate = false;
        public bool bResetonDayOver = false;
        public int iFieldIndex = 0;
        public int iFieldSum = 0;

        /// <summary>
        /// Shallow copy, so the clone shares the Texto_10 array.
        /// </summary>
        public override StructuredData Clone()
        {
            return MemberwiseClone() as PageItemCAMPO_TEM;
        }

        public override int getHeaderTotalBytes()
        {
            return HeaderTotalBytes_variable;
        }

        public override StructuredData getStructuredDataType()
        {
            return new Dolar();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            return StructuredDataType.PaginasTEMPLATE;
        }

        private void fillVariablesWithStruct()
        {
        }

        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            RawData = rawData;
            setVariablesMatchBufferEndiannes(RawData, isBufferLittleEndian);
        }


        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian)
        {
            byte[] tmpBuffer = null;
            if (buffer != null)
            {
                if (isBufferLittleEndian == BitConverter.IsLittleEndian)
                {
                    tmpBuffer = buffer;
                }
            }
            int offset = 0;

            usNum_Campo_0 = BitConverter.ToUInt16(tmpBuffer, offset);
            offset += 2;
            usCampo_en_Reset_2 = BitConverter.ToUInt16(tmpBuffer, offset);
            offset += 2;
            byFont_4 = tmpBuffer[offset];
            offset += 1;
            byColor_5 = tmpBuffer[offset];
            offset += 1;
            byRenglon_6 = tmpBuffer[offset];
            offset += 1;
            byColumna_7 = tmpBuffer[offset];
            offset += 1;
            bylong_max_8 = tmpBuffer[offset];
            offset += 1;
            // Only bylong_texto_9 sizes the text slice; bylong_max_8 is read but does not change
            // how far parsing advances.
            bylong_texto_9 = tmpBuffer[offset];
            offset += 1;
            Texto_10 = Utils.Util.copyByteArray(tmpBuffer, offset, offset + bylong_texto_9);
            offset += bylong_texto_9;
            strTexto = Utils.Util.getStringFromByteArray(Texto_10);
            // Always 10 plus the text length; for example, a 7-byte text gives 17.
            HeaderTotalBytes_variable = offset;
        }



        public PageItemCAMPO_TEM()
        {
        }
    }
}
