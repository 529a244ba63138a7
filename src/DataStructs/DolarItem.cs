/*
 * Decodes one dollar quote record whose optional fields are governed by bit masks and whose body
 * may be compressed. The three-argument fillVariables stores the raw bytes and the caller's date,
 * then the parser reads a fixed prefix: total size, main mask, five 16-bit values and a provider
 * name. It then optionally strips a CRC and expands the body. Finally it reads a variable-length
 * field mask followed by only the fields whose bits are set, in a fixed order. The record's size
 * in the source buffer is left in HeaderTotalBytes_variable for getHeaderTotalBytes.
 */
using System;
using Parser.Utils;
using Parser.Exceptions;
namespace Parser.DTO.DataStructs
{
    public class DolarItem : StructuredData
    {
        /// <summary>
        /// Holds -1 until a record has been parsed by the three-argument fillVariables.
        /// </summary>
        private int HeaderTotalBytes_variable = INVALID_RESULT;
        public static readonly int INVALID_RESULT = -1;

        public bool IsRawDataEncrypted = true;
        public bool IsRawDataCompressed = true;

        public ushort usFecha;          /* + */
        public ushort usSize_0;         /* 0 */
        /// <summary>
        /// Main mask bits: 0x01 means a compressed body, 0x02 a trailing 2-byte CRC, and 0x04 sets
        /// bIsBDContain. They are decoded into the three flags below on every parse.
        /// </summary>
        public byte bMask_2;            /* 2 */
        public bool bIsContainCompressed = false;
        public bool bIsCRCIncluded = false;
        public bool bIsBDContain = false;

        public ushort usFolioAccion_4;  /* 4 */
        public ushort usFolioCID_6;     /* 6 */
        public ushort usHora_8;         /* 8 */

        public ushort usTipoValor_10;   /* 10 */
        public ushort usTipoMercado_12; /* 12 */

        public byte btTamProveedor_13;  /* 13 */
        /// <summary>
        /// Provider bytes copied out of the prefix; btTamProveedor_13 gives their count, 0 to 255.
        /// </summary>
        public byte[] Proveedor = null;   /* 14 */

        /// <summary>
        /// Number of field-mask bytes at the start of the body. Only the first three are decoded,
        /// each unlocking up to eight optional fields.
        /// </summary>
        public byte btTamMascara; /* +btTamProveedor_13 */
         public byte[] Mascara = null; /* +btTamProveedor_13 */

        private static readonly byte MAIN_MASK_COMPRESSED = 0x01;
        private static readonly byte MAIN_MASK_CRC_INCLUDED = 0x02;
        private static readonly byte MAIN_MASK_BD = 0x04;

        public byte btIndicCierre/* +btTamProveedor_13 */;
        /// <summary>
        /// When set, the 1-byte btIndicCierre is the first optional field in the body.
        /// </summary>
        public bool bIndicadorCierre = false;

        public float fComparaPrecio;/* +btTamProveedor_13 */
        public float fVentaPrecio;/* +btTamProveedor_13 */
        public float fCompraVarPTS;/* +btTamProveedor_13 */
        public float fVentaVarPTS;/* +btTamProveedor_13 */
        public float fH24CompraPrecio;/* +btTamProveedor_13 */
        public float fH24VentaPrecio;/* +btTamProveedor_13 */
        public float fH24CompraVarPTS;/* +btTamProveedor_13 */
        public float fH24VentaVarPTS;/* +btTamProveedor_13 */
        public float fH48CompraPrecio;/* +btTamProveedor_13 */
        public float fH48VentaPrecio;/* +btTamProveedor_13 */
        public float fH48CompraVarPTS;/* +btTamProveedor_13 */
        public float fH48VentaVarPTS;/* +btTamProveedor_13 */
        public float fDatosSpread;/* +btTamProveedor_13 */
        public float fH24Spread;/* +btTamProveedor_13 */
        public float fH48Spread;/* +btTamProveedor_13 */
        public float fDolarRep;/* +btTamProveedor_13 */
        public float fDolarBase;/* +btTamProveedor_13 */
        /// <summary>
        /// The only 16-bit optional field; every other value in this group is a 4-byte float.
        /// </summary>
        public ushort usFechaCaduc;/* +btTamProveedor_13 */
        public float fH48VentaMax;/* +btTamProveedor_13 */
        public float fH48VentaMin;/* +btTamProveedor_13 */

