/*
 * Decodes one fixed-layout trade record into the public fields of HechoMercadoBIVA. fillVariables
 * keeps the raw bytes and marshals them through Util into the packed HechoMercadoBIVAStruct.
 * fillVariablesWithStruct then copies each struct member into the class field of the same name,
 * turning each multi-byte text area into a byte array. A private reader,
 * setVariablesMatchBufferEndiannes, can instead take the same fields straight from the byte array
 * with BitConverter at fixed offsets. The struct is stored on the instance, so each fillVariables
 * call replaces both it and the fields.
 */
namespace Parser.DTO.DataStructs {
    using System;
    using System.Runtime.InteropServices;
    using Utils;
    public class HechoMercadoBIVA : StructuredData {

        /// <summary>
        /// This is the byte length getHeaderTotalBytes reports and the minimum buffer length
        /// setVariablesMatchBufferEndiannes accepts. A shorter or null buffer leaves every field as
        /// it was.
        /// </summary>
        public static readonly int HEADER_TOTAL_BYTES = 199;

        public bool IsRawDataEncrypted = true;
        public bool IsRawDataCompressed = false;

        /// <summary>
        /// Holds the record most recently marshalled by fillVariables. Being a value type, the copy
        /// held here is independent of the raw array, and each new call replaces it whole.
        /// </summary>
        public HechoMercadoBIVAStruct hechoMercadoBIVAStruct;

        //Obtenidas por acceso directo del arreglo de datos en crudo, usualmente son las segundas variables de la regla
        public UInt16 TipoMercado_0;
        public UInt16 TipoValor_2;
        /// <summary>
        /// This is the default 13-byte array; both fillers replace the reference with the array
        /// Util returns rather than writing into this one.
        /// </summary>
        public Byte[] TipoValorStr_4 = new byte[13];
        public UInt16 Bolsa_17;
        public byte[] EmisoraSerie_19 = new byte[16];
        public UInt32 FolioAccion_35;
        public UInt32 FolioCID_39;
        public UInt32 FolioBIVA_43;
        public UInt16 Fecha_47;
        public UInt32 Hora_49;
        public double PrecioApertura_53;
        public double Precio_61;
        public double Volumen_69;
        public double Importe_77;
        public double PrecioUHA_85;
        public UInt16 FechaPrecioUHA_93;
        public double PrecioMax12m_95;
        public double PrecioMin12m_103;
        public double PrecioMaxDia_111;
        public double PrecioMinDia_119;
        public Int16 Mvto_127;
        public double VolumenTotal_129;
        public double ImporteTotal_137;
        public uint NumOperaciones_145;
        public UInt16 FechaCaducidad_149;
        /// <summary>
        /// Single-byte flags are kept as one-element arrays, as are TradeIndicator_152 and
        /// StatUpdate_166.
        /// </summary>
        public byte[] Printable_151 = new byte[1];
        public byte[] TradeIndicator_152 = new byte[1];
        public byte[] Isin_153 = new byte[13];  // apuntador 13
        public byte[] StatUpdate_166 = new byte[1];
        public double PrecioUltimo_167;
        public double VolumenUltimo_175;
        public double ImporteUltimo_183;
        public UInt16 FechaUltimo_191;
        public UInt32 HoraUltimo_193;
        public UInt16 Comprador_195;
        public UInt16 Vendedor_197;

        public HechoMercadoBIVA() { }

        /// <summary>
        /// MemberwiseClone gives a shallow copy: numeric fields and the struct are duplicated, but
        /// the clone's byte-array fields refer to the same arrays as the original's.
        /// </summary>
        public override StructuredData Clone() {
            return this.MemberwiseClone() as HechoMercadoBIVA;
        }

        public override int getHeaderTotalBytes() {
            return HEADER_TOTAL_BYTES;
        }

        /// <summary>
        /// Returns a fresh, unfilled instance of the same type with every field at its default, not
        /// a copy of this one.
        /// </summary>
        public override StructuredData getStructuredDataType() {
            return new HechoMercadoBIVA();
        }

        public override StructuredDataType getStructuredDataTypeEnum() {
            return StructuredDataType.BIVAHecho;
        }

