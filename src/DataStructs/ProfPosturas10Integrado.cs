/*
 * Decodes a ten-level order-book record in two stages. The two-argument fillVariables marshals the
 * raw buffer into ProfPosturas10IntegradoStruct, copies out the fixed 24-byte header (market,
 * value type, exchange, 16-byte symbol, mask length) and the mask bytes after it, and leaves
 * iWalkerStruct at the first body byte. It then builds a nested ProfPosturas10Integrado and calls
 * its seven-argument fillVariables with the remaining bytes and the header values. The decoded
 * prices, order counts and volumes therefore end up on _profPosturas10Integrado rather than on the
 * outer object. That nested walk records the number of body bytes it consumed in
 * HeaderTotalBytes_variable.
 */
using System;
using Parser.Utils;

namespace Parser.DTO.DataStructs
{
    public class ProfPosturas10Integrado : StructuredData
    {
        public static readonly int INVALID_RESULT = -1;

        
        // Cada mascara indica las columnas que tienen valor
        private static readonly byte B1 = 0b00000001;//Fecha;
        /// <summary>
        /// The trailing notes name only the fields of the first mask byte; later mask bytes reuse
        /// the same bits for the following fields.
        /// </summary>
        private static readonly byte B2 = 0b00000010;//Hora;
        private static readonly byte B3 = 0b00000100;//Accion;
        private static readonly byte B4 = 0b00001000;//Lado;
        private static readonly byte B5 = 0b00010000;//EstadoEmision;
        private static readonly byte B6 = 0b00100000;//Precio1;
        private static readonly byte B7 = 0b01000000;//NumOrdenes1;
        private static readonly byte B8 = 0b10000000;//VolAcumulado1;

        /// <summary>
        /// Holds the marshalled header, which fillVariablesWithStruct copies out field by field.
        /// </summary>
        public ProfPosturas10IntegradoStruct _profPosturas10IntegradoStruct;
        
        /// <summary>
        /// The suffixes are header offsets: 0, 2, 4, 6 for the 16 symbol bytes, and 22 for the mask
        /// length.
        /// </summary>
        public ushort TipoMercado_0;

        public ushort TipoValor_2;
        public ushort CveBolsa_4;
        public byte[] simbolo_6;
        public ushort TamMascara_19;

        public ushort TamMascara_22;
        /// <summary>
        /// Mask bytes copied from RawData right after the 24-byte header, limited to what the
        /// buffer actually holds.
        /// </summary>
        public byte[] Mask;

        /// <summary>
        /// Filled on the nested instance from the outer header by the masked fillVariables.
        /// </summary>
        public ushort usTipoMercado;
        public ushort usTipoValor;
        public ushort usBolsa;

        public string strSimbolo;
        public ushort Fecha;
        public uint Hora;
        public uint Accion;

        /// <summary>
        /// One-byte arrays copied as is rather than converted to numbers.
        /// </summary>
        public byte[] Lado;
        public byte[] EstadoEmision;
        /// <summary>
        /// Ten levels follow in the body, each as Precio (8 bytes), NumOrdenes (2) and VolAcumulado
        /// (read as 4 bytes), in that order.
        /// </summary>
        public double Precio1;
        public ushort NumOrdenes1;
        public ulong VolAcumulado1;
        public double Precio2;
        public UInt16 NumOrdenes2;

        public ulong VolAcumulado2;
        public double Precio3;
        public UInt16 NumOrdenes3;
        public ulong VolAcumulado3;
        public double Precio4;
        public UInt16 NumOrdenes4;

        public ulong VolAcumulado4;
        public double Precio5;
        public UInt16 NumOrdenes5;
        public ulong VolAcumulado5;
        public double Precio6;
        public UInt16 NumOrdenes6;
        
        public ulong VolAcumulado6;
        public double Precio7;
        public UInt16 NumOrdenes7;
        public ulong VolAcumulado7;
        public double Precio8;
        public UInt16 NumOrdenes8;

