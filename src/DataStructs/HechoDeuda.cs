using System;
using Parser.Utils;

namespace Parser.DTO.DataStructs
{
    /// <summary>
    /// La clase HechoDeuda.
    /// </summary>
    public class HechoDeuda : StructuredData
    {
        /// <summary>
        /// El atributo que representa a la estructura de HechoDeuda.
        /// </summary>
        /// <seealso cref="StructuredData"/>
        /// <seealso cref="HechoDeudaStruct"/>
        public HechoDeudaStruct hechoDeudaStruct;
        /// <summary>
        /// Atributo que representa a la variable que contiene tipo de mercado.
        /// </summary>
        public ushort usTipoMercado;
        /// <summary>
        /// Atributo que representa a la variable que contiene tipo de valor.
        /// </summary>
        public ushort usTipoValor;
        /// <summary>
        /// Atributo que representa la variable usBolsa.
        /// </summary>
        public ushort usBolsa;
        /// <summary>
        /// Atributo de tipo cadena que representa la variable de simbolo.
        /// </summary>
        public string strSimbolo;
        /// <summary>
        /// Fecha.
        /// </summary>
        public ushort Fecha_0;
        /// <summary>
        /// Hora.
        /// </summary>
        public uint Hora_2;
        /// <summary>
        /// Tipo valor.
        /// </summary>
        public string DeudaTipoValor_6;
        /// <summary>
        /// Clave de cotización.
        /// </summary>
        public string DeudaClaveCotizacion_10;
        /// <summary>
        /// Serie.
        /// </summary>
        public string DeudaSerie_20;
        /// <summary>
        /// Fecha de emisión.
        /// </summary>
        public ushort DeudaFechaEmision_27;
        /// <summary>
        /// Fecha de vencimiento.
        /// </summary>
        public ushort DeudaFechaVencimiento_29;
        /// <summary>
        /// Días por vencer.
        /// </summary>
        public ulong DeudaDiasPorVencer_31;
        /// <summary>
        /// Precio de apertura.
        /// </summary>
        public double DeudaPrecioApertura_39;
        /// <summary>
        /// Último hecho.
        /// </summary>
        public double DeudaUltimoHecho_47;
        /// <summary>
        /// Fecha del último hecho.
        /// </summary>
        public ushort DeudaFechaUltimoHecho_55;
        /// <summary>
        /// Hora del último hecho.
        /// </summary>
        public uint DeudaHoraUltimoHecho_57;
        /// <summary>
        /// Precio de compra.
        /// </summary>
        public double DeudaPrecioCompra_61;
        /// <summary>
        /// Precio de venta.
        /// </summary>
        public double DeudaPrecioVenta_69;
        /// <summary>
        /// Cierre anterior.
        /// </summary>
        public double DeudaCierreAnterior_77;
        /// <summary>
        /// Variación porcentual.
        /// </summary>
        public double DeudaVariacionPorcentual_85;
        /// <summary>
        /// Variación unitaria.
        /// </summary>
        public double DeudaVariacionUnitaria_93;
        /// <summary>
        /// Máximo del día.
        /// </summary>
        public double DeudaMaxDia_101;
        /// <summary>
        /// Mínimo del día.
        /// </summary>
        public double DeudaMinDia_109;
        /// <summary>
        /// Precio limpio.
        /// </summary>
        public double DeudaPrecioLimpio_117;
        /// <summary>
        /// Precio sucio.
        /// </summary>
        public double DeudaPrecioSucio_125;
        /// <summary>
        /// Interés 24 horas.
        /// </summary>
        public double DeudaInteres24H_133;
        /// <summary>
        /// Tasa de rendimiento.
        /// </summary>
        public double DeudaTasaRendimiento_141;
        /// <summary>
        /// Calificación Fitch.
        /// </summary>
        public string DeudaCalificacionFitch_149;
        /// <summary>
        /// Calificación Moody's.
        /// </summary>
        public string DeudaCalificacionMoody_159;
        /// <summary>
        /// Calificación S&amp;P.
        /// </summary>
        public string DeudaCalificacionSP_169;
        /// <summary>
        /// Calificación HR.
        /// </summary>
        public string DeudaCalificacionHR_179;
        /// <summary>
        /// Crea un nuevo objeto, con propiedades idénticas, y retorna la referencia.
        /// </summary>
        /// <returns>Un objeto HechoDeuda.</returns>
        public override StructuredData Clone()
        {
            // MemberwiseClone makes a shallow copy. The rating and code strings and the RawData
            // array are shared with the original, while hechoDeudaStruct is copied.
            return MemberwiseClone() as HechoDeuda;
        }

