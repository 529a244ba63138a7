/*
 * Decodes one length-prefixed record from a byte buffer into the public fields of this item, and
 * can deep-copy the result. fillVariables is the entry point: it keeps the buffer in RawData and
 * hands it to the private parser. The parser reads a 2-byte length, then a key block, then a
 * compression flag byte, then a payload. The key block is either a 13-byte symbol or a
 * WS2KLlave2Struct, chosen by StructHeaderDatos.usTipo_0. The payload holds a mask-size byte, that
 * many bit-mask bytes, and then only the fields whose bits are set. StructHeaderDatos must be
 * assigned before fillVariables is called, because the parser reads it first.
 */
using System;
using Parser.Utils;
using Parser.Catalogo;
using System.Runtime.InteropServices;

namespace Parser.DTO.DataStructs
{
    public class AccionesUSAItem : StructuredData
    {

        /// <summary>
        /// Bit masks for the first mask byte of the payload. The masks are grouped in eights, and
        /// each group reuses the values 1 to 128 because it is tested against a different mask
        /// byte. A constant is only meaningful together with the byte it is applied to.
        /// </summary>
        private static readonly byte MASK_TIPO_MOVIMIENTO = (byte)1;
        private static readonly byte MASK_POSTURA_VENTA_PRECIO = (byte)2;
        private static readonly byte MASK_POSTURA_VENTA_BOLSA = (byte)4;
        private static readonly byte MASK_POSTURA_VENTA_FECHA = (byte)8;
        private static readonly byte MASK_POSTURA_VENTA_HORA = (byte)16;
        private static readonly byte MASK_POSTURA_VENTA_VOLUMEN = (byte)32;
        private static readonly byte MASK_POSTURA_COMPRA_PRECIO = (byte)64;
        private static readonly byte MASK_POSTURA_COMPRA_BOLSA = (byte)128;
        /// <summary>
        /// Bit masks for the second mask byte, which is read only when the mask size is at least 2.
        /// </summary>
        private static readonly byte MASK_POSTURA_COMPRA_FECHA = (byte)1;
        private static readonly byte MASK_POSTURA_COMPRA_HORA = (byte)2;
        private static readonly byte MASK_POSTURA_COMPRA_VOLUMEN = (byte)4;
        private static readonly byte MASK_HECHO_PRECIO = (byte)8;
        private static readonly byte MASK_HECHO_BOLSA = (byte)16;
        private static readonly byte MASK_HECHO_FECHA = (byte)32;
        private static readonly byte MASK_HECHO_HORA = (byte)64;
        private static readonly byte MASK_HECHO_VOLUMEN = (byte)128;
        /// <summary>
        /// Bit masks for the third mask byte, which is read only when the mask size is at least 3.
        /// </summary>
        private static readonly byte MASK_PRECIO_APERTURA = (byte)1;
        private static readonly byte MASK_PRECIO_MAXIMO = (byte)2;
        private static readonly byte MASK_PRECIO_MINIMO = (byte)4;
        private static readonly byte MASK_CONVENIO = (byte)8;
        private static readonly byte MASK_VOLUMEN_ACUMULADO = (byte)16;
        private static readonly byte MASK_NUMERO_OPERACIONES = (byte)32;
        private static readonly byte MASK_PRECIO_CIERRE = (byte)64;
        private static readonly byte MASK_FECHA_PRECIO_CIERRE = (byte)128;
        /// <summary>
        /// Bit masks for the fourth mask byte. MASK_TIPO_MERCADO and MASK_TIPO_VALOR live here, so
        /// their payload fields are read after ContratosPorVencer and before CodigoPais.
        /// </summary>
        private static readonly byte MASK_RAIZ = (byte)1;
        private static readonly byte MASK_FECHA_EXPIRACION = (byte)2;
        private static readonly byte MASK_PRECIO_EJERCICIO = (byte)4;
        private static readonly byte MASK_INDICADOR_PUT_CALL = (byte)8;
        private static readonly byte MASK_CONTRATOS_POR_VENCER = (byte)16;
        private static readonly byte MASK_TIPO_MERCADO = (byte)32;
        private static readonly byte MASK_TIPO_VALOR = (byte)64;
        private static readonly byte MASK_CODIGO_PAIS = (byte)128;
        /// <summary>
        /// MASK_PROVEEDOR tests the fifth mask byte and MASK_LLAVE_WS2000 tests the sixth. Both are
        /// 1 because they apply to different bytes.
        /// </summary>
        private static readonly byte MASK_PROVEEDOR = (byte)1;
        private static readonly byte MASK_LLAVE_WS2000 = (byte)1;

