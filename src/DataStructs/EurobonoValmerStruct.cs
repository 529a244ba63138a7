/*
 * Maps a packed 414-byte record onto fixed offsets: unsigned two-, four- and eight-byte integers,
 * doubles, floats, and a series of text areas of different widths. The number in most field names
 * repeats the field's offset, so the distance to the next offset gives each area's width.
 */
using System.Runtime.InteropServices;

namespace Parser.DTO.DataStructs
{
    /// <summary>
    /// The last area, ISINVINCULADO, runs from 399 to 413, so its fifteen bytes end exactly at Size
    /// = 414. Changing any width means recomputing every later offset and this size.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 414)]
    public struct EurobonoValmerStruct
    {
        [FieldOffset(0), MarshalAs(UnmanagedType.U2)]
        public ushort Fecha_0;

        [FieldOffset(2), MarshalAs(UnmanagedType.U4)]
        public uint Hora_2;

        /// <summary>
        /// Each single-byte field marks only the first byte of a text area that reaches up to the
        /// next offset: TipoValor covers 6 to 10, Emisora 11 to 20, Serie 21 to 30, Emisor 31 to 70
        /// and Tipo 71 to 90. No field names the remaining bytes.
        /// </summary>
        [FieldOffset(6), MarshalAs(UnmanagedType.U1)]
        public byte TipoValor_6;

        [FieldOffset(11), MarshalAs(UnmanagedType.U1)]
        public byte Emisora_11;

        [FieldOffset(21), MarshalAs(UnmanagedType.U1)]
        public byte Serie_21;

        [FieldOffset(31), MarshalAs(UnmanagedType.U1)]
        public byte Emisor_31;

        [FieldOffset(71), MarshalAs(UnmanagedType.U1)]
        public byte Tipo_71;

        /// <summary>
        /// With Pack = 1, these doubles and the float after them sit at offsets 91, 99 and 107,
        /// each directly after the previous value with no alignment padding.
        /// </summary>
        [FieldOffset(91), MarshalAs(UnmanagedType.R8)]
        public double Rendimiento_91;

        [FieldOffset(99), MarshalAs(UnmanagedType.R8)]
        public double Sobretasa_99;

        [FieldOffset(107), MarshalAs(UnmanagedType.R4)]
        public float TasaCupon_107;

        [FieldOffset(111), MarshalAs(UnmanagedType.U2)]
        public ushort FechaColocacion_111;

        [FieldOffset(113), MarshalAs(UnmanagedType.U2)]
        public ushort FechaVencimiento_113;

        [FieldOffset(115), MarshalAs(UnmanagedType.U1)]
        public byte TasaRevision_115;

        [FieldOffset(130), MarshalAs(UnmanagedType.U1)]
        public byte FITCH_130;

        [FieldOffset(140), MarshalAs(UnmanagedType.U1)]
        public byte Moodys_140;

        [FieldOffset(150), MarshalAs(UnmanagedType.U1)]
        public byte SP_150;

        [FieldOffset(160), MarshalAs(UnmanagedType.U2)]
        public ushort InicioCupon_160;

        [FieldOffset(162), MarshalAs(UnmanagedType.U2)]
        public ushort FinCupon_162;

        [FieldOffset(164), MarshalAs(UnmanagedType.U1)]
        public byte Moneda_164;

        [FieldOffset(168), MarshalAs(UnmanagedType.R8)]
        public double PrecioMonedaOrigen_168;

        [FieldOffset(176), MarshalAs(UnmanagedType.R8)]
        public double Anterior_176;

        [FieldOffset(184), MarshalAs(UnmanagedType.R8)]
        public double VariacionUnitaria_184;

        [FieldOffset(192), MarshalAs(UnmanagedType.R8)]
        public double VariacionPorcentual_192;

        [FieldOffset(200), MarshalAs(UnmanagedType.R8)]
        public double Duracion_200;

        [FieldOffset(208), MarshalAs(UnmanagedType.R8)]
        public double Convexidad_208;

        [FieldOffset(216), MarshalAs(UnmanagedType.R8)]
        public double ValorNominalOriginal_216;

        [FieldOffset(224), MarshalAs(UnmanagedType.R8)]
        public double MontoCirculacion_224;

        /// <summary>
        /// This value occupies bytes 232 and 233, right after the double that ends at 231, which is
        /// why MetodoCalculo starts at 234.
        /// </summary>
        [FieldOffset(232), MarshalAs(UnmanagedType.U2)]
        public ushort FrecuenciaPago_332;

        [FieldOffset(234), MarshalAs(UnmanagedType.U1)]
        public byte MetodoCalculo_234;

        [FieldOffset(249), MarshalAs(UnmanagedType.U1)]
        public byte NombreCorto_249;

        [FieldOffset(261), MarshalAs(UnmanagedType.U1)]
        public byte Pais_261;

        [FieldOffset(286), MarshalAs(UnmanagedType.U1)]
        public byte Colateral_286;

        [FieldOffset(316), MarshalAs(UnmanagedType.U1)]
        public byte SectorEconomico_316;

        [FieldOffset(356), MarshalAs(UnmanagedType.U1)]
        public byte CUSIP_356;

        /// <summary>
        /// An eight-byte integer placed between two text areas: CUSIP covers 356 to 375, this value
        /// covers 376 to 383, and ISIN starts at 384.
        /// </summary>
        [FieldOffset(376), MarshalAs(UnmanagedType.U8)]
        public ulong COMMON_376;

        [FieldOffset(384), MarshalAs(UnmanagedType.U1)]
        public byte ISIN_384;

        [FieldOffset(399), MarshalAs(UnmanagedType.U1)]
        public byte ISINVINCULADO_399;
    }
}
