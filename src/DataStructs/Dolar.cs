/*
 * Decodes a record made of a date, an item count and that many variable-length DolarItem entries
 * packed one after another. fillVariables maps the buffer onto DolarStruct and copies the 2-byte
 * date and 1-byte count, which sets the content start at offset 3. It then parses the items in
 * sequence, each starting where the previous one ended. The running total of header plus item
 * bytes is kept for getHeaderTotalBytes.
 */
using Parser.Catalogo;
using Parser.Utils;
using System;
using System.Collections.Generic;

namespace Parser.DTO.DataStructs
{
    public class Dolar : StructuredData
    {

        public static readonly int INVALID_RESULT = -1;

        
        public DolarStruct DolarStruct;
        public UInt16 Fecha_0;
        public byte CuantosDlrs_2;
        /// <summary>
        /// Backing list for DolarItems_4_var. The getter creates it on first access, so callers
        /// never get null.
        /// </summary>
        List<DolarItem> _DolarItems_4_var;

        private int HeaderTotalBytes_variable = INVALID_RESULT;
        /// <summary>
        /// Offset where the items begin, set to 3 by fillVariablesWithStruct. It stays
        /// INVALID_RESULT until fillVariables runs.
        /// </summary>
        int ContentDataIndex = INVALID_RESULT;
        public bool IsRawDataEncrypted=true;
        public bool IsRawDataCompressed=true;
        

        public List<DolarItem> DolarItems_4_var
        {
            get
            {
                if (_DolarItems_4_var == null)
                {
                    _DolarItems_4_var = new List<DolarItem>();
                }
                return _DolarItems_4_var;
            }
            set
            {
                _DolarItems_4_var = value;
            }
        }

        public override StructuredData getStructuredDataType()
        {
            return new Dolar();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            return StructuredDataType.Dolar;
        }

        public override StructuredData Clone()
        {
            Dolar copia = this.MemberwiseClone() as Dolar;
            // The item list is replaced with a clone so the copy does not share the original list.
            copia.DolarItems_4_var = Utils.Util.CloneList(this.DolarItems_4_var);
            return copia;
        }

        public override int getHeaderTotalBytes()
        {
            return HeaderTotalBytes_variable;
        }

        public override void fillVariables(byte[] rawData, Boolean isBufferLittleEndian)
        {
            RawData = rawData;
            DolarStruct = Utils.Util.ByteArrayToStructure<DolarStruct>(rawData);
            this.fillVariablesWithStruct();
        }

        private void fillVariablesWithStruct()
        {
            int locPosition = 0;
            this.Fecha_0 = DolarStruct.Fecha_0;
            locPosition += 2;
            this.CuantosDlrs_2 = DolarStruct.CuantosDlrs_2;
            locPosition += 1;
            // 2 bytes of Fecha_0 plus 1 byte of CuantosDlrs_2 gives 3.
            this.ContentDataIndex = locPosition;
            DolarItems_4_var = getItemsFromStructuredRawData();
        }

        public List<DolarItem> getItemsFromStructuredRawData()
        {
            List<DolarItem> dolarItems = new List<DolarItem>();
            DolarItem dolarItem = null;
            // The header total starts at the 3 header bytes, and each item's byte count is added
            // to it. For example, items of 10 and 12 bytes give 25.
            int TotalBytesAVariar = this.ContentDataIndex;
            HeaderTotalBytes_variable = TotalBytesAVariar;
            byte[] parcialRawData = Utils.Util.copyByteArray(RawData, TotalBytesAVariar, RawData.Length);
            TotalBytesAVariar = 0;
            for (int i = 0; i < this.CuantosDlrs_2; i++)
            {
                // Stops early when an item reports more bytes than remain, so fewer than
                // CuantosDlrs_2 items may be returned.
                if (TotalBytesAVariar < 0 || TotalBytesAVariar > parcialRawData.Length)
                {
                    break;
                }
                // Drops the bytes the previous item consumed. On the first pass the offset is 0,
                // so nothing is dropped.
                parcialRawData = Utils.Util.copyByteArray(parcialRawData, TotalBytesAVariar, parcialRawData.Length);
                dolarItem = new DolarItem();
                dolarItem.IsRawDataCompressed = false;
                dolarItem.IsRawDataEncrypted = false;
                dolarItem.fillVariables(parcialRawData, Utils.Util.isBufferLittleEndian,this.Fecha_0);
                // The header is assigned only after the item has parsed, so
                // DolarItem.fillVariables does not see it while parsing.
                dolarItem.StructHeaderDatos = this.StructHeaderDatos;
                TotalBytesAVariar = dolarItem.getHeaderTotalBytes();
                HeaderTotalBytes_variable += TotalBytesAVariar;
                dolarItems.Add(dolarItem);
            }
            return dolarItems;
           
        }
    }


}