        /// <summary>
        /// Sentinel meaning "no value computed". HeaderTotalBytes_variable starts at this value.
        /// </summary>
        public static readonly int INVALID_RESULT = -1;

        /// <summary>
        /// Byte width of the symbol key block, and also of the Raiz payload field. The parser's
        /// offset arithmetic and the 13-byte arrays below both depend on it.
        /// </summary>
        public static readonly int LONGITUD_SIMBOLO = 13;

        /// <summary>
        /// Presence flags, one per optional field. The parser sets these from the mask bytes. A
        /// flag whose mask byte is beyond the mask size is not touched and keeps its previous
        /// value.
        /// </summary>
        public bool banderaTipoMercado = false;
        public bool banderaTipoValor = false;
        public bool banderaLlaveWS2K = false;
        public bool banderaTipoMovimiento = false;
        public bool banderaPosturaVenta_Precio = false;
        public bool banderaPosturaVenta_Bolsa = false;
        public bool banderaPosturaVenta_Fecha = false;
        public bool banderaPosturaVenta_Hora = false;
        public bool banderaPosturaVenta_Volumen = false;
        public bool banderaPosturaCompra_Precio = false;
        public bool banderaPosturaCompra_Bolsa = false;
        public bool banderaPosturaCompra_Fecha = false;
        public bool banderaPosturaCompra_Hora = false;
        public bool banderaPosturaCompra_Volumen = false;
        public bool banderaHecho_Precio = false;
        public bool banderaHecho_Bolsa = false;
        public bool banderaHecho_Fecha = false;
        public bool banderaHecho_Hora = false;
        public bool banderaHecho_Volumen = false;
        public bool banderaPrecioApertura = false;
        public bool banderaPrecioMaximo = false;
        public bool banderaPrecioMinimo = false;
        public bool banderaConvenio = false;
        public bool banderaVolumenAcumulado = false;
        public bool banderaNumeroOperaciones = false;
        public bool banderaPrecioCierre = false;
        public bool banderaFechaPrecioCierre = false;
        public bool banderaRaiz = false;
        public bool banderaFechaExpiracion = false;
        public bool banderaPrecioEjercicio = false;
        public bool banderaIndicadorPutCall = false;
        public bool banderaContratosPorVencer = false;
        public bool banderaCodigoPais = false;
        public bool banderaProveedor = false;
        /// <summary>
        /// Value returned by getHeaderTotalBytes. It starts at INVALID_RESULT.
        /// </summary>
        private int HeaderTotalBytes_variable = INVALID_RESULT;

        public bool IsRawDataEncrypted = true;
        public bool IsRawDataCompressed = true;

        /// <summary>
        /// Holds the record's symbol bytes. The parser replaces this array rather than writing into
        /// it: from the 13-byte key block, the WS2KLlave2 key, or the trailing WS2KLlave key.
        /// </summary>
        public byte[] Simbolo_var = new byte[13];
        public ushort TipoMercado_var;
        public ushort TipoValor_var;
        public ushort Bolsa_var;
        /// <summary>
        /// Key block used when usTipo_0 equals AccionesUSAVersionMD. Its symbol, market type, value
        /// type and bolsa are copied into the *_var fields.
        /// </summary>
        public WS2KLlave2 ws2kLlaveTipo2_0;
        public byte TipoMovimiento_19;
        public float PosturaVenta_Precio_20;
        public byte PosturaVenta_Bolsa_24;
        public ushort PosturaVenta_Fecha_25;
        public ushort PosturaVenta_Hora_27;
        public uint PosturaVenta_Volumen_29;
        public float PosturaCompra_Precio_33;
        public byte PosturaCompra_Bolsa_37;
        public ushort PosturaCompra_Fecha_38;
        public ushort PosturaCompra_Hora_40;
        public uint PosturaCompra_Volumen_42;
        public float Hecho_Precio_46;
        public byte Hecho_Bolsa_50;
        public ushort Hecho_Fecha_51;
        public ushort Hecho_Hora_53;
        public uint Hecho_Volumen_55;
        public float PrecioApertura_59;
        public float PrecioMaximo_63;
        public float PrecioMinimo_67;
        public float Convenio_71;
        public uint VolumenAcumulado_75;
        public ushort NumeroOperaciones_79;
        public float PrecioCierre_81;
        public ushort FechaPrecioCierre_85;
        public byte[] Raiz_87 = new byte[13];
        public ushort FechaExpiracion_100;
        public float PrecioEjercicio_102;
        public byte IndicadorPutCall_106;
        public uint ContratosPorVencer_107;
        public ushort CodigoPais_111;
        public uint Proveedor_113;
        /// <summary>
        /// Trailing key that is read only for the non-MD layout when banderaLlaveWS2K is set. When
        /// present, it overrides Simbolo_var, TipoMercado_var, TipoValor_var and Bolsa_var.
        /// </summary>
        public WS2KLlave ws2kLlaveTipo1_117;

