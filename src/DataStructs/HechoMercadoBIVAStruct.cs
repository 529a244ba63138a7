using System.Runtime.InteropServices;

namespace Parser.DTO.DataStructs
{
    /// <summary>
    /// A 199-byte trade record; string fields are declared as one byte and the gap up to the next
    /// offset gives their width.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 199)]
    public struct HechoMercadoBIVAStruct
    {
        [FieldOffset(0), MarshalAs(UnmanagedType.U2)]
        public ushort TipoMercado_0;

        [FieldOffset(2), MarshalAs(UnmanagedType.U2)]
        public ushort TipoValor_2;

        /// <summary>
        /// The value type text occupies bytes 4 to 16.
        /// </summary>
        [FieldOffset(4)]
        public byte TipoValorStr_4;

        [FieldOffset(17), MarshalAs(UnmanagedType.U2)]
        public ushort Bolsa_17;

        /// <summary>
        /// The issuer and series text covers bytes 19 to 34.
        /// </summary>
        [FieldOffset(19)]
        public byte EmisoraSerie_19;

        [FieldOffset(35), MarshalAs(UnmanagedType.U4)]
        public uint FolioAccion_35;

        [FieldOffset(39), MarshalAs(UnmanagedType.U4)]
        public uint FolioCID_39;

        [FieldOffset(43), MarshalAs(UnmanagedType.U4)]
        public uint FolioBIVA_43;

        [FieldOffset(47), MarshalAs(UnmanagedType.U2)]
        public ushort Fecha_47;

        [FieldOffset(49), MarshalAs(UnmanagedType.U4)]
        public uint Hora_49;

        [FieldOffset(53), MarshalAs(UnmanagedType.R8)]
        public double PrecioApertura_53;

        [FieldOffset(61), MarshalAs(UnmanagedType.R8)]
        public double Precio_61;

        [FieldOffset(69), MarshalAs(UnmanagedType.R8)]
        public double Volumen_69;

        [FieldOffset(77), MarshalAs(UnmanagedType.R8)]
        public double Importe_77;

        [FieldOffset(85), MarshalAs(UnmanagedType.R8)]
        public double PrecioUHA_85;

        [FieldOffset(93), MarshalAs(UnmanagedType.U2)]
        public ushort FechaPrecioUHA_93;

        [FieldOffset(95), MarshalAs(UnmanagedType.R8)]
        public double PrecioMax12m_95;

        [FieldOffset(103), MarshalAs(UnmanagedType.R8)]
        public double PrecioMin12m_103;

        [FieldOffset(111), MarshalAs(UnmanagedType.R8)]
        public double PrecioMaxDia_111;

        [FieldOffset(119), MarshalAs(UnmanagedType.R8)]
        public double PrecioMinDia_119;

        /// <summary>
        /// Mvto is the only signed field in the record, so negative values are valid here.
        /// </summary>
        [FieldOffset(127), MarshalAs(UnmanagedType.I2)]
        public short Mvto_127;

        [FieldOffset(129), MarshalAs(UnmanagedType.R8)]
        public double VolumenTotal_129;

        [FieldOffset(137), MarshalAs(UnmanagedType.R8)]
        public double ImporteTotal_137;

        [FieldOffset(145), MarshalAs(UnmanagedType.U4)]
        public uint NumOperaciones_145;

        [FieldOffset(149), MarshalAs(UnmanagedType.U2)]
        public ushort FechaCaducidad_149;

        /// <summary>
        /// Printable, the trade indicator and the stat update flag are single bytes, and only the
        /// ISIN between them spans 153 to 165.
        /// </summary>
        [FieldOffset(151)]
        public byte Printable_151;

        [FieldOffset(152)]
        public byte TradeIndicator_152;

        [FieldOffset(153)]
        public byte Isin_153;

        [FieldOffset(166)]
        public byte StatUpdate_166;

        [FieldOffset(167), MarshalAs(UnmanagedType.R8)]
        public double PrecioUltimo_167;

        [FieldOffset(175), MarshalAs(UnmanagedType.R8)]
        public double VolumenUltimo_175;

        [FieldOffset(183), MarshalAs(UnmanagedType.R8)]
        public double ImporteUltimo_183;

        [FieldOffset(191), MarshalAs(UnmanagedType.U2)]
        public ushort FechaUltimo_191;

        /// <summary>
        /// This uint would cover 193 to 196, but Comprador starts at 195, so the two fields share
        /// two bytes.
        /// </summary>
        [FieldOffset(193), MarshalAs(UnmanagedType.U4)]
        public uint HoraUltimo_193;

        [FieldOffset(195), MarshalAs(UnmanagedType.U2)]
        public ushort Comprador_195;

        /// <summary>
        /// Vendedor fills the last two bytes, 197 and 198.
        /// </summary>
        [FieldOffset(197), MarshalAs(UnmanagedType.U2)]
        public ushort Vendedor_197;

    }
}
