/*
 * Decodes one template page, laid out in order as: a 14-byte header (page number, template folio,
 * two flag bytes, four 16-bit counts and lengths); a 60-byte name; a 50-byte classification; a run
 * of template field records; a run of last-value field records; an optional two-byte CRC. The
 * three-argument fillVariables stamps the caller's date, reads the header, then hands the rest of
 * the buffer to RAWToTEMPLATEVAR and then RAWToUPDATEVAR. Each of those reports the bytes it
 * consumed through dataOffset. Page-level values are copied into every child record. The final
 * offset becomes the length getHeaderTotalBytes returns to the page list parser.
 */
using System;
using System.Collections.Generic;
using Parser.Utils;

namespace Parser.DTO.DataStructs
{
    public class PageItemTemplate : StructuredData
    {
        public static readonly int INVALID_RESULT = -1;

        /// <summary>
        /// These bit masks are tested against the first flag byte only; the second flag byte is
        /// copied but not tested.
        /// </summary>
        private static readonly byte MASK_NORECORD = 1;
        private static readonly byte MASK_RECORD = 2;
        private static readonly byte MASK_COMPRESSED = 4;
        private static readonly byte MASK_CRCINCLUDED = 8;
        private static readonly byte MASK_DEPENDSONDATE = 16;
        private static readonly byte MASK_RESETONDAYOVER = 32;

        private int HeaderTotalBytes_variable = PageItemTemplate.INVALID_RESULT;

        public bool IsRawDataEncrypted = true;
        public bool IsRawDataCompressed = true;

        public ushort usFecha;
        public ushort usNumPagina_0;
        public ushort usFolio_Template_2;
        public byte[] usFlags_4;
        public ushort usTot_Campos_6;
        public ushort usClasificacion_8;
        public ushort usTot_Campos_Last_10;
        public ushort usLongitud_12;
        public byte[] Nombre_14;
        public string strNombre_14;
        public byte[] Clasificacion_74;
        public string strClasificacion_74;
        /// <summary>
        /// Each RAWTo method overwrites this with the bytes it consumed, and the main parse adds it
        /// to its running offset after each call.
        /// </summary>
        public int dataOffset = 0;
        public List<PageItemCAMPO_TEM> _PageItemTEM_var;
        public List<PageItemCAMPO_LAST> _PageItemLAST_var;

        /// <summary>
        /// Fixed widths of the name and classification blocks; with the 14-byte header they put the
        /// first field record at offset 124.
        /// </summary>
        public int NombreSize = 60;
        public int ClasificacionSize = 50;
        public bool bNoRecord = false;
        public bool bRecord = false;
        public bool bContainCompressed = false;
        public bool bIsCRCIncluded = false;
        public bool bDependsofDate = false;
        public bool bResetonDayOver = false;

        public PageItemTemplate()
        {
        }

        /// <summary>
        /// Shallow copy: the clone shares the flag, name and classification arrays and both child
        /// lists.
        /// </summary>
        public override StructuredData Clone()
        {
            return MemberwiseClone() as PageItemTemplate;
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
            return StructuredDataType.Dolar;
        }

        private void fillVariablesWithStruct()
        {
        }

        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            RawData = rawData;
            setVariablesMatchBufferEndiannes(RawData, isBufferLittleEndian);
        }