        /// <summary>
        /// Both key objects are created up front, so the parser and Clone can call members on them
        /// without null checks.
        /// </summary>
        public AccionesUSAItem()
        {
            this.ws2kLlaveTipo2_0 = new WS2KLlave2();
            this.ws2kLlaveTipo1_117 = new WS2KLlave();
        }

        public override StructuredData Clone()
        {
            // MemberwiseClone copies only the field values. The two key objects are then cloned so
            // the copy does not share them, while the Simbolo_var and Raiz_87 arrays stay shared
            // with the original.
            AccionesUSAItem copia = this.MemberwiseClone() as AccionesUSAItem;
            copia.ws2kLlaveTipo1_117 = this.ws2kLlaveTipo1_117.Clone() as WS2KLlave;
            copia.ws2kLlaveTipo2_0 = this.ws2kLlaveTipo2_0.Clone() as WS2KLlave2;
            return copia;
        }

        public override int getHeaderTotalBytes()
        {          
            // Returns the stored header size. In this class it holds INVALID_RESULT unless set
            // elsewhere.
            return HeaderTotalBytes_variable;
        }

        public override StructuredData getStructuredDataType()
        {
            // Returns a fresh AccionesUSA instance, not an AccionesUSAItem.
            return new AccionesUSA();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            return StructuredDataType.AccionesUSA;
        }

