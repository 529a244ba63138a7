using Parser.DTO.DatagramStructs;
using Parser.DTO.interfaces;
using System;

namespace Parser.DTO.DataStructs
{
    /// <summary>
    /// Encapsulates information of the packet.
    /// 
    /// Responsible for setting and getting structures from the its paylod.
    /// </summary>
    public abstract class StructuredData : IHeader, ICloneable
    {
        /*
         Dependiendo del fabricante del equipo, la CRC se entrega en orden little endian o big endian.
         En nuestro caso estámos equivocados entonces la gestion de CRCs no obtendrá el resultado correcto.                  
         */
        public static readonly int CRC_HEADER_TOTAL_BYTES = 2;

        /// <summary>
        /// Derived classes declare fields with this same name that hide the property. Reads through
        /// a base reference see only this backing value.
        /// </summary>
        private bool _isRawDataEncrypted; /*Set true to decrypt packet (many encrypted packets are intended to not be decrypted (eg. some used by broker's architecture))*/
        private bool _isRawDataCompressed; /*set true to decompress. This was not developed to security feed*/
        private StructHeaderDatos _structHeaderDatos;
        private byte[] _rawData;
        private byte[] _CRC;

        public abstract StructuredData Clone();
        public abstract int getHeaderTotalBytes();
        public abstract StructuredDataType getStructuredDataTypeEnum();
        public abstract StructuredData getStructuredDataType();

        /// <summary>
        /// TickReloj is only the receiver for the extension call. The result depends on dataType
        /// alone.
        /// </summary>
        public static StructuredDataType getStructuredDataTypeEnum(int dataType)
        {
            StructuredDataType structuredData = StructuredDataType.TickReloj;
            return structuredData.getStructuredDataTypeEnum(dataType);
        }
        /** Assemble the data in the raw data of the parent object. */
        public abstract void fillVariables(byte[] rawData, bool isBufferLittleEndian);
        #region accessors
        public StructHeaderDatos StructHeaderDatos
        {
            get { return _structHeaderDatos; }
            set { _structHeaderDatos = value; }
        }

        public byte[] CRC
        {
            get { return _CRC; }
            set { _CRC = value; }
        }

        public byte[] RawData
        {
            get { return _rawData; }
            set { _rawData = value; }
        }      

        public bool IsRawDataEncrypted
        {
            get { return _isRawDataEncrypted; }
            set { _isRawDataEncrypted = value; }
        }

        public bool IsRawDataCompressed
        {
            get { return _isRawDataCompressed; }
            set { _isRawDataCompressed = value; }
        }
        #endregion
        object ICloneable.Clone()
        {
            return this.Clone();
        }
    }
}
