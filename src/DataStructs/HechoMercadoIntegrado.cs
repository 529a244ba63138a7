/*
 * Decodes one fixed-length trade record: fillVariables keeps the raw bytes in RawData, maps them
 * onto HechoMercadoIntegradoStruct with Util.ByteArrayToStructure, and then
 * fillVariablesWithStruct copies each struct field into the matching public field. The fixed
 * byte-array fields are pulled out through pinned pointers. The struct must be assigned before
 * fillVariablesWithStruct runs, so the public fields only hold record data after fillVariables has
 * been called. The other overrides report the record length, a blank instance of this type and its
 * StructuredDataType tag, and Clone makes a shallow copy.
 */
using Parser.Utils;

namespace Parser.DTO.DataStructs
{
    /// <summary>
    /// One integrated trade record from the feed, 218 bytes long. Each field name ends with its
    /// byte offset in that record, and the offsets must stay in step with
    /// HechoMercadoIntegradoStruct.
    /// </summary>
    public class HechoMercadoIntegrado : StructuredData
    {
        /// <summary>
        /// Total record length. The last field, FuenteUltimo_217, takes 1 byte at offset 217, so
        /// the record spans 217 + 1 = 218 bytes.
        /// </summary>
        public static readonly int HEADER_TOTAL_BYTES = 218;     // SIZE OF THE BUFFER
        /// <summary>
        /// Byte-level view of the last record passed to fillVariables. The numeric public fields
        /// below are copies of its values, so changing one side afterwards does not change the
        /// other.
        /// </summary>
        public HechoMercadoIntegradoStruct hechoMercadoIntegradoStruct;
        public bool IsRawDataEncrypted = true;
        public bool IsRawDataCompressed = false;

        public ushort TipoMercado_0;  

        public ushort TipoValor_2;

        /// <summary>
        /// Spans offsets 4 to 16, since 4 + 13 = 17, where Bolsa_17 starts. fillVariablesWithStruct
        /// replaces this initial array with the one read from the struct, so the length that counts
        /// is the 13 passed there.
        /// </summary>
        public byte[] TipoValorStr_4 = new byte[13]; 

        public ushort Bolsa_17;

        /// <summary>
        /// Spans offsets 19 to 34: 19 + 16 = 35, the offset of Comprador_35.
        /// </summary>
        public byte[] EmisoraSerie_19 = new byte[16]; 

        public ushort Comprador_35;

        public ushort Vendedor_37;

        public uint FolioAccion_39;

        public uint FolioCID_43;

        public ushort Fecha_47;

        public uint Hora_49;

        /// <summary>
        /// Doubles take 8 bytes, so PrecioApertura_53 fills 53 to 60 and Precio_61 starts right
        /// after it. Offsets such as 53 are not multiples of 8, so these offsets only line up when
        /// the struct layout has no padding.
        /// </summary>
        public double PrecioApertura_53;

        public double Precio_61;

        public uint Volumen_69;

        public double Importe_73;

        public double PrecioUHA_81;

        public ushort FechaPrecioUHA_89;

        public double PrecioMax12m_91;

        public double PrecioMin12m_99;

        public double PrecioMaxDia_107;

        public double PrecioMinDia_115;

        /// <summary>
        /// A single byte, which is why VolumenTotal_124 sits at 123 + 1 = 124.
        /// </summary>
        public byte[] Movto_123 = new byte[1];

        public double VolumenTotal_124;

        public double ImporteTotal_132;

        public uint NumOperaciones_140;

        public ushort FechaCaducidad_144;

        public byte[] TasaPrecio_146 = new byte[1];

        public double StrikePrice_147;

        /// <summary>
        /// Spans 155 to 168: 155 + 14 = 169, the offset of PActValSub_169.
        /// </summary>
        public byte[] ValSub_155 = new byte[14];

        public double PActValSub_169;

        public byte[] PPP_es_Oficial_177 = new byte[1];

        public double PPP_178;

        /// <summary>
        /// Three bytes, 186 to 188, so PicoLote_189 follows at 189.
        /// </summary>
        public byte[] Liquidacion_186 = new byte[3];

        public byte[] PicoLote_189 = new byte[1];

        public double PrecioUltimo_190;

        public uint VolumenUltimo_198;

        public double ImporteUltimo_202;

        public ushort FechaUltimo_210;

        public uint HoraUltimo_212;

        public byte[] Grafica_216 = new byte[1];

        public byte[] FuenteUltimo_217 = new byte[1];

        public override StructuredData Clone()
        {
            // MemberwiseClone is shallow. The clone gets its own copy of the struct and the
            // numeric fields, but it shares every byte[] field with the original, so writing into
            // one clone's array also changes the other's.
            return this.MemberwiseClone() as HechoMercadoIntegrado;
        }

        public override int getHeaderTotalBytes()
        {
            return HechoMercadoIntegrado.HEADER_TOTAL_BYTES;
        }

        public override StructuredData getStructuredDataType()
        {
            // Returns a new, empty instance rather than this one. Its fields hold defaults until
            // fillVariables is called on it.
            return new HechoMercadoIntegrado();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            return StructuredDataType.IntegradoHechoMercadoCapitales;
        }