        /// <summary>
        /// Reads each field with BitConverter at a fixed offset, mostly the number in the field's
        /// name. Widths match HechoMercadoBIVAStruct: two bytes for UInt16 and Int16, four for
        /// UInt32, eight for double. Nothing is read when the buffer is null or shorter than
        /// HEADER_TOTAL_BYTES.
        /// </summary>
        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian) {
            // Placeholder of the header size; the same-endian branch replaces it with the caller's
            // buffer, so no bytes are ever copied into it.
            Byte[] _buffer = new byte[HEADER_TOTAL_BYTES];
            if (buffer != null && buffer.Length >= HEADER_TOTAL_BYTES) {
                // BitConverter reads in the machine's byte order, so values are decoded directly
                // only when the buffer's order matches it.
                if (isBufferLittleEndian == BitConverter.IsLittleEndian) {
                    _buffer = buffer;
                    this.TipoMercado_0 = BitConverter.ToUInt16(_buffer, 0);
                    this.TipoValor_2 = BitConverter.ToUInt16(_buffer, 2);
                    // Takes the 13 text bytes at offsets 4 through 16, the same span
                    // TipoValorStr_4 and its twelve Nulo bytes cover in the struct.
                    this.TipoValorStr_4 = Util.copyByteArray(_buffer, 4, 4 + 13);
                    this.Bolsa_17 = BitConverter.ToUInt16(_buffer, 17);
                    this.EmisoraSerie_19 = Util.copyByteArray(_buffer, 19, 19 + 16);
                    this.FolioAccion_35 = BitConverter.ToUInt32(_buffer, 35);
                    this.FolioCID_39 = BitConverter.ToUInt32(_buffer, 39);
                    this.FolioBIVA_43 = BitConverter.ToUInt32(_buffer, 43);
                    this.Fecha_47 = BitConverter.ToUInt16(_buffer, 47);
                    this.Hora_49 = BitConverter.ToUInt32(_buffer, 49);
                    // Doubles are eight bytes each, so consecutive prices start 8 apart: 53, 61,
                    // 69, 77, 85.
                    this.PrecioApertura_53 = BitConverter.ToDouble(_buffer, 53);
                    this.Precio_61 = BitConverter.ToDouble(_buffer, 61);
                    this.Volumen_69 = BitConverter.ToDouble(_buffer, 69);
                    this.Importe_77 = BitConverter.ToDouble(_buffer, 77);
                    this.PrecioUHA_85 = BitConverter.ToDouble(_buffer, 85);
                    this.FechaPrecioUHA_93 = BitConverter.ToUInt16(_buffer, 93);
                    this.PrecioMax12m_95 = BitConverter.ToDouble(_buffer, 95);
                    this.PrecioMin12m_103 = BitConverter.ToDouble(_buffer, 103);
                    this.PrecioMaxDia_111 = BitConverter.ToDouble(_buffer, 111);
                    this.PrecioMinDia_119 = BitConverter.ToDouble(_buffer, 119);
                    this.Mvto_127 = BitConverter.ToInt16(_buffer, 127);
                    this.VolumenTotal_129 = BitConverter.ToDouble(_buffer, 129);
                    this.ImporteTotal_137 = BitConverter.ToDouble(_buffer, 137);
                    this.NumOperaciones_145 = BitConverter.ToUInt32(_buffer, 145);
                    this.FechaCaducidad_149 = BitConverter.ToUInt16(_buffer, 149);
                    // One-byte slices hold the printable and trade-indicator flags, followed by
                    // the 13-byte Isin at offsets 153 to 165.
                    this.Printable_151 = Util.copyByteArray(_buffer, 151, 152);
                    this.TradeIndicator_152 = Util.copyByteArray(_buffer, 152, 153);
                    this.Isin_153 = Util.copyByteArray(_buffer, 153, 153 + 13);
                    if (_buffer.Length > 166) { 
                        this.StatUpdate_166 = Util.copyByteArray(_buffer, 166, 167);
                        this.PrecioUltimo_167 = BitConverter.ToDouble(_buffer, 167);
                        this.VolumenUltimo_175 = BitConverter.ToDouble(_buffer, 175);
                        this.ImporteUltimo_183 = BitConverter.ToDouble(_buffer, 183);
                        this.FechaUltimo_191 = BitConverter.ToUInt16(_buffer, 191);
                        this.HoraUltimo_193 = BitConverter.ToUInt32(_buffer, 193);
                        this.Comprador_195 = BitConverter.ToUInt16(_buffer, 197);
                        this.Vendedor_197 = BitConverter.ToUInt16(_buffer, 199);
                    } else {
                        // In this branch the last-trade group mirrors the current trade.
                        // StatUpdate becomes the single ASCII byte "A", and the last price,
                        // volume, amount, date and time copy Precio_61, Volumen_69, Importe_77,
                        // Fecha_47 and Hora_49. Buyer and seller are set to zero.
                        this.StatUpdate_166 = System.Text.Encoding.ASCII.GetBytes("A");
                        this.PrecioUltimo_167 = this.Precio_61;
                        this.VolumenUltimo_175 = this.Volumen_69;
                        this.ImporteUltimo_183 = this.Importe_77;
                        this.FechaUltimo_191 = this.Fecha_47;
                        this.HoraUltimo_193 = this.Hora_49;
                        this.Comprador_195 = 0;
                        this.Vendedor_197 = 0;
                    }
                } else {
                    throw new NotImplementedException();
                }
            }
        }