        /// <summary>
        /// Page parsers call this overload, so the page date reaches every child record.
        /// </summary>
        public void fillVariables(byte[] rawData, bool isBufferLittleEndian, ushort Fecha)
        {
            RawData = rawData;
            setVariablesMatchBufferEndiannes(RawData, isBufferLittleEndian, Fecha);
        }

        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian)
        {
        }

        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian, ushort usFecha)
        {
            byte[] tmpBuffer = null;
            if (buffer != null)
            {
                if (isBufferLittleEndian == BitConverter.IsLittleEndian)
                {
                    tmpBuffer = buffer;
                }
            }
            this.usFecha = usFecha;
            int offset = 0;

            usNumPagina_0 = BitConverter.ToUInt16(tmpBuffer, offset);
            offset += 2;
            usFolio_Template_2 = BitConverter.ToUInt16(tmpBuffer, offset);
            offset += 2;
            usFlags_4 = Utils.Util.copyByteArray(tmpBuffer, offset, offset + 2);
            offset += 2;

            // Example: a first flag byte of 10 sets bRecord and bIsCRCIncluded and leaves the
            // other four flags false.
            bNoRecord = (usFlags_4[0] & PageItemTemplate.MASK_NORECORD) > 0;
            bRecord = (usFlags_4[0] & PageItemTemplate.MASK_RECORD) > 0;
            bContainCompressed = (usFlags_4[0] & PageItemTemplate.MASK_COMPRESSED) > 0;
            bIsCRCIncluded = (usFlags_4[0] & PageItemTemplate.MASK_CRCINCLUDED) > 0;
            bDependsofDate = (usFlags_4[0] & PageItemTemplate.MASK_DEPENDSONDATE) > 0;
            bResetonDayOver = (usFlags_4[0] & PageItemTemplate.MASK_RESETONDAYOVER) > 0;

            usTot_Campos_6 = BitConverter.ToUInt16(tmpBuffer, offset);
            offset += 2;
            usClasificacion_8 = BitConverter.ToUInt16(tmpBuffer, offset);
            offset += 2;
            usTot_Campos_Last_10 = BitConverter.ToUInt16(tmpBuffer, offset);
            offset += 2;
            usLongitud_12 = BitConverter.ToUInt16(tmpBuffer, offset);
            offset += 2;
            // The name starts at byte 14 and the classification at byte 74, which matches the
            // numeric suffixes of these fields.
            Nombre_14 = Utils.Util.copyByteArray(tmpBuffer, offset, offset + NombreSize);
            offset += NombreSize;
            strNombre_14 = Utils.Util.getStringFromByteArray(Nombre_14);
            Clasificacion_74 = Utils.Util.copyByteArray(tmpBuffer, offset, offset + ClasificacionSize);
            offset += ClasificacionSize;
            strClasificacion_74 = Utils.Util.getStringFromByteArray(Clasificacion_74);

            dataOffset = 0;

            // Template fields must be parsed before last-value fields, because the second run
            // begins where the bytes consumed by the first run end.
            _PageItemTEM_var = RAWToTEMPLATEVAR(offset);

            offset += dataOffset;

            dataOffset = 0;

            _PageItemLAST_var = RAWToUPDATEVAR(offset);

            offset += dataOffset;
            // The CRC bytes count toward the page length but are not read or checked here.
            if (bIsCRCIncluded)
                offset += 2;

            HeaderTotalBytes_variable = offset;
        }

        /// <summary>
        /// Parses usTot_Campos_6 template field records starting at _dataOffset in RawData, so
        /// RawData and the header counts must already be set. Each pass drops the previous record's
        /// bytes from the front of the working copy, so every record is parsed from index 0. The
        /// first pass drops nothing because _dataOffset was reset to 0. A count of zero returns an
        /// empty list and sets dataOffset to 0.
        /// </summary>
        public List<PageItemCAMPO_TEM> RAWToTEMPLATEVAR(int _dataOffset)
        {
            List<PageItemCAMPO_TEM> ls = new List<PageItemCAMPO_TEM>();
            PageItemCAMPO_TEM item = null;

            byte[] bufferToThrough = Util.copyByteArray(RawData, _dataOffset, RawData.Length);
            _dataOffset = 0;
            int iGlobalDataOffset = 0;

            for (int i = 0; i < usTot_Campos_6; i++)
            {
                bufferToThrough = Util.copyByteArray(bufferToThrough, _dataOffset, bufferToThrough.Length);
                item = new PageItemCAMPO_TEM();
                item.IsRawDataCompressed = false;
                item.IsRawDataEncrypted = false;
                // iFieldIndex counts from 1; for these records iFieldSum takes
                // usTot_Campos_Last_10.
                item.iFieldIndex = i + 1;
                item.iFieldSum = usTot_Campos_Last_10;
                item.usFecha = usFecha;
                item.usNumPagina = usNumPagina_0;
                item.usFolioTemplate = usFolio_Template_2;

                item.bNoRecord = bNoRecord;
                item.bRecord = bRecord;
                item.bDependsofDate = bDependsofDate;
                item.bResetonDayOver = bResetonDayOver;

                // Children always parse with Util.isBufferLittleEndian, not the endianness flag
                // this template was given.
                item.fillVariables(bufferToThrough, Util.isBufferLittleEndian);
                item.StructHeaderDatos = StructHeaderDatos;
                // The child's consumed length is both the trim for the next pass and the increment
                // to the running total.
                _dataOffset = item.getHeaderTotalBytes();
                iGlobalDataOffset += _dataOffset;


                ls.Add(item);
            }
            // Example: two records of 17 and 12 bytes leave dataOffset at 29.
            this.dataOffset = iGlobalDataOffset;
            return ls;
        }

        /// <summary>
        /// Follows the same walk as RAWToTEMPLATEVAR, but over usTot_Campos_Last_10 last-value
        /// records, whose length depends on the extended bit. The caller passes the offset just
        /// past the template fields.
        /// </summary>
        public List<PageItemCAMPO_LAST> RAWToUPDATEVAR(int _dataOffset)
        {
            List<PageItemCAMPO_LAST> ls = new List<PageItemCAMPO_LAST>();
            PageItemCAMPO_LAST item = null;

            byte[] bufferToThrough = Util.copyByteArray(RawData, _dataOffset, RawData.Length);
            _dataOffset = 0;
            int iGlobalDataOffset = 0;

            for (int i = 0; i < usTot_Campos_Last_10; i++)
            {
                bufferToThrough = Util.copyByteArray(bufferToThrough, _dataOffset, bufferToThrough.Length);
                item = new PageItemCAMPO_LAST();
                item.IsRawDataCompressed = false;
                item.IsRawDataEncrypted = false;
                item.iFieldIndex = i + 1;
                item.iFieldSum = usTot_Campos_Last_10;
                item.usFecha = usFecha;
                item.usNumPagina = usNumPagina_0;
                item.usFolioTemplate = usFolio_Template_2;

                item.bNoRecord = bNoRecord;
                item.bRecord = bRecord;
                item.bDependsofDate = bDependsofDate;
                item.bResetonDayOver = bResetonDayOver;

                item.fillVariables(bufferToThrough, Util.isBufferLittleEndian);
                item.StructHeaderDatos = StructHeaderDatos;
                _dataOffset = item.getHeaderTotalBytes();
                iGlobalDataOffset += _dataOffset;


                ls.Add(item);
            }
            this.dataOffset = iGlobalDataOffset;
            return ls;
        }
    }
}
