/*
 * Decodes one variable-length field record with the layout: a 16-bit field number whose top bit
 * marks an extended record, a one-byte text length, font and color bytes (extended records only),
 * then the text. fillVariables stores the buffer and parses it from index 0. The parse leaves the
 * number of bytes it consumed in HeaderTotalBytes_variable, and getHeaderTotalBytes hands that
 * back so the parent list parser can step to the next record. Date, page, folio, flag, index and
 * sum fields are not read from the buffer; the creating parser assigns them.
 */
using System;
using Parser.DTO.DataStructs;
using Parser.Utils;

namespace Parser.DTO.DataStructs
{
    public class PageItemCAMPO_LAST : StructuredData
    {
        public static readonly int INVALID_RESULT = -1;
        /// <summary>
        /// Threshold for the top bit of the 16-bit field number: any value at or above it has that
        /// bit set.
        /// </summary>
        private static readonly ushort MASK_EXTENDED_FIELD = 32768;       
        /// <summary>
        /// Stays INVALID_RESULT (-1) until a parse finishes.
        /// </summary>
        private int HeaderTotalBytes_variable = PageItemCAMPO_LAST.INVALID_RESULT;

        public bool IsRawDataEncrypted = true;
        public bool IsRawDataCompressed = true;
        public bool isExtendedField = false;

        public ushort usFecha = 0;
        public ushort usNumPagina = 0;
        public ushort usFolioTemplate = 0;

        public ushort sNumero_Campo_0 = 0;
        public byte byLongitud_2;
        public byte byFont_3;
        public byte byColor_4;
        public byte[] Texto;
        public string strTexto;

        public bool bNoRecord = false;
        public bool bRecord = false;
        public bool bDependsofDate = false;
        public bool bResetonDayOver = false;

        public int iFieldIndex = 0;
        public int iFieldSum = 0;

        public PageItemCAMPO_LAST()
        {
        }

        /// <summary>
        /// MemberwiseClone is shallow, so the clone shares the Texto array with the original.
        /// </summary>
        public override StructuredData Clone()
        {
            return MemberwiseClone() as PageItemCAMPO_LAST;
        }

        public override int getHeaderTotalBytes()
        {
            return HeaderTotalBytes_variable;
        }

        public override StructuredData getStructuredDataType()
        {
            return new PageItemCAMPO_LAST();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            return StructuredDataType.PaginasLAST;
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
            sNumero_Campo_0 = BitConverter.ToUInt16(tmpBuffer, offset);
            offset += 2;
            byLongitud_2 = tmpBuffer[offset];
            offset += 1;
            if (sNumero_Campo_0 >= PageItemCAMPO_LAST.MASK_EXTENDED_FIELD)
            {
                isExtendedField = true;
            }

            // Removing the flag bit leaves the plain field number: a raw 32773 becomes extended
            // field 5, while a raw 5 stays 5 and not extended.
            if (sNumero_Campo_0 >= PageItemCAMPO_LAST.MASK_EXTENDED_FIELD)
            {
                sNumero_Campo_0 = (ushort)(sNumero_Campo_0 - PageItemCAMPO_LAST.MASK_EXTENDED_FIELD);
            }

            // Font and color take two bytes only in extended records, which moves the start of the
            // text from offset 3 to offset 5.
            if (isExtendedField)
            {
                byFont_3 = tmpBuffer[offset];
                offset += 1;
                byColor_4 = tmpBuffer[offset];
                offset += 1;
            }


            // The slice requested runs from the current offset to offset plus byLongitud_2.
            Texto = Utils.Util.copyByteArray(tmpBuffer, offset, offset + byLongitud_2);
            offset += byLongitud_2;
            strTexto = Utils.Util.getStringFromByteArray(Texto);
            // The consumed length is 3 + text length for a plain record and 5 + text length for an
            // extended one. For example, an extended record with 4 text bytes gives 9.
            HeaderTotalBytes_variable = offset;
        }
    }
}