        /// <summary>
        /// Este método llena las variables con HechoDeudaStruct.
        /// </summary>
        private void fillVariablesWithStruct()
        {
            //Nada por hacer
        }

        /// <summary>
        /// Getter del la variable HeaderTotalBytes_variable.
        /// </summary>
        /// <returns>HeaderTotalBytes_variable.</returns>
        public override int getHeaderTotalBytes()
        {
            // This always returns INVALID_RESULT (-1), because HeaderTotalBytes_variable is never
            // assigned here.
            return HeaderTotalBytes_variable;
        }

        /// <summary>
        /// Variable para tener los bytes.
        /// </summary>
        private int HeaderTotalBytes_variable = INVALID_RESULT;

        /// <summary>
        /// Getter del la estructura de HechoDeudaStruct.
        /// </summary>
        /// <returns>Un nuevo objeto de tipo HechoDeuda.</returns>
        public override StructuredData getStructuredDataType()
        {
            // This returns a blank HechoDeuda for the caller to fill, not a copy of this instance.
            return new HechoDeuda();
        }

        /// <summary>
        /// Getter del la estructura de StructuredDataType.HechoDeuda.
        /// </summary>
        /// <returns>Un tipo de dato estructurado como Hecho deuda.</returns>
        public override StructuredDataType getStructuredDataTypeEnum()
        {
            return StructuredDataType.HechoDeuda;
        }

