/*
 * Parses a block of pages: a 4-byte header of date, operation code and page count, followed by
 * that many pages of one kind chosen by the code. fillVariables maps the raw bytes onto
 * PaginasStruct to read the header. fillVariablesWithStruct then dispatches to ProcessTemplate,
 * ProcessUpdate or ProcessBaja starting at byte 4. Each of these walks the pages one at a time,
 * trimming each page's reported length off the front of a working copy so the next page starts at
 * index 0. Each also passes the block date into every page.
 */
using System.Collections.Generic;
using Parser.DTO.DataStructs;
using Parser.Utils;

namespace Parser.DTO.DataStructs
{
    public class Paginas : StructuredData
    {
        /// <summary>
        /// These values are the ones the switch compares Codigo_2 against; refresh and update share
        /// one page layout.
        /// </summary>
        public enum PAGESCODES { _TEMPLATE_CODE = 0, _REFRESH_CODE = 1, _UPDATE_CODE = 2, _BAJA_CODE = 3, NONE = -1 };
        public static readonly int INVALID_RESULT = -1;

        private int HeaderTotalBytes_variable = INVALID_RESULT;
        private int ContentDataIndex = INVALID_RESULT;

        public bool IsRawDataEncrypted = true;
        public bool IsRawDataCompressed = true;

        public PaginasStruct PaginasStruct;
        public ushort Fecha_0;
        public byte Codigo_2;
        public byte Tot_Paginas_3;
        /// <summary>
        /// Holds the matched code as an int. It keeps its earlier value, 0 on a new instance, when
        /// Codigo_2 matches no case.
        /// </summary>
        public int _CODE;
        private List<PageItemTemplate> _PageItemTemplate_var;
        private List<PageItemUpdate> _PageItemUpdate_var;
        private List<PageItemBaja> _PageItemBaja_var;
        private string strCurrentProcess = "";

        /// <summary>
        /// The three list properties create an empty list on first read, so callers never get null
        /// even when the block held another kind of page. fillVariablesWithStruct sets the backing
        /// fields directly.
        /// </summary>
        public List<PageItemTemplate> PageItemTemplate_var
        {
            get
            {
                if (_PageItemTemplate_var == null)
                {
                    _PageItemTemplate_var = new List<PageItemTemplate>();
                }
                return _PageItemTemplate_var;
            }
            set
            {
                _PageItemTemplate_var = value;
            }
        }
        public List<PageItemUpdate> PageItemUpdate_var
        {
            get
            {
                if (_PageItemUpdate_var == null)
                {
                    _PageItemUpdate_var = new List<PageItemUpdate>();
                }
                return _PageItemUpdate_var;
            }
            set
            {
                _PageItemUpdate_var = value;
            }
        }
        public List<PageItemBaja> PageItemBaja_var
        {
            get
            {
                if (_PageItemBaja_var == null)
                {
                    _PageItemBaja_var = new List<PageItemBaja>();
                }
                return _PageItemBaja_var;
            }
            set
            {
                _PageItemBaja_var = value;
            }
        }

        public override StructuredData getStructuredDataType()
        {
            return new Paginas();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            return StructuredDataType.Paginas;
        }

        /// <summary>
        /// Shallow copy: the clone shares RawData, PaginasStruct's source bytes and the page lists.
        /// </summary>
        public override StructuredData Clone()
        {
            return MemberwiseClone() as Paginas;
        }

        public override int getHeaderTotalBytes()
        {
            return HeaderTotalBytes_variable;
        }

        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            RawData = rawData;
            // The struct supplies only the header values; the pages themselves are parsed from
            // RawData, so RawData must be assigned first.
            PaginasStruct = Util.ByteArrayToStructure<PaginasStruct>(rawData);
            fillVariablesWithStruct();
        }