        /// <summary>
        /// Parses buffer into the fields, advancing indiceACopiar through the outer record and
        /// indiceCopiarDatosRaw through the payload. It returns early, leaving fields partly set,
        /// when the declared length or the mask size does not fit the bytes available. A null
        /// buffer does nothing.
        /// </summary>
        private void setVariablesMatchBufferEndiannes(byte[] buffer, Boolean isBufferLittleEndian)
        {

            byte[] bufferMatchedEndiannes=null;
            WS2KLlave2Struct ws2kLlaveTipo2 = new WS2KLlave2Struct();
            int TamMascara = 0;
            byte[] Mascara = null;
            int indiceACopiar;
            UInt16 usLongitud;
            int TotalBytesAVariar;
            int TamRawDatoDescomprimido = 0;
            if (buffer != null)
            {               
                if (isBufferLittleEndian != BitConverter.IsLittleEndian)
                {
                    bufferMatchedEndiannes[0] = buffer[3];
                    bufferMatchedEndiannes[1] = buffer[2];
                    bufferMatchedEndiannes[2] = buffer[1];
                    bufferMatchedEndiannes[3] = buffer[0];
                    bufferMatchedEndiannes[4] = buffer[7];
                    bufferMatchedEndiannes[5] = buffer[6];
                    bufferMatchedEndiannes[6] = buffer[5];
                    bufferMatchedEndiannes[7] = buffer[4];
                    bufferMatchedEndiannes[8] = buffer[11];
                    bufferMatchedEndiannes[9] = buffer[10];
                    bufferMatchedEndiannes[10] = buffer[9];
                    bufferMatchedEndiannes[11] = buffer[8];
                    bufferMatchedEndiannes[12] = buffer[13];
                    bufferMatchedEndiannes[13] = buffer[12];
                    bufferMatchedEndiannes[14] = buffer[15];
                    bufferMatchedEndiannes[15] = buffer[14];
                }
                else
                {
                    // With matching byte order the caller's array is used directly, not copied.
                    // All later BitConverter reads use machine byte order.
                    bufferMatchedEndiannes = buffer;
                }
                indiceACopiar = 0;
                TotalBytesAVariar = 0;
                // usLongitud counts the key block, the flag byte and the payload, but not its own
                // 2 bytes, so parsing of the key starts at offset 2.
                usLongitud = BitConverter.ToUInt16(bufferMatchedEndiannes, indiceACopiar); indiceACopiar += 2;
                // Any header type other than AccionesUSAVersionMD uses the plain 13-byte symbol as
                // its key block.
                if (this.StructHeaderDatos.usTipo_0 != (ushort)TipoStrucDatos.AccionesUSAVersionMD)
                {
                    byte[] SimboloDatoByte = Utils.Util.copyByteArray(bufferMatchedEndiannes, indiceACopiar, indiceACopiar + LONGITUD_SIMBOLO);
                    this.Simbolo_var = SimboloDatoByte; indiceACopiar += LONGITUD_SIMBOLO;
                }
                else
                {
                    // In the MD layout the key block is a WS2KLlave2Struct, whose size comes from
                    // Marshal.SizeOf. That size is used both to slice the bytes and to advance the
                    // offset, so the struct layout fixes where the flag byte sits.
                    byte[] dataByte = Utils.Util.copyByteArray(bufferMatchedEndiannes, indiceACopiar, indiceACopiar + Marshal.SizeOf<WS2KLlave2Struct>(ws2kLlaveTipo2));
                    this.ws2kLlaveTipo2_0.fillVariables(dataByte, Utils.Util.isBufferLittleEndian);
                    this.Simbolo_var = this.ws2kLlaveTipo2_0.Simbolo_0;
                    this.TipoMercado_var = this.ws2kLlaveTipo2_0.TipoMercado_13;
                    this.TipoValor_var = this.ws2kLlaveTipo2_0.TipoValor_15;
                    this.Bolsa_var = this.ws2kLlaveTipo2_0.ClaveBolsa_17;
                    indiceACopiar += Marshal.SizeOf<WS2KLlave2Struct>(ws2kLlaveTipo2);
                }
                // Nonzero means the payload must be expanded before parsing. Zero means it is used
                // as stored.
                Byte comprimeDescomprime = bufferMatchedEndiannes[indiceACopiar]; indiceACopiar += 1;
                byte[] datosRawArr = null;
                byte[] datosRawArrDescomprimido = null;
                if (comprimeDescomprime != 0)
                {
                    if (this.StructHeaderDatos.usTipo_0 != (ushort)TipoStrucDatos.AccionesUSAVersionMD)
                    {
                        // Payload length is the declared length minus the key block and the flag
                        // byte. For example, usLongitud 40 gives 40 - 13 - 1 = 26 payload bytes,
                        // starting at offset 16 (2 length bytes, 13 symbol bytes, 1 flag byte).
                        TotalBytesAVariar = usLongitud - LONGITUD_SIMBOLO - 1;
                    }
                    else
                    {
                        TotalBytesAVariar = usLongitud - Marshal.SizeOf<WS2KLlave2Struct>(ws2kLlaveTipo2) - 1;
                    }
                    // Rejects a declared length that is too short to cover the key and flag, or
                    // that runs past the end of the buffer. For example, 26 payload bytes starting
                    // at offset 16 need a buffer of at least 42 bytes.
                    if (TotalBytesAVariar < 0 || TotalBytesAVariar > bufferMatchedEndiannes.Length - indiceACopiar)
                    {
                        return;
                    }
                    datosRawArr = Utils.Util.copyByteArray(bufferMatchedEndiannes, indiceACopiar, indiceACopiar + TotalBytesAVariar);                                      
                    // Only the payload is expanded. The length, key block and flag byte are always
                    // read uncompressed, and the expanded size returned in TamRawDatoDescomprimido
                    // is not used afterwards.
                    datosRawArrDescomprimido = Descompresion.Expande(datosRawArr, TotalBytesAVariar, out TamRawDatoDescomprimido);
                }
                else
                {
                    if (this.StructHeaderDatos.usTipo_0 != (ushort)TipoStrucDatos.AccionesUSAVersionMD)
                    {
                        TotalBytesAVariar = usLongitud - LONGITUD_SIMBOLO - 1;
                    }
                    else
                    {
                        TotalBytesAVariar = usLongitud - Marshal.SizeOf<WS2KLlave2Struct>(ws2kLlaveTipo2) - 1;
                    }
                    // Same length check as the compressed branch, applied before the uncompressed
                    // payload is sliced.
                    if (TotalBytesAVariar < 0 || TotalBytesAVariar > bufferMatchedEndiannes.Length - indiceACopiar)
                    {
                        return;
                    }
                    datosRawArrDescomprimido = Utils.Util.copyByteArray(bufferMatchedEndiannes, indiceACopiar, indiceACopiar + TotalBytesAVariar);
                }

                int indiceCopiarDatosRaw = 0;
                // An empty payload leaves every flag and field at its previous value.
                if (datosRawArrDescomprimido.Length != 0)
                {
                    // The first payload byte gives how many mask bytes follow. It can be 0 to 255,
                    // and each mask byte present enables up to eight fields.
                    TamMascara = datosRawArrDescomprimido[indiceCopiarDatosRaw]; indiceCopiarDatosRaw += 1;
                    // The mask must fit in the remaining payload. For example, a 3-byte payload
                    // allows a mask size of at most 2.
                    if (TamMascara > datosRawArrDescomprimido.Length - indiceCopiarDatosRaw)
                    {
                        return;
                    }
                    Mascara = new byte[TamMascara];
                    for (int j = 0; j < TamMascara; j++)
                    {
                        Mascara[j] = datosRawArrDescomprimido[indiceCopiarDatosRaw];
                        indiceCopiarDatosRaw += 1;
                    }
                    // i walks the mask bytes in order. Each block below runs only if the mask is
                    // long enough, so a short mask simply leaves the later groups of flags
                    // unchanged.
                    int i = 0;
                    if (TamMascara >= 1)
                    {
                        byte Mascara0 = Mascara[i];
                        // Example: with mask size 2 and masks 0x03 and 0x08, TipoMovimiento,
                        // PosturaVenta_Precio and Hecho_Precio are set. The payload then holds 1 +
                        // 4 + 4 = 9 field bytes after the 3 mask bytes.
                        this.banderaTipoMovimiento = ((Mascara0 & MASK_TIPO_MOVIMIENTO) != 0);
                        this.banderaPosturaVenta_Precio = ((Mascara0 & MASK_POSTURA_VENTA_PRECIO) != 0);
                        this.banderaPosturaVenta_Bolsa = ((Mascara0 & MASK_POSTURA_VENTA_BOLSA) != 0);
                        this.banderaPosturaVenta_Fecha = ((Mascara0 & MASK_POSTURA_VENTA_FECHA) != 0);
                        this.banderaPosturaVenta_Hora = ((Mascara0 & MASK_POSTURA_VENTA_HORA) != 0);
                        this.banderaPosturaVenta_Volumen = ((Mascara0 & MASK_POSTURA_VENTA_VOLUMEN) != 0);
                        this.banderaPosturaCompra_Precio = ((Mascara0 & MASK_POSTURA_COMPRA_PRECIO) != 0);
                        this.banderaPosturaCompra_Bolsa = ((Mascara0 & MASK_POSTURA_COMPRA_BOLSA) != 0);
                    }
                    if (TamMascara >= 2)
                    {
                        i += 1;
                        byte Mascara1 = Mascara[i];
                        this.banderaPosturaCompra_Fecha = ((Mascara1 & MASK_POSTURA_COMPRA_FECHA) != 0);
                        this.banderaPosturaCompra_Hora = ((Mascara1 & MASK_POSTURA_COMPRA_HORA) != 0);
                        this.banderaPosturaCompra_Volumen = ((Mascara1 & MASK_POSTURA_COMPRA_VOLUMEN) != 0);
                        this.banderaHecho_Precio = ((Mascara1 & MASK_HECHO_PRECIO) != 0);
                        this.banderaHecho_Bolsa = ((Mascara1 & MASK_HECHO_BOLSA) != 0);
                        this.banderaHecho_Fecha = ((Mascara1 & MASK_HECHO_FECHA) != 0);
                        this.banderaHecho_Hora = ((Mascara1 & MASK_HECHO_HORA) != 0);
                        this.banderaHecho_Volumen = ((Mascara1 & MASK_HECHO_VOLUMEN) != 0);
                    }
                    if (TamMascara >= 3)
                    {
                        i += 1;
                        byte Mascara2 = Mascara[i];
                        this.banderaPrecioApertura = ((Mascara2 & MASK_PRECIO_APERTURA) != 0);
                        this.banderaPrecioMaximo = ((Mascara2 & MASK_PRECIO_MAXIMO) != 0);
                        this.banderaPrecioMinimo = ((Mascara2 & MASK_PRECIO_MINIMO) != 0);
                        this.banderaConvenio = ((Mascara2 & MASK_CONVENIO) != 0);
                        this.banderaVolumenAcumulado = ((Mascara2 & MASK_VOLUMEN_ACUMULADO) != 0);
                        this.banderaNumeroOperaciones = ((Mascara2 & MASK_NUMERO_OPERACIONES) != 0);
                        this.banderaPrecioCierre = ((Mascara2 & MASK_PRECIO_CIERRE) != 0);
                        this.banderaFechaPrecioCierre = ((Mascara2 & MASK_FECHA_PRECIO_CIERRE) != 0);
                    }
                    if (TamMascara >= 4)
                    {
                        i += 1;
                        byte Mascara3 = Mascara[i];
                        this.banderaRaiz = ((Mascara3 & MASK_RAIZ) != 0);
                        this.banderaFechaExpiracion = ((Mascara3 & MASK_FECHA_EXPIRACION) != 0);
                        this.banderaPrecioEjercicio = ((Mascara3 & MASK_PRECIO_EJERCICIO) != 0);
                        this.banderaIndicadorPutCall = ((Mascara3 & MASK_INDICADOR_PUT_CALL) != 0);
                        this.banderaContratosPorVencer = ((Mascara3 & MASK_CONTRATOS_POR_VENCER) != 0);
                        this.banderaTipoMercado = ((Mascara3 & MASK_TIPO_MERCADO) != 0);
                        this.banderaTipoValor = ((Mascara3 & MASK_TIPO_VALOR) != 0);
                        this.banderaCodigoPais = ((Mascara3 & MASK_CODIGO_PAIS) != 0);
                    }
                    if (TamMascara >= 5)
                    {
                        i += 1;
                        byte Mascara4 = Mascara[i];
                        this.banderaProveedor = ((Mascara4 & MASK_PROVEEDOR) != 0);
                    }
                    // The sixth mask byte only enables the trailing WS2KLlave key, which is read
                    // last.
                    if (TamMascara >= 6)
                    {
                        i += 1;
                        byte Mascara5 = Mascara[i];
                        this.banderaLlaveWS2K = ((Mascara5 & MASK_LLAVE_WS2000) != 0);
                    }
                    // Fields are read in exactly the order of their mask bits, packed with no
                    // gaps. Reordering these blocks or changing a field width shifts every later
                    // field. A payload shorter than the flagged fields demand throws from the
                    // indexer or BitConverter.
                    if (this.banderaTipoMovimiento == true)
                    {
                        this.TipoMovimiento_19 = datosRawArrDescomprimido[indiceCopiarDatosRaw]; indiceCopiarDatosRaw += 1;
                    }
                    if (this.banderaPosturaVenta_Precio == true)
                    {
                        // Prices are 4-byte floats, dates and times are 2-byte unsigned values,
                        // and volumes are 4-byte unsigned values, all read in machine byte order.
                        this.PosturaVenta_Precio_20 = BitConverter.ToSingle(datosRawArrDescomprimido, indiceCopiarDatosRaw); indiceCopiarDatosRaw += 4;
                    }
                    if (this.banderaPosturaVenta_Bolsa == true)
                    {
                        this.PosturaVenta_Bolsa_24 = datosRawArrDescomprimido[indiceCopiarDatosRaw]; indiceCopiarDatosRaw += 1;
                    }
                    if (this.banderaPosturaVenta_Fecha == true)
                    {
                        this.PosturaVenta_Fecha_25 = BitConverter.ToUInt16(datosRawArrDescomprimido, indiceCopiarDatosRaw); indiceCopiarDatosRaw += 2;
                    }
                    if (this.banderaPosturaVenta_Hora == true)
                    {
                        this.PosturaVenta_Hora_27 = BitConverter.ToUInt16(datosRawArrDescomprimido, indiceCopiarDatosRaw); indiceCopiarDatosRaw += 2;
                    }
                    if (this.banderaPosturaVenta_Volumen == true)
                    {
                        this.PosturaVenta_Volumen_29 = BitConverter.ToUInt32(datosRawArrDescomprimido, indiceCopiarDatosRaw); indiceCopiarDatosRaw += 4;
                    }
                    if (this.banderaPosturaCompra_Precio == true)
                    {
                        this.PosturaCompra_Precio_33 = BitConverter.ToSingle(datosRawArrDescomprimido, indiceCopiarDatosRaw); indiceCopiarDatosRaw += 4;
                    }
                    if (this.banderaPosturaCompra_Bolsa == true)
                    {
                        this.PosturaCompra_Bolsa_37 = datosRawArrDescomprimido[indiceCopiarDatosRaw]; indiceCopiarDatosRaw += 1;
                    }
                    if (this.banderaPosturaCompra_Fecha == true)
                    {
                        this.PosturaCompra_Fecha_38 = BitConverter.ToUInt16(datosRawArrDescomprimido, indiceCopiarDatosRaw); indiceCopiarDatosRaw += 2;
                    }
                    if (this.banderaPosturaCompra_Hora == true)
                    {
                        this.PosturaCompra_Hora_40 = BitConverter.ToUInt16(datosRawArrDescomprimido, indiceCopiarDatosRaw); indiceCopiarDatosRaw += 2;
                    }
                    if (this.banderaPosturaCompra_Volumen == true)
                    {
                        this.PosturaCompra_Volumen_42 = BitConverter.ToUInt32(datosRawArrDescomprimido, indiceCopiarDatosRaw); indiceCopiarDatosRaw += 4;
                    }
                    if (this.banderaHecho_Precio == true)
                    {
                        this.Hecho_Precio_46 = BitConverter.ToSingle(datosRawArrDescomprimido, indiceCopiarDatosRaw); indiceCopiarDatosRaw += 4;
                    }
                    if (this.banderaHecho_Bolsa == true)
                    {
                        this.Hecho_Bolsa_50 = datosRawArrDescomprimido[indiceCopiarDatosRaw]; indiceCopiarDatosRaw += 1;
                    }
                    if (this.banderaHecho_Fecha == true)
                    {
                        this.Hecho_Fecha_51 = BitConverter.ToUInt16(datosRawArrDescomprimido, indiceCopiarDatosRaw); indiceCopiarDatosRaw += 2;
                    }
                    if (this.banderaHecho_Hora == true)
                    {
                        this.Hecho_Hora_53 = BitConverter.ToUInt16(datosRawArrDescomprimido, indiceCopiarDatosRaw); indiceCopiarDatosRaw += 2;
                    }
                    if (this.banderaHecho_Volumen == true)
                    {
                        this.Hecho_Volumen_55 = BitConverter.ToUInt32(datosRawArrDescomprimido, indiceCopiarDatosRaw); indiceCopiarDatosRaw += 4;
                    }
                    if (this.banderaPrecioApertura == true)
                    {
                        this.PrecioApertura_59 = BitConverter.ToSingle(datosRawArrDescomprimido, indiceCopiarDatosRaw); indiceCopiarDatosRaw += 4;
                    }
                    if (this.banderaPrecioMaximo == true)
                    {
                        this.PrecioMaximo_63 = BitConverter.ToSingle(datosRawArrDescomprimido, indiceCopiarDatosRaw); indiceCopiarDatosRaw += 4;
                    }
                    if (this.banderaPrecioMinimo == true)
                    {
                        this.PrecioMinimo_67 = BitConverter.ToSingle(datosRawArrDescomprimido, indiceCopiarDatosRaw); indiceCopiarDatosRaw += 4;
                    }
                    if (this.banderaConvenio == true)
                    {
                        this.Convenio_71 = BitConverter.ToSingle(datosRawArrDescomprimido, indiceCopiarDatosRaw); indiceCopiarDatosRaw += 4;
                    }
                    if (this.banderaVolumenAcumulado == true)
                    {
                        this.VolumenAcumulado_75 = BitConverter.ToUInt32(datosRawArrDescomprimido, indiceCopiarDatosRaw); indiceCopiarDatosRaw += 4;
                    }
                    if (this.banderaNumeroOperaciones == true)
                    {
                        this.NumeroOperaciones_79 = BitConverter.ToUInt16(datosRawArrDescomprimido, indiceCopiarDatosRaw); indiceCopiarDatosRaw += 2;
                    }
                    if (this.banderaPrecioCierre == true)
                    {
                        this.PrecioCierre_81 = BitConverter.ToSingle(datosRawArrDescomprimido, indiceCopiarDatosRaw); indiceCopiarDatosRaw += 4;
                    }
                    if (this.banderaFechaPrecioCierre == true)
                    {
                        this.FechaPrecioCierre_85 = BitConverter.ToUInt16(datosRawArrDescomprimido, indiceCopiarDatosRaw); indiceCopiarDatosRaw += 2;
                    }
                    if (this.banderaRaiz == true)
                    {
                        // Raiz is a fixed 13-byte field, the same width as the symbol.
                        int LongitudRaiz_87 = AccionesUSAItem.LONGITUD_SIMBOLO;
                        byte[] Raiz_87UInt8Byte = Utils.Util.copyByteArray(datosRawArrDescomprimido, indiceCopiarDatosRaw, indiceCopiarDatosRaw + LongitudRaiz_87);
                        this.Raiz_87 = Raiz_87UInt8Byte; indiceCopiarDatosRaw += LongitudRaiz_87;
                    }
                    if (this.banderaFechaExpiracion == true)
                    {
                        this.FechaExpiracion_100 = BitConverter.ToUInt16(datosRawArrDescomprimido, indiceCopiarDatosRaw); indiceCopiarDatosRaw += 2;
                    }
                    if (this.banderaPrecioEjercicio == true)
                    {
                        this.PrecioEjercicio_102 = BitConverter.ToSingle(datosRawArrDescomprimido, indiceCopiarDatosRaw); indiceCopiarDatosRaw += 4;
                    }
                    if (this.banderaIndicadorPutCall == true)
                    {
                        this.IndicadorPutCall_106 = datosRawArrDescomprimido[indiceCopiarDatosRaw]; indiceCopiarDatosRaw += 1;
                    }
                    if (this.banderaContratosPorVencer == true)
                    {
                        this.ContratosPorVencer_107 = BitConverter.ToUInt32(datosRawArrDescomprimido, indiceCopiarDatosRaw); indiceCopiarDatosRaw += 4;
                    }
                    // When flagged, these payload values overwrite TipoMercado_var and
                    // TipoValor_var, including values already taken from the MD key block.
                    if (this.banderaTipoMercado == true)
                    {
                        this.TipoMercado_var = BitConverter.ToUInt16(datosRawArrDescomprimido, indiceCopiarDatosRaw); indiceCopiarDatosRaw += 2;
                    }
                    if (this.banderaTipoValor == true)
                    {
                        this.TipoValor_var = BitConverter.ToUInt16(datosRawArrDescomprimido, indiceCopiarDatosRaw); indiceCopiarDatosRaw += 2;
                    }
                    if (this.banderaCodigoPais == true)
                    {
                        this.CodigoPais_111 = BitConverter.ToUInt16(datosRawArrDescomprimido, indiceCopiarDatosRaw); indiceCopiarDatosRaw += 2;
                    }
                    if (this.banderaProveedor == true)
                    {
                        this.Proveedor_113 = BitConverter.ToUInt32(datosRawArrDescomprimido, indiceCopiarDatosRaw); indiceCopiarDatosRaw += 4;
                    }
                    // The trailing key is only parsed for the non-MD layout. In the MD layout a
                    // set banderaLlaveWS2K bit is ignored.
                    if (this.StructHeaderDatos.usTipo_0 != (ushort)TipoStrucDatos.AccionesUSAVersionMD)
                    {
                        if (this.banderaLlaveWS2K == true)
                        {
                            // The key's size comes from Marshal.SizeOf on the WS2KLlave instance.
                            // That size both slices the bytes and advances the offset.
                            int ws2kLlaveTipo1_117Tamano = Marshal.SizeOf<WS2KLlave>(ws2kLlaveTipo1_117);
                            byte[] ws2kLlaveTipo1_117Array = Utils.Util.copyByteArray(datosRawArrDescomprimido, indiceCopiarDatosRaw, indiceCopiarDatosRaw + ws2kLlaveTipo1_117Tamano);
                            this.ws2kLlaveTipo1_117.fillVariables(ws2kLlaveTipo1_117Array, Utils.Util.isBufferLittleEndian);
                            // The trailing key wins over the leading symbol and over any market or
                            // value type read from the payload, because these assignments come
                            // last.
                            this.Simbolo_var = this.ws2kLlaveTipo1_117.Simbolo_6;
                            this.TipoMercado_var = this.ws2kLlaveTipo1_117.TipoMercado_0;
                            this.TipoValor_var = this.ws2kLlaveTipo1_117.TipoValor_2;
                            this.Bolsa_var = this.ws2kLlaveTipo1_117.ClaveBolsa_4;
                            indiceCopiarDatosRaw += Marshal.SizeOf<WS2KLlave>(ws2kLlaveTipo1_117);
                        }
                    }
                }
            }
        }


        public override void fillVariables(byte[] rawData, Boolean isBufferLittleEndian)
        {
            // RawData is stored before parsing, so the full original buffer stays available even
            // if parsing returns early.
            RawData = rawData;
            this.setVariablesMatchBufferEndiannes(rawData, isBufferLittleEndian);
        }

    }
}