        public ulong VolAcumulado8;
        public double Precio9;
        public UInt16 NumOrdenes9;
        public ulong VolAcumulado9;
        public double Precio10;
        public UInt16 NumOrdenes10;
        
        public ulong VolAcumulado10;
        public string strEstadoEmision;

        /// <summary>
        /// Body bytes consumed by the masked walk; it stays -1 on an instance that only went
        /// through the two-argument fillVariables, such as the outer one.
        /// </summary>
        private int HeaderTotalBytes_variable = INVALID_RESULT;

        public bool IsRawDataEncrypted = true;
        public bool IsRawDataCompressed = false;

        public ProfPosturas10Integrado() : base()
        {
        }

        /// <summary>
        /// Shallow copy, so Mask, Lado, EstadoEmision, simbolo_6 and the nested
        /// _profPosturas10Integrado are shared with the original rather than duplicated.
        /// </summary>
        public override StructuredData Clone()
        {
            return this.MemberwiseClone() as ProfPosturas10Integrado;
        }
        /// <summary>
        /// Copies the header out of the marshalled struct and keeps iWalkerStruct in step as a byte
        /// offset into RawData, so 2 + 2 + 2 + 16 + 2 brings it to 24 before the mask. It needs
        /// RawData and the struct set first, which fillVariables does.
        /// </summary>
        private unsafe void fillVariablesWithStruct()
        {
            iWalkerStruct = 0;

            TipoMercado_0 = _profPosturas10IntegradoStruct.TipoMercado_0;
            iWalkerStruct += 2;
            TipoValor_2 = _profPosturas10IntegradoStruct.TipoValor_2;
            iWalkerStruct += 2;
            CveBolsa_4 = _profPosturas10IntegradoStruct.CveBolsa_4;
            iWalkerStruct += 2;
            // The struct is a field of this heap object, so its symbol buffer is pinned while the
            // 16 bytes are copied through a pointer.
            fixed (byte* pNombre = &_profPosturas10IntegradoStruct.Simbolo_6)
            {
                simbolo_6 = Utils.Util.getByteArrayFromPointer(pNombre, 16, false);
            }
            iWalkerStruct += 16;

            TamMascara_22 = _profPosturas10IntegradoStruct.TamMask_22;
            iWalkerStruct += 2;

            // Limits the mask to the bytes left after the header and never goes below zero.
            // Example: TamMask 5 with a 40-byte buffer takes bytes 24-28 and leaves iWalkerStruct
            // at 29; a 26-byte buffer yields only 2 mask bytes; a buffer under 24 bytes yields an
            // empty mask.
            int maskLength = Math.Max(0, Math.Min((int)TamMascara_22, RawData.Length - iWalkerStruct));
            Mask = Utils.Util.copyByteArray(RawData, iWalkerStruct, iWalkerStruct + maskLength);
            iWalkerStruct += maskLength;
        }

        public override int getHeaderTotalBytes()
        {
            return HeaderTotalBytes_variable;
        }

        public override StructuredData getStructuredDataType()
        {
            return new ProfPosturas10Integrado();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            return StructuredDataType.IntegradoProfPosturas10;
        }

        /// <summary>
        /// Cuts the string at its first NUL, so "ABC\0\0" gives "ABC"; with no NUL the input is
        /// returned unchanged. input must not be null.
        /// </summary>
        private string TrimFromZero(string input)
        {
            int index = input.IndexOf('\0');
            if (index < 0)
                return input;

            return input.Substring(0, index);
        }