        /// <summary>
        /// Presence flags set from the field mask. A field whose flag is false is not read and
        /// keeps its previous value.
        /// </summary>
        public bool bCompraPrecio = false;
        public bool bVentaPrecio = false;
        public bool bCompraVarPts = false;
        public bool bVentaVarPts = false;
        public bool bH24CompraPrecio = false;
        public bool bH24VentaPrecio = false;
        public bool bH24CompraVarPts = false;
        public bool bH24VentaVarPts = false;
        public bool bH48CompraPrecio = false;
        public bool bH48VentaPrecio = false;
        public bool bH48VarCompraPts = false;
        public bool bH48VarVentaPts = false;
        public bool bDatosCashSpread = false;
        public bool bH24Spread = false;
        public bool bH48Spread = false;
        public bool bDolarRepres = false;
        public bool bDolarBase = false;
        public bool bFechaCaducidad = false;
        public bool bH48VentaMax = false;
        public bool bH48VentaMin = false;


        /// <summary>
        /// Bits of Mascara[0].
        /// </summary>
        private static readonly byte MASK_INDICADOR_CIERRE = 0x01;
        private static readonly byte MASK_CASH_COMPRA_PRECIO = 0x02;
        private static readonly byte MASK_CASH_VENTA_PRECIO = 0x04;
        private static readonly byte MASK_CASH_COMPRA_VAR_PTS = 0x08;
        private static readonly byte MASK_CASH_VENTA_VAR_PTS = 0x10;
        private static readonly byte MASK_H24_COMPRA_PRECIO = 0x20;
        private static readonly byte MASK_H24_VENTA_PRECIO = 0x40;
        private static readonly byte MASK_H24_COMPRA_VAR_PTS = 0x80;

        /// <summary>
        /// Bits of Mascara[1]. The values repeat those of Mascara[0], so each constant only has
        /// meaning against its own byte.
        /// </summary>
        private static readonly byte MASK_H24_VENTA_VAR_PTS = 0x01;
        private static readonly byte MASK_H48_COMPRA_PRECIO = 0x02;
        private static readonly byte MASK_H48_VENTA_PRECIO = 0x04;
        private static readonly byte MASK_H48_VAR_COMPRA_PTS = 0x08;
        private static readonly byte MASK_H48_VAR_VENTA_PTS = 0x10;
        private static readonly byte MASK_DATOS_CASH_SPREAD = 0x20;
        private static readonly byte MASK_H24_SPREAD = 0x40;
        private static readonly byte MASK_H48_SPREAD = 0x80;

        /// <summary>
        /// Bits of Mascara[2].
        /// </summary>
        private static readonly byte MASK_DOLAR_REPRESENT = 0x01;
        private static readonly byte MASK_DOLAR_BASE = 0x04;
        private static readonly byte MASK_FECHA_CADUCIDAD = 0x08;
        private static readonly byte MASK_H48_VENTA_MAX = 0x10;
        private static readonly byte MASK_H48_VENTA_MIN = 0x20;

        public override StructuredData Clone()
        {
            // Shallow copy: the Proveedor, Mascara and RawData arrays are shared with the
            // original, so changing their contents affects both objects.
            return (DolarItem)this.MemberwiseClone();
        }

        public override int getHeaderTotalBytes()
        {
            return this.HeaderTotalBytes_variable;
        }

        public override StructuredData getStructuredDataType()
        {
            // Returns an instance of the containing Dolar type rather than a DolarItem, matching
            // the Dolar enum value below.
            return new Dolar();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            return StructuredDataType.Dolar;
        }

        private void fillVariablesWithStruct()
        {
        }
    
