/*
 * Parses a count-prefixed list of variable-length records into AccionesUSAItem objects.
 * fillVariables keeps the raw buffer and hands it to the private parser. The parser reads a 16-bit
 * record count at offset 0, then walks the records, each a 16-bit length L followed by L bytes.
 * Each record, with its prefix, goes to a new item's fillVariables. The total bytes consumed
 * become the value getHeaderTotalBytes reports.
 */
using System;
using System.Collections.Generic;
using Parser.Utils;

namespace Parser.DTO.DataStructs
{
    public class AccionesUSA : StructuredData
    {
        public int CuantosValores; /* 0 */
        public List<AccionesUSAItem> accionesUSAItems;
        /// <summary>
        /// Stays -1 until a non-null buffer has been parsed. After that it holds the bytes
        /// consumed: 2 for the count plus 2 + L for each record.
        /// </summary>
        private int HeaderTotalBytes_variable = -1;

        public AccionesUSA()
        {
            this.accionesUSAItems = new List<AccionesUSAItem>();
        }

        public override StructuredData Clone()
        {
            AccionesUSA newClone = (AccionesUSA)this.MemberwiseClone();
            // MemberwiseClone would leave both objects pointing at one list, so the clone's list
            // field is replaced with Util.CloneList's result.
            newClone.accionesUSAItems = Util.CloneList<AccionesUSAItem>(this.accionesUSAItems);
            return newClone;
        }

        public override StructuredData getStructuredDataType()
        {
            return new AccionesUSA();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            return StructuredDataType.AccionesUSA;
        }

        public override int getHeaderTotalBytes()
        {
            return HeaderTotalBytes_variable;
        }

        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian)
        {
            byte[] aux = null;
            AccionesUSAItem accionUSAItem = null;

            if (buffer != null)
            {
                if (isBufferLittleEndian == BitConverter.IsLittleEndian)
                {
                    aux = buffer;
                }

                int iBytesTotales = 0;
                this.CuantosValores = BitConverter.ToUInt16(aux, iBytesTotales);
                iBytesTotales = iBytesTotales + 2;
                ushort recordLength = 0;

                // Example: count 2 with lengths 10 and 6 puts the records at offsets 2 and 14 and
                // ends at 22. A count of 0 reads nothing more and ends at 2. Items are appended to
                // whatever the list already holds.
                for (int i = 1; i <= this.CuantosValores; i++)
                {
                    accionUSAItem = new AccionesUSAItem();
                    // Each item is given the parent's StructHeaderDatos before it parses.
                    accionUSAItem.StructHeaderDatos = StructHeaderDatos;

                    recordLength = BitConverter.ToUInt16(aux, iBytesTotales);
                    // The slice starts at the record's length prefix and ends after its L bytes,
                    // so the item sees its own 2-byte length first.
                    accionUSAItem.fillVariables(Util.copyByteArray(aux, iBytesTotales, iBytesTotales + recordLength + 2), Util.isBufferLittleEndian);
                    accionesUSAItems.Add(accionUSAItem);

                    iBytesTotales = iBytesTotales + 2;
                    iBytesTotales = iBytesTotales + recordLength;
                }
                HeaderTotalBytes_variable = iBytesTotales;
            }
        }

        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            this.RawData = rawData;
            setVariablesMatchBufferEndiannes(rawData, isBufferLittleEndian);
        }
    }
}
