using System;
using System.Diagnostics;
using Parser.Utils;

namespace Parser.DTO.DataStructs
{
    /// <summary>
    /// La clase MetalesInterno.
    /// </summary>
    public class MetalesInterno : StructuredData
    {
        /// <summary>
        /// Atributo que representa a la estructura de la clase metalesinterno.
        /// </summary>
        public MetalesInternoStruct metalesInternoStruct;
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
        /// Compra.
        /// </summary>
        public float Compra_6;
        /// <summary>
        /// Venta.
        /// </summary>
        public float Venta_10;
        /// <summary>
        /// Anterior.
        /// </summary>
        public float Anterior_14;
        /// <summary>
        /// Variación unitaria.
        /// </summary>
        public float Variacionunitaria_18;
        /// <summary>
        /// Variación porcentual.
        /// </summary>
        public float Variacionporcentual_22;
        /// <summary>
        /// Unidad.
        /// </summary>
        public string Unidad_26;
        /// <summary>
        /// Crea un nuevo objeto, con propiedades idénticas, y retorna la referencia.
        /// </summary>
        /// <returns>Un objeto MetalesInterno.</returns>
        public override StructuredData Clone()
        {
            // MemberwiseClone makes a shallow copy. The metalesInternoStruct value is copied, but
            // strings and the RawData array are shared with the original.
            return MemberwiseClone() as MetalesInterno;
        }

        /// <summary>
        /// Este método llena las variables con MetalesInternoStruct.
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
            // This always returns INVALID_RESULT (-1), because nothing in this class assigns
            // HeaderTotalBytes_variable.
            return HeaderTotalBytes_variable;
        }

        /// <summary>
        /// Variable para tener los bytes.
        /// </summary>
        private int HeaderTotalBytes_variable = INVALID_RESULT;

        /// <summary>
        /// Getter del la estructura de metalesInternoStruct.
        /// </summary>
        /// <returns>Un nuevo objeto de tipo MetalesInterno.</returns>
        public override StructuredData getStructuredDataType()
        {
            // This returns a fresh, empty instance of the same type rather than this object, so
            // callers can get a blank one to fill.
            return new MetalesInterno();
        }

        /// <summary>
        /// Getter del la estructura de StructuredDataType.MetalesInterno.
        /// </summary>
        /// <returns>Un tipo de dato estructurado como Metales Interno.</returns>
        public override StructuredDataType getStructuredDataTypeEnum()
        {
            return StructuredDataType.MetalesInterno;
        }

