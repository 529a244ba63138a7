/*
 * Parses a variable-length record: a fixed prefix (three UInt16 values and a symbol length byte),
 * the symbol bytes, an item count byte, a content length, and then a content block holding that
 * many items. fillVariables marshals the bytes into ValoresConMasCambiosStruct.
 * fillVariablesWithStruct then walks the fields with a running byte index, recording where the
 * content starts and the total header size. It then calls getItemsFromStructuredRawData, which
 * expands the content through decompressStructuredRawData when it is flagged compressed, replaces
 * RawData with the expanded bytes and parses each ValoresConMasCambiosItem in turn.
 * ContentDataIndex must be set before decompression, so this order is required.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Parser.DTO;
using Parser.Exceptions;
using Parser.Utils;

namespace Parser.DTO.DataStructs
{
    [Serializable]
    public class ValoresConMasCambios : StructuredData
    {

        public ValoresConMasCambiosStruct valoresConMasCambiosStruct;

        public UInt16 TipoMercado_0;

        public UInt16 TipoValor_2;

        public UInt16 Bolsa_4;

        public Byte LongitudSimbolo_6;

        public Byte[] Simbolo_7_var;

        public Byte CuantosValores_263_var;

        public UInt16 LongitudContenido_264_var;


        private List<ValoresConMasCambiosItem> _valoresConMasCambiosItems_266_var;
        /// <summary>
        /// The getter creates an empty list on first read, so callers and Clone never see null.
        /// </summary>
        public List<ValoresConMasCambiosItem> ValoresConMasCambiosItems_266_var
        {
            get
            {
                if (_valoresConMasCambiosItems_266_var == null)
                {
                    _valoresConMasCambiosItems_266_var = new List<ValoresConMasCambiosItem>();
                }

                return _valoresConMasCambiosItems_266_var;
            }

            set
            {
                _valoresConMasCambiosItems_266_var = value;
            }
        }


        public static readonly int INVALID_RESULT = -1;

        /// <summary>
        /// Stays -1 until fillVariablesWithStruct computes it; after that it is the parsed header
        /// size, and after decompression it is the expanded data length.
        /// </summary>
        private int HeaderTotalBytes_variable = INVALID_RESULT;

        /// <summary>
        /// Byte offset of the content block within RawData; while it is -1,
        /// decompressStructuredRawData throws.
        /// </summary>
        private int ContentDataIndex = INVALID_RESULT;

        public bool IsRawDataEncrypted = true;
        /// <summary>
        /// True by default, so the first item parse decompresses; decompression sets it false, so a
        /// second call does not expand again.
        /// </summary>
        public bool IsRawDataCompressed = true;



        public override StructuredData Clone()
        {
            ValoresConMasCambios structuredDataClone = (ValoresConMasCambios)this.MemberwiseClone();

            // MemberwiseClone leaves the clone pointing at this object's list, so the clone is
            // given the result of Util.CloneList instead.
            structuredDataClone.ValoresConMasCambiosItems_266_var = Util.CloneList<ValoresConMasCambiosItem>(this.ValoresConMasCambiosItems_266_var);

            return structuredDataClone;
        }
        public override int getHeaderTotalBytes()
        {
            return HeaderTotalBytes_variable;
        }

        /*
         * 1) get VariableContent from data
         * 2) decompress VariableContent
         * 3) append uncompressed variable Content to data
         */
        public void decompressStructuredRawData()
        {
            // decompressed buffer
            byte[] uncompressedRawData = null;
            Utils.CompressionErrorCodes compressionErrorCode = Utils.CompressionErrorCodes.SinErrores;
            byte[] variablesContent;

            if (ContentDataIndex != INVALID_RESULT)
            {
                int EstimatedSize;

                // Takes the part of RawData starting at ContentDataIndex, past the header fields.
                variablesContent = Util.copyByteArray(RawData, ContentDataIndex, RawData.Length);

                // Expande reports the expanded size through EstimatedSize and the outcome through
                // compressionErrorCode; the result is then cut to EstimatedSize bytes.
                uncompressedRawData = Utils.Descompresion.Expande(variablesContent, variablesContent.Length, out EstimatedSize, ref compressionErrorCode);

                uncompressedRawData = Util.TruncateByteArray(uncompressedRawData, EstimatedSize);

                byte[] compressedRawData = uncompressedRawData;

                if (compressionErrorCode == Utils.CompressionErrorCodes.SinErrores)
                {
                    // On success RawData holds only the expanded bytes, so later reads of RawData
                    // start at the first item rather than at the record header.
                    HeaderTotalBytes_variable = compressedRawData.Length;

                    RawData = compressedRawData;

                    this.IsRawDataCompressed = false;

                }
                else
                {
                    throw new CompressionErrorException("Error en descompression. Codigo: " + compressionErrorCode);
                }
            }
            else
            {
                // Reached when fillVariablesWithStruct has not yet set ContentDataIndex.
                compressionErrorCode = CompressionErrorCodes.ErrorParametrosDeEntradaOSalida;
                throw new CompressionErrorException("Error en descompression. Codigo: " + compressionErrorCode);
            }

        }

        public override StructuredData getStructuredDataType()
        {
            return new ValoresConMasCambios();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            return StructuredDataType.ValoresConMasCambios;
        }



        private unsafe void fillVariablesWithStruct()
        {
            int CurrentIndex = 0;

            this.TipoMercado_0 = this.valoresConMasCambiosStruct.TipoMercado_0;
            // CurrentIndex counts the record's bytes as each field is consumed; after the four
            // fixed fields it is 7, the offset of the symbol.
            CurrentIndex += sizeof(UInt16);

            this.TipoValor_2 = this.valoresConMasCambiosStruct.TipoValor_2;
            CurrentIndex += sizeof(UInt16);

            this.Bolsa_4 = this.valoresConMasCambiosStruct.Bolsa_4;
            CurrentIndex += sizeof(UInt16);

            this.LongitudSimbolo_6 = this.valoresConMasCambiosStruct.LongitudSimbolo_6;
            CurrentIndex += sizeof(Byte);

            int simboloOffset = (int)Marshal.OffsetOf(typeof(ValoresConMasCambiosStruct), "Simbolo_7_var");
            // Bytes still to read from the symbol offset onward: the symbol itself, the count byte
            // and the UInt16 content length.
            int headerEnd = this.valoresConMasCambiosStruct.LongitudSimbolo_6 + sizeof(Byte) + sizeof(UInt16);

            // Rejects a symbol length that would read past the marshalled struct or past RawData.
            // For example, with LongitudSimbolo 5, RawData must hold at least 7 + 8 = 15 bytes.
            if (simboloOffset + headerEnd > Marshal.SizeOf(typeof(ValoresConMasCambiosStruct)) ||
                RawData == null || CurrentIndex + headerEnd > RawData.Length)
            {
                throw new ArgumentException("LongitudSimbolo fuera de rango: " + this.valoresConMasCambiosStruct.LongitudSimbolo_6);
            }

            fixed (byte* Simbolo_7_varPointer = &this.valoresConMasCambiosStruct.Simbolo_7_var)
            {
                this.Simbolo_7_var = Util.getByteArrayFromPointer(Simbolo_7_varPointer, (int)this.valoresConMasCambiosStruct.LongitudSimbolo_6, false);
            }

            CurrentIndex += this.valoresConMasCambiosStruct.LongitudSimbolo_6;

            // The count byte and the content length sit right after the symbol, so both are
            // reached by indexing from the start of the symbol field by LongitudSimbolo.
            fixed (byte* CuantosValores_263_varPointer = &this.valoresConMasCambiosStruct.Simbolo_7_var)
            {
                this.CuantosValores_263_var = CuantosValores_263_varPointer[this.valoresConMasCambiosStruct.LongitudSimbolo_6];
            }

            CurrentIndex += sizeof(Byte);

            fixed (byte* LongitudContenido_264_varPointer = &this.valoresConMasCambiosStruct.Simbolo_7_var)
            {
                // Read through a UInt16 pointer, so the value uses the process's native byte
                // order.
                this.LongitudContenido_264_var = *(UInt16*)(LongitudContenido_264_varPointer + (int)this.valoresConMasCambiosStruct.LongitudSimbolo_6 + sizeof(Byte));
            }

            CurrentIndex += sizeof(UInt16);

            // With a 5-byte symbol the content starts at 7 + 5 + 1 + 2 = 15, and the header total
            // becomes 15 plus the content length.
            ContentDataIndex = CurrentIndex;

            CurrentIndex += this.LongitudContenido_264_var;

            HeaderTotalBytes_variable = CurrentIndex;

            this.ValoresConMasCambiosItems_266_var = getItemsFromStructuredRawData();
        }

        public List<ValoresConMasCambiosItem> getItemsFromStructuredRawData()
        {
            List<ValoresConMasCambiosItem> ItemsList = new List<ValoresConMasCambiosItem>();
            ValoresConMasCambiosItem Item = null;
            int ItemStartIndex = 0;



            if (IsRawDataCompressed)
            {
                decompressStructuredRawData();
            }

            int lengthRawData = RawData.Length;

            byte[] bufferItem = Util.copyByteArray(RawData, ItemStartIndex, lengthRawData);


            // A count of 0 returns an empty list.
            for (int i = 0; i < this.CuantosValores_263_var; i++)
            {

                // Each pass drops the bytes the previous item used, so offsets add up: with items
                // of 20 and 30 bytes, the second starts at 20 and the third at 50 of the original
                // data.
                bufferItem = Util.copyByteArray(bufferItem, ItemStartIndex, bufferItem.Length);

                Item = new ValoresConMasCambiosItem();

                Item.IsRawDataCompressed = false;
                Item.IsRawDataEncrypted = false;

                String Simbolo = Util.getStringFromByteArray(Simbolo_7_var);

                // Each item gets its 1-based position, the item count, the parent's TipoMercado_0,
                // TipoValor_2 and Bolsa_4, and the symbol bytes with their length.
                Item.fillVariables(bufferItem, Util.isBufferLittleEndian, i + 1, this.CuantosValores_263_var, this.TipoMercado_0, this.TipoValor_2, this.Bolsa_4, this.Simbolo_7_var, Simbolo_7_var.GetLength(0));



                // The item's header size is its byte length within the buffer and becomes the
                // start of the next item.
                ItemStartIndex = Item.getHeaderTotalBytes();

                ItemsList.Add(Item);
            }

            return ItemsList;
        }

        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            RawData = rawData;

            this.valoresConMasCambiosStruct = Util.ByteArrayToStructure<ValoresConMasCambiosStruct>(rawData);

            fillVariablesWithStruct();
        }
    }

}
