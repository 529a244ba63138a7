using Parser.Utils;
using System;

namespace Parser.DTO.DataStructs
{
    /// <summary>
    /// Struct responsable de guardar toda la informacion de cada pagina serializada de tipo dolar
    /// </summary>
    public class PageItemBaja : StructuredData
    {
        public static readonly int INVALID_RESULT = -1;
        private int HeaderTotalBytes_variable = INVALID_RESULT;
        public bool IsRawDataEncrypted = false;
        public bool IsRawDataCompressed = false;

        public int dataOffset = 0;
        /// <summary>
        /// En un return del WS si este bit es 1 siempre se mandara un null en data_page_item
        /// </summary>
        public bool bNoRecord = false;

        private static readonly byte MASK_NORECORD = (byte)1;

        /// <summary>
        /// En un return del WS si este bit es 1 siempre se mandara un el Record
        /// </summary>
        public bool bRecord = false;
        private static readonly byte MASK_RECORD = (byte)2;

        ///<summary>
        /// Indica que los datos se encuentran comprimidos y el bit es activado a partir de la interfaz. En caso de que el template no tenga marca de compresion
        /// este bit no sera tomado en cuenta. Los datos se encontraran comprimidos cunando la pelicula entre a COMPRESSION_THRESHOLD
        /// </summary>  
        public bool bContainCompressed = false;
        private static readonly byte MASK_COMPRESSED = (byte)4;

        /// <summary>
        /// True si la pagina contendra un CRC
        /// </summary>
        public bool bIsCRCIncluded = false;
        private static readonly byte MASK_CRCINCLUDED = (byte)8;

        /// <summary>
        /// True si la data depende de la fecha, si esto es asi todas las peliculas de las que depende se deben borrar cuando llega la fecha_profundidad 0
        /// </summary>
        public bool bDependsofDate = false;
        private static readonly byte MASK_DEPENDSONDATE = (byte)16;

        /// <summary>
        ///  True si la data de esta pelicula se reset a 0 cuando llega la fecha_profundidad 0
        /// </summary>
        public bool bResetonDayOver = false;
        private static readonly byte MASK_RESETONDAYOVER = (byte)32;

        public ushort usFecha;
        public ushort usNumPagina_0;
        public ushort usFolio_Template_2;
        public byte[] usFlags_4;
        public override StructuredData Clone()
        {
            return MemberwiseClone() as PageItemBaja;
        }

        public override int getHeaderTotalBytes()
        {
            return HeaderTotalBytes_variable;
        }

        public override StructuredData getStructuredDataType()
        {
            // This returns a Dolar instance rather than PageItemBaja.
            return new Dolar();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            return StructuredDataType.PaginasBAJA;
        }

        private void fillVariablesWithStruct()
        {
        }
        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            RawData = rawData;
            setVariablesMatchBufferEndiannes(RawData, isBufferLittleEndian);
        }
        public void fillVariables(byte[] rawData, bool isBufferLittleEndian, ushort Fecha)
        {
            RawData = rawData;
            setVariablesMatchBufferEndiannes(RawData, isBufferLittleEndian, Fecha);
        }

        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian)
        {
        }

        /// <summary>
        /// Page header layout: 2 bytes page number, 2 bytes template folio, 2 bytes flags, then an
        /// optional 2-byte CRC.
        /// </summary>
        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian, ushort usFecha)
        {
            byte[] auxBuffer = null;
            if (buffer != null)
            {
                // The buffer is used only when its byte order matches the machine's. Otherwise
                // auxBuffer stays null, and the BitConverter read below throws
                // ArgumentNullException. The same happens for a null buffer.
                if (isBufferLittleEndian == BitConverter.IsLittleEndian)
                    auxBuffer = buffer;
            }
            this.usFecha = usFecha;
            int walker = 0;
            usNumPagina_0 = BitConverter.ToUInt16(auxBuffer, walker);
            walker += 2;
            usFolio_Template_2 = BitConverter.ToUInt16(auxBuffer, walker);//Campo para donde se debe de enrutar el mensaje
            walker += 2;
            usFlags_4 = Util.copyByteArray(auxBuffer, walker, walker + 2);
            walker += 2;
            // Only the first flags byte is decoded. The second is copied but no flag is read from
            // it.
            bNoRecord = (usFlags_4[0] & MASK_NORECORD) != 0;
            bRecord = (usFlags_4[0] & MASK_RECORD) != 0;
            bContainCompressed = (usFlags_4[0] & MASK_COMPRESSED) != 0;
            bIsCRCIncluded = (usFlags_4[0] & MASK_CRCINCLUDED) != 0;
            bDependsofDate = (usFlags_4[0] & MASK_DEPENDSONDATE) != 0;
            bResetonDayOver = (usFlags_4[0] & MASK_RESETONDAYOVER) != 0;


            // The CRC is only skipped so the header size covers it; its value is not checked.
            // Example: with the CRC flag set, the header size is 8 instead of 6.
            if (bIsCRCIncluded)
                walker += 2;
            HeaderTotalBytes_variable = walker;
        }
    }
}