        /// <summary>
        /// Si la copia existe:
        /// usTipoMercado.
        /// usTipoValor.
        /// usBolsa.
        /// strSimbolo.
        /// Imprime en consola:
        /// Fecha.
        /// Hora.
        /// Compra.
        /// Venta.
        /// Anterior.
        /// Variación unitaria.
        /// Variación porcentual.
        /// Unidad.
        /// </summary>
        /// <param name="buffer"> variable.</param>
        /// <param name="isBufferLittleEndian"> variable.</param>
        /// <param name="_usTipoMercado"> variable.</param>
        /// <param name="_usTipoValor"> variable.</param>
        /// <param name="_usBolsa"> variable.</param>
        /// <param name="_bSimbolo"> variable.</param>
        /// <param name="_bMascara"> variable.</param>
        /// <seealso cref="getStringFromByteArray(byte[])"/>
        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian, ushort _usTipoMercado, ushort _usTipoValor, ushort _usBolsa, byte[] _bSimbolo, byte[] _bMascara)
        {
            // The caller passes the mask bytes separately from buffer. Buffer holds only the
            // values of fields whose bits are set, packed back to back with no gaps.
            Debug.WriteLine("----------------------------------------------------------------");
            usTipoMercado = _usTipoMercado;
            usTipoValor = _usTipoValor;
            usBolsa = _usBolsa;
            // The symbol comes from its own byte array, not from buffer, so it does not move
            // offsetCurrent.
            strSimbolo = Util.getStringFromByteArray(_bSimbolo);
            Debug.WriteLine("-------------metales." + usTipoMercado + "." + usTipoValor + "." + usBolsa + "." + strSimbolo + "-----------------");
            Debug.IndentLevel++;
            // offsetCurrent only grows by the size of each field actually present. The number in
            // each field name (Fecha_0, Hora_2, Compra_6 …) is its offset only when every earlier
            // bit is set. For example, mask 0x05 puts Fecha at 0 and Compra at 2, not 6.
            int offsetCurrent = 0;
            // With an empty mask nothing is read from buffer, and every data field keeps whatever
            // value it held before this call.
            if (_bMascara.Length != 0)
            {
                // The bits are tested from B1 (0x01) up to B8 (0x80), in wire order. Reordering
                // these blocks would shift every later field onto the wrong bytes.
                if ((_bMascara[0] & B1) != 0)
                {
                    // BitConverter reads in the machine's byte order, and isBufferLittleEndian is
                    // not consulted here. BitConverter throws if fewer than 2 bytes remain at
                    // offsetCurrent.
                    Fecha_0 = BitConverter.ToUInt16(buffer, offsetCurrent);
                    offsetCurrent += 2;//UInt16
                    Debug.WriteLine("Fecha: " + Fecha_0);
                }
                if ((_bMascara[0] & B2) != 0)
                {
                    // This reads 4 bytes. With bit B1 also set it starts at offset 2; otherwise it
                    // starts at 0.
                    Hora_2 = BitConverter.ToUInt32(buffer, offsetCurrent);
                    offsetCurrent += 4;//UInt32
                    Debug.WriteLine("Hora: " + Hora_2);
                }
                if ((_bMascara[0] & B3) != 0)
                {
                    // Single prices take 4 bytes each, so with all bits set the five floats occupy
                    // offsets 6 to 25.
                    Compra_6 = BitConverter.ToSingle(buffer, offsetCurrent);
                    offsetCurrent += 4;//Single
                    Debug.WriteLine("Compra: " + Compra_6);
                }
                if ((_bMascara[0] & B4) != 0)
                {
                    Venta_10 = BitConverter.ToSingle(buffer, offsetCurrent);
                    offsetCurrent += 4;//Single
                    Debug.WriteLine("Venta: " + Venta_10);
                }
                if ((_bMascara[0] & B5) != 0)
                {
                    Anterior_14 = BitConverter.ToSingle(buffer, offsetCurrent);
                    offsetCurrent += 4;//Single
                    Debug.WriteLine("Anterior: " + Anterior_14);
                }
                if ((_bMascara[0] & B6) != 0)
                {
                    Variacionunitaria_18 = BitConverter.ToSingle(buffer, offsetCurrent);
                    offsetCurrent += 4;//Single
                    Debug.WriteLine("Variacion unitaria: " + Variacionunitaria_18);
                }
                if ((_bMascara[0] & B7) != 0)
                {
                    Variacionporcentual_22 = BitConverter.ToSingle(buffer, offsetCurrent);
                    offsetCurrent += 4;//Single
                    Debug.WriteLine("Variacion porcentual: " + Variacionporcentual_22);
                }
                if ((_bMascara[0] & B8) != 0)
                {
                    // Unidad is a fixed 15-byte text slot. The copy runs from offsetCurrent to
                    // offsetCurrent + 15, and the advance below must stay equal to that width.
                    byte[] buffer2 = Util.copyByteArray(buffer, offsetCurrent, offsetCurrent + 15);
                    Unidad_26 = Util.getStringFromByteArray(buffer2);
                    // When every bit is set the message ends at offset 41 (26 + 15), which is the
                    // most buffer this method can consume.
                    offsetCurrent += 15;//ASCII no byte array
                    Debug.WriteLine("Unidad: " + Unidad_26);
                }

            }
            Debug.IndentLevel--;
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
            // RawData is stored before the struct mapping, so it holds the bytes even if
            // ByteArrayToStructure throws.
            RawData = rawData;
            // This path maps the whole array onto MetalesInternoStruct and leaves the individual
            // fields (Fecha_0 …) untouched. Those fields are filled only by the overload that
            // takes a mask.
            metalesInternoStruct = Util.ByteArrayToStructure<MetalesInternoStruct>(rawData);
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
        /// Each constant is a single bit, doubling from 1 to 128, so the eight constants cover one
        /// mask byte.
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
        /// LLena las variables con los parámetros.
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
            // Buffer is read from offset 0, so rawData must start at the first present field and
            // contain no header.
            RawData = rawData;
            // The mask decides how many bytes are read. A mask that claims more fields than
            // rawData holds makes BitConverter throw, and the fields assigned before that point
            // keep their new values.
            this.setVariablesMatchBufferEndiannes(RawData, isBufferLittleEndian, usTipoMercado, usTipoValor, usBolsa, bSimbolo, bMascara);
        }
    }
}
