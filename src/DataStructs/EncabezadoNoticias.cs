/*
 * Decodes a news headline record. fillVariables keeps the raw bytes and marshals them into
 * EncabezadoNoticiasStruct. fillVariablesWithStruct then copies the fixed fields and three
 * length-prefixed byte arrays (headline, source and filter) into public fields. While copying, it
 * adds up the bytes the record occupies and stores the sum in HeaderTotalBytes_variable, so
 * getHeaderTotalBytes only gives a real size after fillVariables has run. lengthWithinStruct
 * limits each variable-length copy so a declared length never reads past the end of the marshalled
 * struct.
 */
using Parser.DTO.DatagramStructs;
using Parser.Utils;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Parser.DTO.DataStructs
{
    public class EncabezadoNoticias : StructuredData
    {
        public static readonly int INVALID_RESULT = -1; 
        /// <summary>
        /// This stays at -1 (INVALID_RESULT) until fillVariablesWithStruct finishes, so a caller
        /// that asks for the size before parsing gets -1.
        /// </summary>
        private int HeaderTotalBytes_variable = INVALID_RESULT;
        public EncabezadoNoticiasStruct encabezadoNoticiasStruct;

       /// <summary>
       /// These public fields hide the base-class properties of the same name. Code that holds the
       /// object as StructuredData reads and writes the base values, not these fields.
       /// </summary>
       public  bool IsRawDataEncrypted = true;                 /*If data is correspondient to TORRIRIAHechoMercado. This is because all data except that data dont come encrypted from the server(Security Feed)*/
        public bool IsRawDataCompressed = false; /*Not completed. Data from Security Feed is not sending compress data.*/
        /* Se compone así de manera intencional, siento en pocos días podría requerir cambios verifique 
         * en estos la composición de los datos reales, es posible sea necesario hacer los siguientes cambios
                        Servicio_0, NumNota_2, Folio_6, Fecha_8 y Hora_10 son campos fijos
                        Minutos_11, Color_12, LongitudEncabezado_13, Encabezado_14_var, LongitudFuente_271_var,
                        Fuente_272_var, LongitudFiltro_528_var y Filtro_529_var son campos variables.
                        */
        public UInt16 Servicio_0;
        public Int32 NumNota_2;
        public UInt16 Folio_6;
        public UInt16 Fecha_8;
        public Byte Hora_10;
        public Byte Minutos_11;
        public Byte Color_12;
        public Byte LongitudEncabezado_13;
        public Byte[] Encabezado_14;
        public Byte LongitudFuente_271_var;
        public Byte[] Fuente_272_var;
        public Byte LongitudFiltro_528_var;
        public Byte[] Filtro_529_var;

        public override StructuredData Clone()
        {
            // MemberwiseClone is shallow: the clone and the original share the same byte arrays,
            // so changing Encabezado_14 in one changes it in the other.
            return this.MemberwiseClone() as EncabezadoNoticias;
        }

        public override int getHeaderTotalBytes()
        {
            return HeaderTotalBytes_variable;
        }

        public override StructuredData getStructuredDataType()
        {
            // Returns a new, empty instance for the caller to fill through fillVariables; it
            // carries none of this object's data.
            return new EncabezadoNoticias();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            return StructuredDataType.EncabezadoNoticias;
        }

        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            RawData = rawData;
            // The order matters: the struct must be marshalled before fillVariablesWithStruct
            // reads from it.
            encabezadoNoticiasStruct = Util.ByteArrayToStructure<EncabezadoNoticiasStruct>(rawData);
            fillVariablesWithStruct();
        }

        private unsafe void fillVariablesWithStruct()
        {
            // The fixed part adds 2+4+2+2+1+1+1+1 = 14 bytes, including the headline length byte.
            // Each later part adds its length byte and its declared length. For example, a
            // headline of 20, a source of 5 and a filter of 0 give 14 + 20 + 1 + 5 + 1 + 0 = 41.
            int obtainedBytes = 0;
            this.Servicio_0 = encabezadoNoticiasStruct.Servicio_0;
            obtainedBytes += 2;

            this.NumNota_2 = encabezadoNoticiasStruct.NumNota_2;
            obtainedBytes += 4;

            this.Folio_6 = encabezadoNoticiasStruct.Folio_6;
            obtainedBytes += 2;

            this.Fecha_8 = encabezadoNoticiasStruct.Fecha_8;
            obtainedBytes += 2;

            this.Hora_10 = encabezadoNoticiasStruct.Hora_10;
            obtainedBytes += 1;

            this.Minutos_11 = encabezadoNoticiasStruct.Minutos_11;
            obtainedBytes += 1;

            this.Color_12 = encabezadoNoticiasStruct.Color_12;
            obtainedBytes += 1;

            this.LongitudEncabezado_13 = encabezadoNoticiasStruct.LongitudEncabezado_13;
            obtainedBytes += 1;

            string str = "";
            // fixed pins the struct field so its address can be used as the start of the byte
            // copy. The copy length is the declared headline length, cut to what remains of the
            // struct.
            fixed (Byte* realPointer = &encabezadoNoticiasStruct.Encabezado_14_var)
            {
                this.Encabezado_14 = Util.getByteArrayFromPointer(realPointer, lengthWithinStruct("Encabezado_14_var", encabezadoNoticiasStruct.LongitudEncabezado_13), true);
                str = Util.getStringFromByteArray(this.Encabezado_14);
                // Headlines containing an accented capital vowel are written to the debug output
                // with the hour, minute and service. Debug.WriteLine is compiled only into debug
                // builds, so release parsing is unaffected.
                if (str.Contains("Á") || str.Contains("É") || str.Contains("Í") || str.Contains("Ó") || str.Contains("Ú"))
                {
                    Debug.WriteLine("Noticiacon acentos:");
                    Debug.IndentLevel++;
                    Debug.WriteLine($"{this.Hora_10}:{this.Minutos_11} {str}[{this.Servicio_0}]");
                    Debug.IndentLevel--;
                }
            }
            // The total adds the declared length, not the clamped length used for the copy, so it
            // can be larger than the number of bytes actually copied.
            obtainedBytes += encabezadoNoticiasStruct.LongitudEncabezado_13;

            this.LongitudFuente_271_var = encabezadoNoticiasStruct.LongitudFuente_271_var;
            obtainedBytes += 1;

            fixed (Byte* realPointer = &encabezadoNoticiasStruct.Fuente_272_var)
            {
                this.Fuente_272_var = Util.getByteArrayFromPointer(realPointer, lengthWithinStruct("Fuente_272_var", encabezadoNoticiasStruct.LongitudFuente_271_var));
            }
            obtainedBytes += encabezadoNoticiasStruct.LongitudFuente_271_var;

            this.LongitudFiltro_528_var = encabezadoNoticiasStruct.LongitudFiltro_528_var;
            obtainedBytes += 1;
            fixed (Byte* realPointer = &encabezadoNoticiasStruct.Filtro_529_var)
            {
                this.Filtro_529_var = Util.getByteArrayFromPointer(realPointer, lengthWithinStruct("Filtro_529_var", encabezadoNoticiasStruct.LongitudFiltro_528_var));
            }
            obtainedBytes += encabezadoNoticiasStruct.LongitudFiltro_528_var;
            HeaderTotalBytes_variable = obtainedBytes;
        }

        /// <summary>
        /// Returns the smaller of length and the number of struct bytes from fieldName's offset to
        /// the end. Example: with a 600-byte struct and a field at offset 550, a declared length of
        /// 80 becomes 50. Marshal.OffsetOf throws ArgumentException when fieldName is not a field
        /// of the struct, so the strings passed in must match its field names exactly.
        /// </summary>
        private static Byte lengthWithinStruct(string fieldName, Byte length)
        {
            int available = Marshal.SizeOf(typeof(EncabezadoNoticiasStruct)) - Marshal.OffsetOf(typeof(EncabezadoNoticiasStruct), fieldName).ToInt32();
            // The result can never be more than length, which is already a byte, so the cast
            // cannot overflow.
            return (Byte)Math.Max(0, Math.Min(length, available));
        }
    }
}