        /// <summary>
        /// Si la copia existe:
        /// usTipoMercado.
        /// usTipoValor.
        /// usBolsa.
        /// strSimbolo.
        /// Lee del buffer:
        /// Fecha 0
        /// Hora 2
        /// Tipo valor 6
        /// ClaveCotizacion 10
        /// Serie 20
        /// Fecha emision 27
        /// Fecha vencimiento 29
        /// Dias por vencer 31
        /// Precio apertura 39
        /// Ultimo hecho 47
        /// Fecha ultimo hecho 55
        /// Hora ultimo hecho 57
        /// Precio compra 61
        /// Precio venta 69
        /// Cierre anterior 77
        /// Variación porcentual 85
        /// Variación unitaria 93
        /// Max del día 101
        /// Min del dia 109
        /// Precio limpio 117
        /// Precio sucio 125
        /// Interes 24 horas 133
        /// Tasa de rendimiento 141
        /// Calificación Fitch 149
        /// Calificación Moody's 159
        /// Calificación S&amp;P 169
        /// Calificación HR 179
        /// </summary>
        /// <param name="buffer"> variable.</param>
        /// <param name="isBufferLittleEndian"> variable.</param>
        /// <param name="_usTipoMercado"> variable.</param>
        /// <param name="_usTipoValor"> variable.</param>
        /// <param name="_usBolsa"> variable.</param>
        /// <param name="_bSimbolo"> variable.</param>
        /// <param name="_bMascara"> variable.</param>
        /// <seealso cref="GetStringFromByteArray(byte[])"/>
        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian, ushort _usTipoMercado, ushort _usTipoValor, ushort _usBolsa, byte[] _bSimbolo, byte[] _bMascara)
        {
            // The message can carry up to four mask bytes. Each later byte is examined only when
            // the earlier bytes exist, because the Length checks are nested.
            usTipoMercado = _usTipoMercado;
            usTipoValor = _usTipoValor;
            usBolsa = _usBolsa;
            // The symbol comes from _bSimbolo and consumes nothing from buffer.
            strSimbolo = Util.getStringFromByteArray(_bSimbolo);
            // offsetCurrent advances only for present fields. The suffixes (_6, _10, _20 …) are
            // offsets only when every earlier bit is set. For example, with only Fecha and Serie
            // present, Serie starts at 2 and not at 20.
            int offsetCurrent = 0;
            // An empty mask reads nothing, and every field keeps its earlier value.
            if (_bMascara.Length != 0)
            {
                // Bits run B1 (0x01) to B8 (0x80) within each byte, and the bytes run 0 to 3. This
                // is the wire order, so any reordering misplaces every later field.
                if ((_bMascara[0] & B1) != 0)
                {
                    // BitConverter reads in the machine's byte order, regardless of
                    // isBufferLittleEndian.
                    Fecha_0 = BitConverter.ToUInt16(buffer, offsetCurrent);
                    offsetCurrent += 2;//UInt16
                }
                if ((_bMascara[0] & B2) != 0)
                {
                    Hora_2 = BitConverter.ToUInt32(buffer, offsetCurrent);
                    offsetCurrent += 4;//UInt32
                }
                if ((_bMascara[0] & B3) != 0)
                {
                    // Tipo valor is a fixed 4-byte text slot. The copy width and the advance must
                    // match, or every following field shifts.
                    byte[] buffer2 = Util.copyByteArray(buffer, offsetCurrent, offsetCurrent + 4);
                    DeudaTipoValor_6 = Util.getStringFromByteArray(buffer2);
                    offsetCurrent += 4;//ASCII no byte array
                }
                if ((_bMascara[0] & B4) != 0)
                {
                    // Clave de cotización takes 10 bytes. With Fecha, Hora and Tipo valor present
                    // it spans offsets 10 to 19.
                    byte[] buffer2 = Util.copyByteArray(buffer, offsetCurrent, offsetCurrent + 10);
                    DeudaClaveCotizacion_10 = Util.getStringFromByteArray(buffer2);
                    offsetCurrent += 10;//ASCII no byte array
                }
                if ((_bMascara[0] & B5) != 0)
                {
                    // Serie takes 7 bytes, which leaves the following dates on odd offsets (27,
                    // 29) when all earlier fields are present.
                    byte[] buffer2 = Util.copyByteArray(buffer, offsetCurrent, offsetCurrent + 7);
                    DeudaSerie_20 = Util.getStringFromByteArray(buffer2);
                    offsetCurrent += 7;//ASCII no byte array
                }
                if ((_bMascara[0] & B6) != 0)
                {
                    DeudaFechaEmision_27 = BitConverter.ToUInt16(buffer, offsetCurrent);
                    offsetCurrent += 2;//UInt16
                }
                if ((_bMascara[0] & B7) != 0)
                {
                    DeudaFechaVencimiento_29 = BitConverter.ToUInt16(buffer, offsetCurrent);
                    offsetCurrent += 2;//UInt16
                }
                if ((_bMascara[0] & B8) != 0)
                {
                    // An 8-byte slot: with all of byte 0 present, the next field starts at 39.
                    DeudaDiasPorVencer_31 = BitConverter.ToUInt64(buffer, offsetCurrent);
                    offsetCurrent += 8;//UInt64
                }

                // This check is nested inside the non-empty branch, so byte 1 is examined only
                // when byte 0 exists. Reading continues from the current offset.
                if (_bMascara.Length > 1)
                {
                    if ((_bMascara[1] & B1) != 0)
                    {
                        // Prices in byte 1 are 8-byte doubles. The date and time of the last trade
                        // in between take 2 and 4 bytes.
                        DeudaPrecioApertura_39 = BitConverter.ToDouble(buffer, offsetCurrent);
                        offsetCurrent += 8;//Double
                    }
                    if ((_bMascara[1] & B2) != 0)
                    {
                        DeudaUltimoHecho_47 = BitConverter.ToDouble(buffer, offsetCurrent);
                        offsetCurrent += 8;//Double
                    }
                    if ((_bMascara[1] & B3) != 0)
                    {
                        DeudaFechaUltimoHecho_55 = BitConverter.ToUInt16(buffer, offsetCurrent);
                        offsetCurrent += 2;//UInt16
                    }
                    if ((_bMascara[1] & B4) != 0)
                    {
                        DeudaHoraUltimoHecho_57 = BitConverter.ToUInt32(buffer, offsetCurrent);
                        offsetCurrent += 4;//UInt32
                    }
                    if ((_bMascara[1] & B5) != 0)
                    {
                        DeudaPrecioCompra_61 = BitConverter.ToDouble(buffer, offsetCurrent);
                        offsetCurrent += 8;//Double
                    }
                    if ((_bMascara[1] & B6) != 0)
                    {
                        DeudaPrecioVenta_69 = BitConverter.ToDouble(buffer, offsetCurrent);
                        offsetCurrent += 8;//Double
                    }
                    if ((_bMascara[1] & B7) != 0)
                    {
                        DeudaCierreAnterior_77 = BitConverter.ToDouble(buffer, offsetCurrent);
                        offsetCurrent += 8;//Double
                    }
                    if ((_bMascara[1] & B8) != 0)
                    {
                        // The percentage change is the last field of byte 1. The unit change
                        // follows it, controlled by byte 2.
                        DeudaVariacionPorcentual_85 = BitConverter.ToDouble(buffer, offsetCurrent);
                        offsetCurrent += 8;//Double
                    }

                    // Byte 2 holds seven doubles and the Fitch rating. It is read only when the
                    // mask has at least three bytes.
                    if (_bMascara.Length > 2)
                    {
                        if ((_bMascara[2] & B1) != 0)
                        {
                            DeudaVariacionUnitaria_93 = BitConverter.ToDouble(buffer, offsetCurrent);
                            offsetCurrent += 8;//Double
                        }
                        if ((_bMascara[2] & B2) != 0)
                        {
                            DeudaMaxDia_101 = BitConverter.ToDouble(buffer, offsetCurrent);
                            offsetCurrent += 8;//Double
                        }
                        if ((_bMascara[2] & B3) != 0)
                        {
                            DeudaMinDia_109 = BitConverter.ToDouble(buffer, offsetCurrent);
                            offsetCurrent += 8;//Double
                        }
                        if ((_bMascara[2] & B4) != 0)
                        {
                            DeudaPrecioLimpio_117 = BitConverter.ToDouble(buffer, offsetCurrent);
                            offsetCurrent += 8;//Double
                        }
                        if ((_bMascara[2] & B5) != 0)
                        {
                            DeudaPrecioSucio_125 = BitConverter.ToDouble(buffer, offsetCurrent);
                            offsetCurrent += 8;//Double
                        }
                        if ((_bMascara[2] & B6) != 0)
                        {
                            DeudaInteres24H_133 = BitConverter.ToDouble(buffer, offsetCurrent);
                            offsetCurrent += 8;//Double
                        }
                        if ((_bMascara[2] & B7) != 0)
                        {
                            DeudaTasaRendimiento_141 = BitConverter.ToDouble(buffer, offsetCurrent);
                            offsetCurrent += 8;//Double
                        }
                        if ((_bMascara[2] & B8) != 0)
                        {
                            // Each rating is a fixed 10-byte text slot. The same width is used for
                            // copying and for advancing.
                            byte[] buffer2 = Util.copyByteArray(buffer, offsetCurrent, offsetCurrent + 10);
                            DeudaCalificacionFitch_149 = Util.getStringFromByteArray(buffer2);
                            offsetCurrent += 10;//ASCII no byte array
                        }
                    }
                    // This check is a sibling of the byte-2 check, not nested in it. A four-byte
                    // mask reads byte 3 directly after whatever byte 2 consumed, and byte 2 always
                    // exists when Length > 3.
                    if (_bMascara.Length > 3)
                    {
                        if ((_bMascara[3] & B1) != 0)
                        {
                            // The Moody's, S&P and HR ratings follow in bit order, each 10 bytes
                            // wide. Their suffixes continue in steps of 10 from 159.
                            byte[] buffer2 = Util.copyByteArray(buffer, offsetCurrent, offsetCurrent + 10);
                            DeudaCalificacionMoody_159 = Util.getStringFromByteArray(buffer2);
                            offsetCurrent += 10;//ASCII no byte array
                        }
                        if ((_bMascara[3] & B2) != 0)
                        {
                            byte[] buffer2 = Util.copyByteArray(buffer, offsetCurrent, offsetCurrent + 10);
                            DeudaCalificacionSP_169 = Util.getStringFromByteArray(buffer2);
                            offsetCurrent += 10;//ASCII no byte array
                        }
                        if ((_bMascara[3] & B3) != 0)
                        {
                            byte[] buffer2 = Util.copyByteArray(buffer, offsetCurrent, offsetCurrent + 10);
                            DeudaCalificacionHR_179 = Util.getStringFromByteArray(buffer2);
                            // With every bit set, the reads consume 185 bytes in total. That is
                            // less than the 189 implied by the suffixes (179 + 10), because the
                            // suffix sequence skips four bytes after _31.
                            offsetCurrent += 10;//ASCII no byte array
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Llena el SetVariablesMatchBufferEndiannes con los paramentros.
        /// </summary>
        /// <param name="buffer">El parámetro buffer.</param>
        /// <param name="isBufferLittleEndian">El parámetro booleano.</param>
        /// <seealso cref="SetVariablesMatchBufferEndiannes(byte[], bool, ushort, ushort, ushort, byte[], byte[])"/>
        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian)
        {
            //Nada por hacer
        }

        /// <summary>
        /// Llena las variables con los parámetros.
        /// </summary>
        /// <param name="rawData">El parámetro rawData.</param>
        /// <param name="isBufferLittleEndian">El parámetro booleano.</param>
        /// <seealso cref="FillVariables(byte[], bool, ushort, ushort, ushort, byte[], byte[])"/>
        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            // RawData is kept even if the struct mapping below throws.
            RawData = rawData;
            // This overload maps the bytes only onto HechoDeudaStruct. The named fields are filled
            // by the overload that takes a mask.
            hechoDeudaStruct = Util.ByteArrayToStructure<HechoDeudaStruct>(rawData);
            fillVariablesWithStruct();
        }

        /// <summary>
        /// El atributo IsRawDataEncrypted que representa los datos bytes de forma crifrada.
        /// El atributo IsRawDataCompressed que representa los datos bytes de forma comprimida.
        /// </summary>
        public bool IsRawDataEncrypted = true, IsRawDataCompressed = false;
        /// <summary>
        /// Representa el atributo INVALID_RESULT como un resultado entero constante con valor de -1.
        /// </summary>
        public static readonly int INVALID_RESULT = -1;
        #region Bytes estáticos
        /// <summary>
        /// El atributo B1. representa al Byte como valor entero constante.
        /// El atributo B2. representa al Byte como valor entero constante.
        /// El atributo B3. representa al Byte como valor entero constante.
        /// El atributo B4. representa al Byte como valor entero constante.
        /// El atributo B5. representa al Byte como valor entero constante.
        /// El atributo B6. representa al Byte como valor entero constante.
        /// El atributo B7. representa al Byte como valor entero constante.
        /// El atributo B8. representa al Byte como valor entero constante.
        /// </summary>
        private static readonly byte B1 = 1;
        /// <summary>
        /// These are single-bit masks from 0x01 to 0x80, reused for each of the four mask bytes.
        /// </summary>
        private static readonly byte B2 = 2;
        private static readonly byte B3 = 4;
        private static readonly byte B4 = 8;
        private static readonly byte B5 = 16;
        private static readonly byte B6 = 32;
        private static readonly byte B7 = 64;
        private static readonly byte B8 = 128;
        #endregion

        /// <summary>
        /// Llena las variables con los parámetros.
        /// </summary>
        /// <param name="rawData">El parámetro rawData.</param>
        /// <param name="isBufferLittleEndian">El parámetro de tipo booleano.</param>
        /// <param name="usTipoMercado">El parámetro de usTipoMercado.</param>
        /// <param name="usTipoValor">El parámetro de usTipoValor.</param>
        /// <param name="usBolsa">El parámetro de usBolsa.</param>
        /// <param name="bSimbolo">El parámetro de bSimbolo.</param>
        /// <param name="bMascara">El parámetro de bMascara.</param>
        public void fillVariables(byte[] rawData, bool isBufferLittleEndian, ushort usTipoMercado, ushort usTipoValor, ushort usBolsa, byte[] bSimbolo, byte[] bMascara)
        {
            // rawData must start at the first present field, because reading begins at offset 0.
            RawData = rawData;
            // If the mask lists more fields than rawData holds, BitConverter throws partway
            // through. Fields assigned before the failure keep their new values.
            this.setVariablesMatchBufferEndiannes(RawData, isBufferLittleEndian, usTipoMercado, usTipoValor, usBolsa, bSimbolo, bMascara);
        }
    }
}