        private void fillVariablesWithStruct()
        {
            // offset counts header bytes and reaches 4, where the first page starts.
            int offset = 0;
            Fecha_0 = this.PaginasStruct.Fecha_0;
            offset += 2;
            Codigo_2 = this.PaginasStruct.Codigo_2;
            offset += 1;
            Tot_Paginas_3 = this.PaginasStruct.Tot_Paginas_3;
            offset += 1;

            switch (Codigo_2)
            {
                case (int)PAGESCODES._TEMPLATE_CODE:
                    {
                        _CODE = (int)Paginas.PAGESCODES._TEMPLATE_CODE;
                        _PageItemTemplate_var = ProcessTemplate(offset);
                        break;
                    }
                case (int)PAGESCODES._UPDATE_CODE:
                    {
                        _CODE = (int)Paginas.PAGESCODES._UPDATE_CODE;
                        _PageItemUpdate_var = ProcessUpdate(offset);
                        break;
                    }
                // Refresh pages use the update layout and land in the same list; only _CODE tells
                // them apart.
                case (int)PAGESCODES._REFRESH_CODE:
                    {
                        _CODE = (int)Paginas.PAGESCODES._REFRESH_CODE;
                        _PageItemUpdate_var = ProcessUpdate(offset);
                        break;
                    }
                case (int)PAGESCODES._BAJA_CODE:
                    {
                        _CODE = (int)Paginas.PAGESCODES._BAJA_CODE;
                        _PageItemBaja_var = ProcessBaja(offset);
                        break;
                    }
            }
        }
   

        /// <summary>
        /// Parses Tot_Paginas_3 template pages starting at dataOffset. The first pass trims
        /// nothing; each later pass drops the previous page's length. For example, pages of 200 and
        /// 150 bytes make the second pass start 200 bytes in and the third 150 bytes further. A
        /// count of zero returns an empty list.
        /// </summary>
        public List<PageItemTemplate> ProcessTemplate(int dataOffset)
        {
            List<PageItemTemplate> pageItems = new List<PageItemTemplate>();
            PageItemTemplate item = null;
            byte[] bufferToThrough = Util.copyByteArray(RawData, dataOffset, RawData.Length);
            dataOffset = 0;

            for (int i = 0; i < Tot_Paginas_3; i++)
            {
                bufferToThrough = Util.copyByteArray(bufferToThrough, dataOffset, bufferToThrough.Length);
                item = new PageItemTemplate();
                item.IsRawDataCompressed = false;
                item.IsRawDataEncrypted = false;
                item.fillVariables(bufferToThrough, Util.isBufferLittleEndian, Fecha_0);
                item.StructHeaderDatos = StructHeaderDatos;
                dataOffset = item.getHeaderTotalBytes();
                pageItems.Add(item);
            }
            return pageItems;
        }

        public List<PageItemUpdate> ProcessUpdate(int dataOffset)
        {
            List<PageItemUpdate> pageItems = new List<PageItemUpdate>();
            PageItemUpdate item = null;
            byte[] bufferToThrough = Util.copyByteArray(RawData, dataOffset, RawData.Length);
            dataOffset = 0;

            for (int i = 0; i < Tot_Paginas_3; i++)
            {           
                strCurrentProcess = (_CODE == (int)PAGESCODES._UPDATE_CODE) ? "**UPDATE**" : "**REFRESH**";
                bufferToThrough = Util.copyByteArray(bufferToThrough, dataOffset, bufferToThrough.Length);
                item = new PageItemUpdate();
                item.IsRawDataCompressed = false;
                item.IsRawDataEncrypted = false;
                // Here StructHeaderDatos is given to the page before its parse, whereas the
                // template and baja walkers assign it afterwards.
                item.StructHeaderDatos = StructHeaderDatos;
                item.fillVariables(bufferToThrough, Util.isBufferLittleEndian,Fecha_0);
                dataOffset = item.getHeaderTotalBytes();


                pageItems.Add(item);
            }
            return pageItems;
        }

        /// <summary>
        /// Walks Tot_Paginas_3 PageItemBaja pages the same way. It relies only on each page's
        /// date-taking fillVariables and its reported length.
        /// </summary>
        public List<PageItemBaja> ProcessBaja(int dataOffset)
        {
            List<PageItemBaja> pageItems = new List<PageItemBaja>();
            PageItemBaja item = null;
            byte[] bufferToThrough = Util.copyByteArray(RawData, dataOffset, RawData.Length);
            dataOffset = 0;

            for (int i = 0; i < Tot_Paginas_3; i++)
            {
                bufferToThrough = Util.copyByteArray(bufferToThrough, dataOffset, bufferToThrough.Length);
                item = new PageItemBaja();
                item.IsRawDataCompressed = false;
                item.IsRawDataEncrypted = false;
                item.fillVariables(bufferToThrough, Util.isBufferLittleEndian,Fecha_0);
                item.StructHeaderDatos = StructHeaderDatos;
                dataOffset = item.getHeaderTotalBytes();


                pageItems.Add(item);
            }
            return pageItems;
        }
    }
}