        /// <summary>
        /// Walks up to five mask bytes, testing bits B1 to B8 in order, reading each present field
        /// at index and advancing by its width; absent fields keep their prior values. The first
        /// byte covers Fecha, Hora, Accion, Lado, EstadoEmision and level one, and the next four
        /// bytes carry levels 2 to 10 in sequence, the fifth using only B1 to B3. With every bit
        /// set the body is 12 + 10 × 14 = 152 bytes.
        /// </summary>
        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian, ushort _usTipoMercado, ushort _usTipoValor, ushort _usBolsa, byte[] _bSimbolo, byte[] _bMascara )
        {
            usTipoMercado = _usTipoMercado;
            usTipoValor = _usTipoValor;
            usBolsa = _usBolsa;
            strSimbolo = TrimFromZero(Utils.Util.getStringFromByteArray(_bSimbolo));

            int index = 0;

            if (_bMascara.Length > 0)
            {
                //Fecha Mascara B1
                if ((_bMascara[0] & B1) != 0)
                {
                    Fecha = BitConverter.ToUInt16(buffer, index);
                    index += 2;
                }

                //Hora Mascara B2
                if ((_bMascara[0] & B2) != 0)
                {
                    // When buffer is null this read is logged instead, but index still advances by
                    // 4, so later offsets stay where the mask places them.
                    if (buffer != null)
                    {
                        Hora = BitConverter.ToUInt32(buffer, index);
                    }
                    else
                    {
                        System.Diagnostics.Debug.WriteLine("Error: el buffer tiene valor en NULL, entonces la Hora es NULL");
                    }
                    index += 4;
                }

                // Accion Mascara B3
                if ((_bMascara[0] & B3) != 0)
                {
                    Accion = BitConverter.ToUInt32(buffer, index);
                    index += 4;
                }

                // Lado Mascara B4
                if ((_bMascara[0] & B4) != 0)
                {
                    // Copies a single byte as a one-element array; the end argument and the
                    // advance of 1 must stay equal.
                    Lado = Utils.Util.copyByteArray(buffer, index, (index + 1));
                    index += 1;
                }

                // EstadoEmision Mascara B5
                if ((_bMascara[0] & B5) != 0)
                {
                    EstadoEmision = Utils.Util.copyByteArray(buffer, index, (index + 1));
                    index += 1;
                }

                // Precio1 Mascara B6
                if ((_bMascara[0] & B6) != 0)
                {
                    // Example: first mask byte 0b00100001 reads Fecha from body bytes 0-1 and
                    // Precio1 from 2-9, leaving index at 10.
                    Precio1 = BitConverter.ToDouble(buffer, index);
                    index += 8;
                }

                // NumOrdenes1 Mascara B7
                if ((_bMascara[0] & B7) != 0)
                {
                    NumOrdenes1 = BitConverter.ToUInt16(buffer, index);
                    index += 2;
                }
                
                // VolAcumulado1 Mascara B8
                if ((_bMascara[0] & B8) != 0)
                {
                    VolAcumulado1 = BitConverter.ToUInt32(buffer, index);
                    index += 4;
                }
            }
            // Levels 2 to 4 continue here; VolAcumulado4 moves to the next mask byte, so the three
            // fields of one level can span two mask bytes.
            if (_bMascara.Length > 1)
            {
                // Precio2 Mascara B1
                if ((_bMascara[1] & B1) != 0)
                {
                    Precio2 = BitConverter.ToDouble(buffer, index);
                    index += 8;
                }
                // NumOrdenes2 Mascara B2
                if ((_bMascara[1] & B2) != 0)
                {
                    NumOrdenes2 = BitConverter.ToUInt16(buffer, index);
                    index += 2;
                }
                // VolAcumulado2 Mascara B3
                if ((_bMascara[1] & B3) != 0)
                {
                    VolAcumulado2 = BitConverter.ToUInt32(buffer, index);
                    index += 4;
                }
                // Precio3 Mascara B4
                if ((_bMascara[1] & B4) != 0)
                {
                    Precio3 = BitConverter.ToDouble(buffer, index);
                    index += 8;
                }
                // NumOrdenes3 Mascara B5
                if ((_bMascara[1] & B5) != 0)
                {
                    NumOrdenes3 = BitConverter.ToUInt16(buffer, index);
                    index += 2;
                }
                // VolAcumulado3 Mascara B6
                if ((_bMascara[1] & B6) != 0)
                {
                    VolAcumulado3 = BitConverter.ToUInt32(buffer, index);
                    index += 4;
                }
                // Precio4 Mascara B7
                if ((_bMascara[1] & B7) != 0)
                {
                    Precio4 = BitConverter.ToDouble(buffer, index);
                    index += 8;
                }
                // NumOrdenes4 Mascara B8
                if ((_bMascara[1] & B8) != 0)
                {
                    NumOrdenes4 = BitConverter.ToUInt16(buffer, index);
                    index += 2;
                }
            }
            if (_bMascara.Length > 2)
            {
                // VolAcumulado4 Mascara B1
                if ((_bMascara[2] & B1) != 0)
                {
                    VolAcumulado4 = BitConverter.ToUInt32(buffer, index);
                    index += 4;
                }
                // Precio5 Mascara B2
                if ((_bMascara[2] & B2) != 0)
                {
                    Precio5 = BitConverter.ToDouble(buffer, index);
                    index += 8;
                }
                // NumOrdenes5 Mascara B3
                if ((_bMascara[2] & B3) != 0)
                {
                    NumOrdenes5 = BitConverter.ToUInt16(buffer, index);
                    index += 2;
                }
                // VolAcumulado5 Mascara B4
                if ((_bMascara[2] & B4) != 0)
                {
                    VolAcumulado5 = BitConverter.ToUInt32(buffer, index);
                    index += 4;
                }
                // Precio6 Mascara B5
                if ((_bMascara[2] & B5) != 0)
                {
                    Precio6 = BitConverter.ToDouble(buffer, index);
                    index += 8;
                }
                // NumOrdenes6 Mascara B6
                if ((_bMascara[2] & B6) != 0)
                {
                    NumOrdenes6 = BitConverter.ToUInt16(buffer, index);
                    index += 2;
                }
                // VolAcumulado6 Mascara B7
                if ((_bMascara[2] & B7) != 0)
                {
                    VolAcumulado6 = BitConverter.ToUInt32(buffer, index);
                    index += 4;
                }
                // Precio7 Mascara B8
                if ((_bMascara[2] & B8) != 0)
                {
                    Precio7 = BitConverter.ToDouble(buffer, index);
                    index += 8;
                }
            }
            if (_bMascara.Length > 3)
            {
                // NumOrdenes7 Mascara B1
                if ((_bMascara[3] & B1) != 0)
                {
                    NumOrdenes7 = BitConverter.ToUInt16(buffer, index);
                    index += 2;
                }
                // VolAcumulado7 Mascara B2
                if ((_bMascara[3] & B2) != 0)
                {
                    VolAcumulado7 = BitConverter.ToUInt32(buffer, index);
                    index += 4;
                }
                // Precio8 Mascara B3
                if ((_bMascara[3] & B3) != 0)
                {
                    Precio8 = BitConverter.ToDouble(buffer, index);
                    index += 8;
                }
                // NumOrdenes8 Mascara B4
                if ((_bMascara[3] & B4) != 0)
                {
                    NumOrdenes8 = BitConverter.ToUInt16(buffer, index);
                    index += 2;
                }
                // VolAcumulado8 Mascara B5
                if ((_bMascara[3] & B5) != 0)
                {
                    VolAcumulado8 = BitConverter.ToUInt32(buffer, index);
                    index += 4;
                }
                // Precio9 Mascara B6
                if ((_bMascara[3] & B6) != 0)
                {
                    Precio9 = BitConverter.ToDouble(buffer, index);
                    index += 8;
                }
                // NumOrdenes9 Mascara B7
                if ((_bMascara[3] & B7) != 0)
                {
                    NumOrdenes9 = BitConverter.ToUInt16(buffer, index);
                    index += 2;
                }
                // VolAcumulado9 Mascara B8
                if ((_bMascara[3] & B8) != 0)
                {
                    VolAcumulado9 = BitConverter.ToUInt32(buffer, index);
                    index += 4;
                }
            }
            if (_bMascara.Length > 4)
            {
                // Precio10 Mascara B1
                if ((_bMascara[4] & B1) != 0)
                {
                    Precio10 = BitConverter.ToDouble(buffer, index);
                    index += 8;
                }
                // NumOrdenes10 Mascara B2
                if ((_bMascara[4] & B2) != 0)
                {
                    NumOrdenes10 = BitConverter.ToUInt16(buffer, index);
                    index += 2;
                }
                // VolAcumulado10 Mascara B3
                if ((_bMascara[4] & B3) != 0)
                {
                    VolAcumulado10 = BitConverter.ToUInt32(buffer, index);
                    index += 4;
                }
            }
            // Total body bytes read, 10 in the example above; getHeaderTotalBytes reports this
            // value.
            HeaderTotalBytes_variable = index;
        }

        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian)
        {
        }

        /// <summary>
        /// Order matters: RawData must be set before fillVariablesWithStruct reads its length, and
        /// the struct must be marshalled before its fields are copied.
        /// </summary>
        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            RawData = rawData;

            _profPosturas10IntegradoStruct = Utils.Util.ByteArrayToStructure<ProfPosturas10IntegradoStruct>(rawData);
            fillVariablesWithStruct();

            //Aqui es la magia que mueve los punteros de lectura de buffer 
            byte[] bRawDataIntegrado = Util.copyByteArray(rawData, iWalkerStruct, rawData.Length);

            // A new nested instance is created on every call and replaces any earlier one.
            _profPosturas10Integrado = new ProfPosturas10Integrado();

            // The nested call stores these header values as usTipoMercado, usTipoValor, usBolsa
            // and a NUL-trimmed strSimbolo, and uses Mask to decide which body fields are present.
            _profPosturas10Integrado.fillVariables(bRawDataIntegrado, false, TipoMercado_0, TipoValor_2, CveBolsa_4, simbolo_6, Mask);
            // The nested instance also receives the outer StructHeaderDatos.
            _profPosturas10Integrado.StructHeaderDatos = StructHeaderDatos;
        }


        /// <summary>
        /// Masked path, which the outer instance calls on the nested one. A null rawData is only
        /// logged with the identifiers, so RawData and every field keep their earlier values.
        /// </summary>
        public void fillVariables(byte[] rawData, bool isBufferLittleEndian, ushort usTipoMercado, ushort usTipoValor, ushort usBolsa, byte[] bSimbolo, byte[] bMascara)
        {
            if (rawData != null)
            {
                RawData = rawData;
                setVariablesMatchBufferEndiannes(RawData, isBufferLittleEndian, usTipoMercado, usTipoValor, usBolsa, bSimbolo, bMascara);
            }
            else
            {
                Utils.LSAdapterLoggerByDate.Instance.log("ProfPosturas10Integrado.cs: fillVariables: rawData == null: TipoMercado: " + usTipoMercado + ", TipoValor: " + usTipoValor + ", Bolsa: " + usBolsa + ", Simbolo: " + Utils.Util.getStringFromByteArray(bSimbolo), ConsoleColor.DarkYellow, null);
            }
        }




        /// <summary>
        /// Byte offset into RawData reached by fillVariablesWithStruct and reset to 0 when it
        /// starts; once it finishes, the offset marks where the body begins.
        /// </summary>
        public int iWalkerStruct = 0;

        /// <summary>
        /// Null until the two-argument fillVariables runs; after that it holds the decoded body
        /// fields.
        /// </summary>
        public ProfPosturas10Integrado _profPosturas10Integrado = null;
    }
}