        /// <summary>
        /// Entry point that decodes the record. usFecha comes from the caller and is stored as
        /// given, not read from the bytes.
        /// </summary>
        public void fillVariables(byte[] rawData, bool isBufferLittleEndian, ushort usFecha)
        {
            this.RawData = rawData;
            setVariablesMatchBufferEndiannes(this.RawData, isBufferLittleEndian, usFecha);
        }
        
        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            this.RawData = rawData;
            setVariablesMatchBufferEndiannes(this.RawData, isBufferLittleEndian);
        }

        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian)
        {
            
        }

        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian, ushort usFecha)
        {
            byte[] aux = null;
            if (buffer != null)
            {
                // The buffer is used directly only when its byte order matches the machine's,
                // because BitConverter reads in machine order.
                if (isBufferLittleEndian == BitConverter.IsLittleEndian)
                {
                    aux = buffer;
                }
            }
            this.usFecha = usFecha;

            // Fixed prefix as read here: size at 0, main mask at 2, five 16-bit values at 3, 5, 7,
            // 9 and 11, provider length at 13 and provider bytes from 14.
            int k = 0;
            this.usSize_0 = BitConverter.ToUInt16(aux, k);
            k = k + 2;
            this.bMask_2 = aux[k];
            k = k + 1;

            this.bIsContainCompressed = (this.bMask_2 & MAIN_MASK_COMPRESSED) != 0;
            this.bIsCRCIncluded = (this.bMask_2 & MAIN_MASK_CRC_INCLUDED) != 0;
            this.bIsBDContain = (this.bMask_2 & MAIN_MASK_BD) != 0;

            this.usFolioAccion_4 = BitConverter.ToUInt16(aux, k);
            k = k + 2;
            this.usFolioCID_6 = BitConverter.ToUInt16(aux, k);
            k = k + 2;
            this.usHora_8 = BitConverter.ToUInt16(aux, k);
            k = k + 2;
            this.usTipoValor_10 = BitConverter.ToUInt16(aux, k);
            k = k + 2;
            this.usTipoMercado_12 = BitConverter.ToUInt16(aux, k);
            k = k + 2;
            this.btTamProveedor_13 = aux[k];
            k = k + 1;

            // Takes btTamProveedor_13 bytes, after which k points at the body. For example, a
            // 5-byte provider puts the body at 19.
            this.Proveedor = Util.copyByteArray(aux, k, k + this.btTamProveedor_13);
            k = k + this.btTamProveedor_13;

            // Uncompressed case: the body is everything after the provider up to the end of the
            // buffer.
            byte[] Buffer_Auxiliar = Util.copyByteArray(aux, k, aux.Length);

            if (this.bIsContainCompressed)
            {
                // Compressed case: the body is the slice from k up to usSize_0, the record's total
                // size. If a CRC is present, its last 2 bytes are dropped before expanding.
                // Example: usSize_0 40 with a 5-byte provider takes offsets 19 up to 40.
                byte[] bufferMemoriaDescompresion = Util.copyByteArray(aux, k, this.usSize_0);
                if (this.bIsCRCIncluded)
                    bufferMemoriaDescompresion = Util.copyByteArray(bufferMemoriaDescompresion, 0, bufferMemoriaDescompresion.Length - 2);

                int iTamDescompresion = 0;
                CompressionErrorCodes ErrorLog = CompressionErrorCodes.OK_NO_ERROR;
                Buffer_Auxiliar = Descompresion.Expande(bufferMemoriaDescompresion, bufferMemoriaDescompresion.Length, out iTamDescompresion, ref ErrorLog);

                // The expanded result is first cut to the reported length. A non-OK error code
                // then throws CompressionErrorException, so no body field is read from a failed
                // expansion.
                Buffer_Auxiliar = Util.TruncateByteArray(Buffer_Auxiliar, iTamDescompresion);
                if (ErrorLog != CompressionErrorCodes.OK_NO_ERROR)
                {
                    throw new CompressionErrorException("Error en descompression. Codigo: " + ErrorLog);
                }

            }

            // iPosInicial remembers where the body began in the source buffer. k restarts at 0
            // because every later read indexes Buffer_Auxiliar.
            int iPosInicial = k;
            k = 0;

            // Body layout: one length byte, that many mask bytes, then the optional fields.
            this.btTamMascara = Buffer_Auxiliar[k];
            k = k + 1;
            this.Mascara = Util.copyByteArray(Buffer_Auxiliar, k, k + this.btTamMascara);
            k = k + this.btTamMascara;

            int kmascara = 0;
            // Each mask byte is decoded only if present. With btTamMascara 1, the flags of the
            // second and third bytes are left unchanged, which means false on a fresh object.
            if (this.btTamMascara >= 1)
            {
                this.bIndicadorCierre = (this.Mascara[kmascara] & MASK_INDICADOR_CIERRE) != 0;

                this.bCompraPrecio = (this.Mascara[kmascara] & MASK_CASH_COMPRA_PRECIO) != 0;
                this.bVentaPrecio = (this.Mascara[kmascara] & MASK_CASH_VENTA_PRECIO) != 0;
                this.bCompraVarPts = (this.Mascara[kmascara] & MASK_CASH_COMPRA_VAR_PTS) != 0;
                this.bVentaVarPts = (this.Mascara[kmascara] & MASK_CASH_VENTA_VAR_PTS) != 0;
                this.bH24CompraPrecio = (this.Mascara[kmascara] & MASK_H24_COMPRA_PRECIO) != 0;
                this.bH24VentaPrecio = (this.Mascara[kmascara] & MASK_H24_VENTA_PRECIO) != 0;
                this.bH24CompraVarPts = (this.Mascara[kmascara] & MASK_H24_COMPRA_VAR_PTS) != 0;
            }

            if (this.btTamMascara >= 2)
            {
                kmascara = kmascara + 1;
                this.bH24VentaVarPts = (this.Mascara[kmascara] & MASK_H24_VENTA_VAR_PTS) != 0;
                this.bH48CompraPrecio = (this.Mascara[kmascara] & MASK_H48_COMPRA_PRECIO) != 0;
                this.bH48VentaPrecio = (this.Mascara[kmascara] & MASK_H48_VENTA_PRECIO) != 0;
                this.bH48VarCompraPts = (this.Mascara[kmascara] & MASK_H48_VAR_COMPRA_PTS) != 0;
                this.bH48VarVentaPts = (this.Mascara[kmascara] & MASK_H48_VAR_VENTA_PTS) != 0;
                this.bDatosCashSpread = (this.Mascara[kmascara] & MASK_DATOS_CASH_SPREAD) != 0;
                this.bH24Spread = (this.Mascara[kmascara] & MASK_H24_SPREAD) != 0;
                this.bH48Spread = (this.Mascara[kmascara] & MASK_H48_SPREAD) != 0;
            }

            if (this.btTamMascara >= 3)
            {
                kmascara = kmascara + 1;

                this.bDolarRepres = (this.Mascara[kmascara] & MASK_DOLAR_REPRESENT) != 0;
                this.bDolarBase = (this.Mascara[kmascara] & MASK_DOLAR_BASE) != 0;
                this.bFechaCaducidad = (this.Mascara[kmascara] & MASK_FECHA_CADUCIDAD) != 0;
                this.bH48VentaMax = (this.Mascara[kmascara] & MASK_H48_VENTA_MAX) != 0;
                this.bH48VentaMin = (this.Mascara[kmascara] & MASK_H48_VENTA_MIN) != 0;
            }

            // Optional fields are read in this fixed order, each advancing k by its size: 1 byte
            // for the close indicator, 2 for the expiry date, 4 for every float. Reordering these
            // blocks would shift every later offset. Example: mask length 2 with bytes 0x03, 0x00
            // reads the close indicator at body offset 3 and fComparaPrecio at 4 to 7, leaving k
            // at 8.
            if (this.bIndicadorCierre)
            {
                this.btIndicCierre = Buffer_Auxiliar[k];
                k = k + 1;
            }

            if (this.bCompraPrecio)
            {
                this.fComparaPrecio = BitConverter.ToSingle(Buffer_Auxiliar, k);
                k = k + 4;
            }

            if (this.bVentaPrecio)
            {
                this.fVentaPrecio = BitConverter.ToSingle(Buffer_Auxiliar, k);
                k = k + 4;
            }

            if (this.bCompraVarPts)
            {
                this.fCompraVarPTS = BitConverter.ToSingle(Buffer_Auxiliar, k);
                k = k + 4;
            }

            if (this.bVentaVarPts)
            {
                this.fVentaVarPTS = BitConverter.ToSingle(Buffer_Auxiliar, k);
                k = k + 4;
            }

            if (this.bH24CompraPrecio)
            {
                this.fH24CompraPrecio = BitConverter.ToSingle(Buffer_Auxiliar, k);
                k = k + 4;
            }

            if (this.bH24VentaPrecio)
            {
                this.fH24VentaPrecio = BitConverter.ToSingle(Buffer_Auxiliar, k);
                k = k + 4;
            }

            if (this.bH24CompraVarPts)
            {
                this.fH24CompraVarPTS = BitConverter.ToSingle(Buffer_Auxiliar, k);
                k = k + 4;
            }

            if (this.bH24VentaVarPts)
            {
                this.fH24VentaVarPTS = BitConverter.ToSingle(Buffer_Auxiliar, k);
                k = k + 4;
            }

            if (this.bH48CompraPrecio)
            {
                this.fH48CompraPrecio = BitConverter.ToSingle(Buffer_Auxiliar, k);
                k = k + 4;
            }

            if (this.bH48VentaPrecio)
            {
                this.fH48VentaPrecio = BitConverter.ToSingle(Buffer_Auxiliar, k);
                k = k + 4;
            }

            if (this.bH48VarCompraPts)
            {
                this.fH48CompraVarPTS = BitConverter.ToSingle(Buffer_Auxiliar, k);
                k = k + 4;
            }

            if (this.bH48VarVentaPts)
            {
                this.fH48VentaVarPTS = BitConverter.ToSingle(Buffer_Auxiliar, k);
                k = k + 4;
            }

            if (this.bDatosCashSpread)
            {
                this.fDatosSpread = BitConverter.ToSingle(Buffer_Auxiliar, k);
                k = k + 4;
            }

            if (this.bH24Spread)
            {
                this.fH24Spread = BitConverter.ToSingle(Buffer_Auxiliar, k);
                k = k + 4;
            }

            if (this.bH48Spread)
            {
                this.fH48Spread = BitConverter.ToSingle(Buffer_Auxiliar, k);
                k = k + 4;
            }

            if (this.bDolarRepres)
            {
                this.fDolarRep = BitConverter.ToSingle(Buffer_Auxiliar, k);
                k = k + 4;
            }

            if (this.bDolarBase)
            {
                this.fDolarBase = BitConverter.ToSingle(Buffer_Auxiliar, k);
                k = k + 4;
            }

            if (this.bFechaCaducidad)
            {
                this.usFechaCaduc = BitConverter.ToUInt16(Buffer_Auxiliar, k);
                k = k + 2;
            }

            if (this.bH48VentaMax)
            {
                this.fH48VentaMax = BitConverter.ToSingle(Buffer_Auxiliar, k);
                k = k + 4;
            }

            if (this.bH48VentaMin)
            {
                this.fH48VentaMin = BitConverter.ToSingle(Buffer_Auxiliar, k);
                k = k + 4;
            }



            // The CRC's 2 bytes count toward the record size but are not read.
            if (this.bIsCRCIncluded)
                k = k + 2;


            // Compressed records report usSize_0, because k counts expanded bytes. Otherwise the
            // size is body start plus bytes read: 19 + 8 = 27 for the example above, or 29 with a
            // CRC.
            this.HeaderTotalBytes_variable = this.bIsContainCompressed ? this.usSize_0 : k + iPosInicial;
        }
    }
}
