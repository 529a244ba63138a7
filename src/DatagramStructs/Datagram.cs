/*
 * Holds one message as its raw bytes plus the pieces parsed from them: a versioned main header, a
 * 12-byte routing header, the symbol bytes, a 9-byte information header and the structured
 * payload. Payload position and size are derived rather than stored. getDataIndex adds the piece
 * sizes in that order. getDataSize subtracts the routing, symbol and information sizes from the
 * main header's length value. The byte count and hex text are recomputed from DatagramRawData on
 * each read. Clone deep-copies the header and payload objects but shares the byte arrays.
 */
using Parser.DTO.DataStructs;
using System;
using Parser.Utils;

namespace Parser.DTO.DatagramStructs
{
    /// <summary>
    /// Contiene todos los objetos definidos en
    /// Mensaje2017
    /// </summary>
    public class Datagram : ICloneable
    {
        private byte[] _datagramRawData;
        private string _datagramRawDataString;
        private int _datagramBytesSize;

        private StructHeader _structHeader;
        private StructHeaderRuteoVersion7 _structHeaderRuteo;
        private byte[] _simbolo;
        private StructHeaderInformacion _structHeaderInfo;
        /// <summary>
        /// This field is public even though the StructuredData property wraps it; both refer to the
        /// same object.
        /// </summary>
        public StructuredData _structuredData;
        public StructHeader StructHeader
        {
            get
            {
                return _structHeader;
            }

            set
            {
                _structHeader = value;
            }
        }
        public StructHeaderRuteoVersion7 StructHeaderRuteo
        {
            get
            {
                return _structHeaderRuteo;
            }

            set
            {
                _structHeaderRuteo = value;
            }
        }
        public byte[] Simbolo
        {
            get
            {
                return _simbolo;
            }

            set
            {
                _simbolo = value;
            }
        }
        public StructHeaderInformacion StructHeaderInfo
        {
            get
            {
                return _structHeaderInfo;
            }

            set
            {
                _structHeaderInfo = value;
            }
        }
        public StructuredData StructuredData
        {
            get
            {
                return _structuredData;
            }

            set
            {
                _structuredData = value;
            }
        }
        /// <summary>
        /// While no raw data is set, returns the stored value, which the constructor sets to 0.
        /// Otherwise it caches the array length and returns that.
        /// </summary>
        public int DatagramBytesSize
        {
            get
            {
                //Se calcula si no existe.
                if (_datagramRawData != null)
                {
                    _datagramBytesSize = _datagramRawData.Length;
                }
                return _datagramBytesSize;
            }
        }

        public byte[] DatagramRawData
        {
            get
            {
                return _datagramRawData;
            }

            set
            {
                _datagramRawData = value;
            }
        }

        /// <summary>
        /// Rebuilds the hex text from the whole array on every read, so each repeated read repeats
        /// the conversion. Without raw data it returns the "" set by the constructor.
        /// </summary>
        public string DatagramRawDataString
        {
            get
            {
                //Actualizamos cuando realmente se traten
                if (_datagramRawData != null)
                {
                    _datagramRawDataString = Util.getHexStringFromByteArray(_datagramRawData);
                }
                return _datagramRawDataString;
            }
        }


        object ICloneable.Clone() => Clone();

        public virtual Datagram Clone()
        {
            // MemberwiseClone shares references, so each header and the payload are replaced below
            // with their own Clone. _datagramRawData and _simbolo stay shared with the original.
            Datagram props = this.MemberwiseClone() as Datagram;
            if (this.StructHeader != null)
            {
                props.StructHeader = this.StructHeader.Clone();
            }
            else
            {
                props.StructHeader = null;
            }
            if (StructHeaderInfo != null)
            {
                props.StructHeaderInfo = this.StructHeaderInfo.Clone();
            }
            else
            {
                props.StructHeaderInfo = null;
            }
            if (this.StructHeaderRuteo != null)
            {
                props.StructHeaderRuteo = this.StructHeaderRuteo.Clone();
            }
            else
            {
                props.StructHeaderRuteo = null;
            }

            if (StructuredData != null)
            {
                props.StructuredData = this.StructuredData.Clone();
            }
            else
            {
                props.StructuredData = null;
            }
            return props;
        }

        public Datagram()
        {
            _datagramRawDataString = "";
            _structHeader = null;
            _simbolo = null;
            _datagramRawData = null;
            _datagramBytesSize = 0;
            // Only the routing and information headers get placeholder instances. StructHeader and
            // Simbolo start as null and must be set before getDataIndex is called.
            _structHeaderRuteo = new StructHeaderRuteoVersion7(); //para evitar nulls
            _structHeaderInfo = new StructHeaderInformacion(); //para evitar nulls
        }

        /// <summary>
        /// Indica en cuál indice de los datos se encuentra el structuredData
        /// </summary>
        /// <returns></returns>
        public int getDataIndex()
        {
            // Sums the piece sizes in order. With a 6-byte StructHeaderVersion7 and a 3-byte
            // symbol, the result is 6 + 12 + 3 + 9 = 30. A null Simbolo throws here, whereas
            // getDataSize counts it as 0.
            return StructHeader.getHeaderTotalBytes()
                + StructHeaderRuteo.getHeaderTotalBytes()
                + Simbolo.Length
                + StructHeaderInfo.getHeaderTotalBytes();
        }

        public int getDataSize()
        {

            int simboloLength = 0;
            if (Simbolo != null)
            {
                simboloLength = Simbolo.Length;
            }

            int nLongDatos = StructHeader.getLongitudDatosValue();
            int headerRuteoLength = StructHeaderRuteo.getHeaderTotalBytes();
            int headerinfolength = StructHeaderInfo.getHeaderTotalBytes();
            // The length value counts everything after the main header. A length of 100 with a
            // 3-byte symbol gives 100 - 12 - 3 - 9 = 76. A length smaller than the fixed parts
            // yields a negative result, and a null StructHeader throws.
            int nStructuredData = nLongDatos - headerRuteoLength - simboloLength - headerinfolength;

            return nStructuredData;
        }

    }
}