        /// <summary>
        /// Scalar struct members copy directly. Each text area is a run of single-byte struct
        /// fields, so its first byte is pinned and Util reads the whole run from that address into
        /// a byte array. The trailing Cierre bytes are not copied.
        /// </summary>
        unsafe private void fillVariablesWithStruct() {
            this.TipoMercado_0 = hechoMercadoBIVAStruct.TipoMercado_0;
            this.TipoValor_2 = hechoMercadoBIVAStruct.TipoValor_2;
            // Reading 13 bytes from the pinned first byte works because sequential layout with
            // Pack = 1 places TipoValorStrNulo_5 to _16 directly after it, with no padding.
            fixed (byte* p = &hechoMercadoBIVAStruct.TipoValorStr_4) { this.TipoValorStr_4 = Util.getByteArrayFromPointer(p, 13, false); }
            this.Bolsa_17 = hechoMercadoBIVAStruct.Bolsa_17;
            // These are sixteen bytes: EmisoraSerie_19 plus its fifteen Nulo bytes, at offsets 19
            // to 34.
            fixed (byte* p = &hechoMercadoBIVAStruct.EmisoraSerie_19) { this.EmisoraSerie_19 = Util.getByteArrayFromPointer(p, 16, false); }
            this.FolioAccion_35 = hechoMercadoBIVAStruct.FolioAccion_35;
            this.FolioCID_39 = hechoMercadoBIVAStruct.FolioCID_39;
            this.FolioBIVA_43 = hechoMercadoBIVAStruct.FolioBIVA_43;
            this.Fecha_47 = hechoMercadoBIVAStruct.Fecha_47;
            this.Hora_49 = hechoMercadoBIVAStruct.Hora_49;
            this.PrecioApertura_53 = hechoMercadoBIVAStruct.PrecioApertura_53;
            this.Precio_61 = hechoMercadoBIVAStruct.Precio_61;
            this.Volumen_69 = hechoMercadoBIVAStruct.Volumen_69;
            this.Importe_77 = hechoMercadoBIVAStruct.Importe_77;
            this.PrecioUHA_85 = hechoMercadoBIVAStruct.PrecioUHA_85;
            this.FechaPrecioUHA_93 = hechoMercadoBIVAStruct.FechaPrecioUHA_93;
            this.PrecioMax12m_95 = hechoMercadoBIVAStruct.PrecioMax12m_95;
            this.PrecioMin12m_103 = hechoMercadoBIVAStruct.PrecioMin12m_103;
            this.PrecioMaxDia_111 = hechoMercadoBIVAStruct.PrecioMaxDia_111;
            this.PrecioMinDia_119 = hechoMercadoBIVAStruct.PrecioMinDia_119;
            this.Mvto_127 = hechoMercadoBIVAStruct.Mvto_127;
            this.VolumenTotal_129 = hechoMercadoBIVAStruct.VolumenTotal_129;
            this.ImporteTotal_137 = hechoMercadoBIVAStruct.ImporteTotal_137;
            this.NumOperaciones_145 = hechoMercadoBIVAStruct.NumOperaciones_145;
            this.FechaCaducidad_149 = hechoMercadoBIVAStruct.FechaCaducidad_149;
            fixed (byte* p = &hechoMercadoBIVAStruct.Printable_151) { this.Printable_151 = Util.getByteArrayFromPointer(p, 1, false); }
            fixed (byte* p = &hechoMercadoBIVAStruct.TradeIndicator_152) { this.TradeIndicator_152 = Util.getByteArrayFromPointer(p, 1, false); }
            fixed (byte* p = &hechoMercadoBIVAStruct.Isin_153) { this.Isin_153 = Util.getByteArrayFromPointer(p, 13, false); }
            fixed (byte* p = &hechoMercadoBIVAStruct.StatUpdate_166) { this.StatUpdate_166 = Util.getByteArrayFromPointer(p, 1, false); }
            this.PrecioUltimo_167 = hechoMercadoBIVAStruct.PrecioUltimo_167;
            this.VolumenUltimo_175 = hechoMercadoBIVAStruct.VolumenUltimo_175;
            this.ImporteUltimo_183 = hechoMercadoBIVAStruct.ImporteUltimo_183;
            this.FechaUltimo_191 = hechoMercadoBIVAStruct.FechaUltimo_191;
            this.HoraUltimo_193 = hechoMercadoBIVAStruct.HoraUltimo_193;
            this.Comprador_195 = hechoMercadoBIVAStruct.Comprador_195;
            this.Vendedor_197 = hechoMercadoBIVAStruct.Vendedor_197;
        }