        /// <summary>
        /// Each fixed block pins hechoMercadoIntegradoStruct, which lives inside this movable class
        /// object, so the pointer given to getByteArrayFromPointer stays valid while the bytes are
        /// read.
        /// </summary>
        unsafe private void fillVariablesWithStruct()
        {
            TipoMercado_0 = hechoMercadoIntegradoStruct.TipoMercado_0;
            TipoValor_2 = hechoMercadoIntegradoStruct.TipoValor_2;
            fixed (byte* temp = &hechoMercadoIntegradoStruct.TipoValorStr_4)
            {
                // The count passed must equal the field's width in the struct, 13 here. A larger
                // count would read past the field through the raw pointer.
                TipoValorStr_4 = Utils.Util.getByteArrayFromPointer(temp, 13);
            }
            Bolsa_17 = hechoMercadoIntegradoStruct.Bolsa_17;
            fixed (byte* temp = &hechoMercadoIntegradoStruct.EmisoraSerie_19)
            {
                EmisoraSerie_19 = Utils.Util.getByteArrayFromPointer(temp, 16);
            }
            Comprador_35 = hechoMercadoIntegradoStruct.Comprador_35;
            Vendedor_37 = hechoMercadoIntegradoStruct.Vendedor_37;
            FolioAccion_39 = hechoMercadoIntegradoStruct.FolioAccion_39;
            FolioCID_43 = hechoMercadoIntegradoStruct.FolioCID_43;
            Fecha_47 = hechoMercadoIntegradoStruct.Fecha_47;
            Hora_49 = hechoMercadoIntegradoStruct.Hora_49;
            PrecioApertura_53 = hechoMercadoIntegradoStruct.PrecioApertura_53;
            Precio_61 = hechoMercadoIntegradoStruct.Precio_61;
            Volumen_69 = hechoMercadoIntegradoStruct.Volumen_69;
            Importe_73 = hechoMercadoIntegradoStruct.Importe_73;
            PrecioUHA_81 = hechoMercadoIntegradoStruct.PrecioUHA_81;
            FechaPrecioUHA_89 = hechoMercadoIntegradoStruct.FechaPrecioUHA_89;
            PrecioMax12m_91 = hechoMercadoIntegradoStruct.PrecioMax12m_91;
            PrecioMin12m_99 = hechoMercadoIntegradoStruct.PrecioMin12m_99;
            PrecioMaxDia_107 = hechoMercadoIntegradoStruct.PrecioMaxDia_107;
            PrecioMinDia_115 = hechoMercadoIntegradoStruct.PrecioMinDia_115;
            fixed (byte* temp = &hechoMercadoIntegradoStruct.Movto_123)
            {
                Movto_123 = Utils.Util.getByteArrayFromPointer(temp, 1);
            }
            VolumenTotal_124 = hechoMercadoIntegradoStruct.VolumenTotal_124;
            ImporteTotal_132 = hechoMercadoIntegradoStruct.ImporteTotal_132;
            NumOperaciones_140 = hechoMercadoIntegradoStruct.NumOperaciones_140;
            FechaCaducidad_144 = hechoMercadoIntegradoStruct.FechaCaducidad_144;
            fixed (byte* temp = &hechoMercadoIntegradoStruct.TasaPrecio_146)
            {
                TasaPrecio_146 = Utils.Util.getByteArrayFromPointer(temp, 1);
            }
            StrikePrice_147 = hechoMercadoIntegradoStruct.StrikePrice_147;
            fixed (byte* temp = &hechoMercadoIntegradoStruct.ValSub_155)
            {
                ValSub_155 = Utils.Util.getByteArrayFromPointer(temp, 14);
            }
            PActValSub_169 = hechoMercadoIntegradoStruct.PActValSub_169;
            fixed (byte* temp = &hechoMercadoIntegradoStruct.PPP_es_Oficial_177)
            {
                PPP_es_Oficial_177 = Utils.Util.getByteArrayFromPointer(temp, 1);
            }
            PPP_178 = hechoMercadoIntegradoStruct.PPP_178;
            fixed (byte* temp = &hechoMercadoIntegradoStruct.Liquidacion_186)
            {
                Liquidacion_186 = Utils.Util.getByteArrayFromPointer(temp, 3);
            }
            fixed (byte* temp = &hechoMercadoIntegradoStruct.PicoLote_189)
            {
                PicoLote_189 = Utils.Util.getByteArrayFromPointer(temp, 1);
            }
            PrecioUltimo_190 = hechoMercadoIntegradoStruct.PrecioUltimo_190;
            VolumenUltimo_198 = hechoMercadoIntegradoStruct.VolumenUltimo_198;
            ImporteUltimo_202 = hechoMercadoIntegradoStruct.ImporteUltimo_202;
            FechaUltimo_210 = hechoMercadoIntegradoStruct.FechaUltimo_210;
            HoraUltimo_212 = hechoMercadoIntegradoStruct.HoraUltimo_212;
            fixed (byte* temp = &hechoMercadoIntegradoStruct.Grafica_216)
            {
                Grafica_216 = Utils.Util.getByteArrayFromPointer(temp, 1);
            }
            fixed (byte* temp = &hechoMercadoIntegradoStruct.FuenteUltimo_217)
            {
                FuenteUltimo_217 = Utils.Util.getByteArrayFromPointer(temp, 1);
            }
        }

        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            // Set before parsing, so the original bytes stay available next to the decoded fields.
            RawData = rawData;
            this.hechoMercadoIntegradoStruct = Util.ByteArrayToStructure<HechoMercadoIntegradoStruct>(rawData);
            // Runs only after the struct assignment above, because it reads nothing but
            // hechoMercadoIntegradoStruct.
            fillVariablesWithStruct();
        }
    }
}