        /// <summary>
        /// Keeps the caller's array as RawData, marshals it into hechoMercadoBIVAStruct, then
        /// copies the struct into the fields. The marshal must come first because
        /// fillVariablesWithStruct reads only the struct.
        /// </summary>
        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian) {
            this.RawData = rawData;
            hechoMercadoBIVAStruct = Util.ByteArrayToStructure<HechoMercadoBIVAStruct>(rawData);
            fillVariablesWithStruct();
        }

}


/// <summary>
/// This is the byte image of the record. Sequential layout with Pack = 1 puts each member right
/// after the previous one without alignment padding, so through HoraUltimo_193 the number in each
/// name is its byte offset. Each text area is one named byte followed by filler bytes or a fixed
/// buffer, giving the lengths 13, 16 and 13.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public unsafe struct HechoMercadoBIVAStruct {
    public UInt16 TipoMercado_0;
    public UInt16 TipoValor_2;
    public Byte TipoValorStr_4;
    public Byte TipoValorStrNulo_5;
    public Byte TipoValorStrNulo_6;
    public Byte TipoValorStrNulo_7;
    public Byte TipoValorStrNulo_8;
    public Byte TipoValorStrNulo_9;
    public Byte TipoValorStrNulo_10;
    public Byte TipoValorStrNulo_11;
    public Byte TipoValorStrNulo_12;
    public Byte TipoValorStrNulo_13;
    public Byte TipoValorStrNulo_14;
    public Byte TipoValorStrNulo_15;
    public Byte TipoValorStrNulo_16;
    public UInt16 Bolsa_17;
    public Byte EmisoraSerie_19;
    public Byte EmisoraSerieNulo_20;
    public Byte EmisoraSerieNulo_21;
    public Byte EmisoraSerieNulo_22;
    public Byte EmisoraSerieNulo_23;
    public Byte EmisoraSerieNulo_24;
    public Byte EmisoraSerieNulo_25;
    public Byte EmisoraSerieNulo_26;
    public Byte EmisoraSerieNulo_27;
    public Byte EmisoraSerieNulo_28;
    public Byte EmisoraSerieNulo_29;
    public Byte EmisoraSerieNulo_30;
    public Byte EmisoraSerieNulo_31;
    public Byte EmisoraSerieNulo_32;
    public Byte EmisoraSerieNulo_33;
    public Byte EmisoraSerieNulo_34;
    public UInt32 FolioAccion_35;
    public UInt32 FolioCID_39;
    public UInt32 FolioBIVA_43;
    public UInt16 Fecha_47;
    public UInt32 Hora_49;
    public double PrecioApertura_53;
    public double Precio_61;
    public double Volumen_69;
    public double Importe_77;
    public double PrecioUHA_85;
    public UInt16 FechaPrecioUHA_93;
    public double PrecioMax12m_95;
    public double PrecioMin12m_103;
    public double PrecioMaxDia_111;
    public double PrecioMinDia_119;
    public Int16 Mvto_127;
    public double VolumenTotal_129;
    public double ImporteTotal_137;
    public uint NumOperaciones_145;
    public UInt16 FechaCaducidad_149;
    public Byte Printable_151;
    public Byte TradeIndicator_152;
    public Byte Isin_153;
    public fixed byte IsinNulo_154[12];
    public Byte StatUpdate_166;
    public double PrecioUltimo_167;
    public double VolumenUltimo_175;
    public double ImporteUltimo_183;
    public UInt16 FechaUltimo_191;
    public UInt32 HoraUltimo_193;
    public UInt16 Comprador_195;
    public UInt16 Vendedor_197;
    /// <summary>
    /// These trailing single-byte members count toward the marshalled size, but no class field
    /// receives them.
    /// </summary>
    public Byte CierreBIVA_199;
    public Byte CierreMATSA_200;
    public Byte CierreBIVALiquidacionVista_201;
    public Byte CierreMATSALiquidacionVista_202;
    public Byte CierreBIVALiquidacion24hAM_203;
    public Byte CierreMATSALiquidacion24hAM_204;
    public Byte CierreBIVALiquidacion24hPM_205;
    public Byte CierreMATSALiquidacion24hPM_206;
    public Byte CierreBIVALiquidacion48hAM_207;
    public Byte CierreMATSALiquidacion48hAM_208;
    public Byte CierreBIVALiquidacion48hPM_209;
    public Byte CierreMATSALiquidacion48hPM_210;
    public Byte CierreMATSALiquidaciónEspecial_211;
}
}
