/*
 * Maps a packed 189-byte record onto fixed offsets holding unsigned integers, a run of doubles and
 * several text areas, so raw bytes can be marshaled into typed fields. The number in each field
 * name repeats its offset.
 */
using System.Runtime.InteropServices;

namespace Parser.DTO.DataStructs
{
    /// <summary>
    /// The last rating area at 179 takes ten bytes and ends at 189, hence this size. Widening any
    /// field shifts every later offset and this size.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 189)]
    public struct HechoDeudaStruct
    {
        [FieldOffset(0), MarshalAs(UnmanagedType.U2)]
        public ushort Fecha_0;

        [FieldOffset(2), MarshalAs(UnmanagedType.U4)]
        public uint Hora_2;

        /// <summary>
        /// Only the first byte of each text area is a field: DeudaTipoValor covers 6 to 9,
        /// DeudaClaveCotizacion 10 to 19 and DeudaSerie 20 to 26, after which the two-byte value at
        /// 27 begins.
        /// </summary>
        [FieldOffset(6), MarshalAs(UnmanagedType.U1)]
        public byte DeudaTipoValor_6;

        [FieldOffset(10), MarshalAs(UnmanagedType.U1)]
        public byte DeudaClaveCotizacion_10;

        [FieldOffset(20), MarshalAs(UnmanagedType.U1)]
        public byte DeudaSerie_20;

        [FieldOffset(27), MarshalAs(UnmanagedType.U2)]
        public ushort DeudaFechaEmision_27;

        [FieldOffset(29), MarshalAs(UnmanagedType.U2)]
        public ushort DeudaFechaVencimiento_29;

        /// <summary>
        /// This eight-byte integer starts at odd offset 31 and fills 31 to 38. After it come
        /// doubles every eight bytes from 39, broken only by the two- and four-byte values at 55
        /// and 57.
        /// </summary>
        [FieldOffset(31), MarshalAs(UnmanagedType.U8)]
        public ulong DeudaDiasPorVencer_31;

        [FieldOffset(39), MarshalAs(UnmanagedType.R8)]
        public double DeudaPrecioApertura_39;

        [FieldOffset(47), MarshalAs(UnmanagedType.R8)]
        public double DeudaUltimoHecho_47;

        [FieldOffset(55), MarshalAs(UnmanagedType.U2)]
        public ushort DeudaFechaUltimoHecho_55;

        [FieldOffset(57), MarshalAs(UnmanagedType.U4)]
        public uint DeudaHoraUltimoHecho_57;

        [FieldOffset(61), MarshalAs(UnmanagedType.R8)]
        public double DeudaPrecioCompra_61;

        [FieldOffset(69), MarshalAs(UnmanagedType.R8)]
        public double DeudaPrecioVenta_69;

        [FieldOffset(77), MarshalAs(UnmanagedType.R8)]
        public double DeudaCierreAnterior_77;

        [FieldOffset(85), MarshalAs(UnmanagedType.R8)]
        public double DeudaVariacionPorcentual_85;

        [FieldOffset(93), MarshalAs(UnmanagedType.R8)]
        public double DeudaVariacionUnitaria_93;

        [FieldOffset(101), MarshalAs(UnmanagedType.R8)]
        public double DeudaMaxDia_101;

        [FieldOffset(109), MarshalAs(UnmanagedType.R8)]
        public double DeudaMinDia_109;

        [FieldOffset(117), MarshalAs(UnmanagedType.R8)]
        public double DeudaPrecioLimpio_117;

        [FieldOffset(125), MarshalAs(UnmanagedType.R8)]
        public double DeudaPrecioSucio_125;

        [FieldOffset(133), MarshalAs(UnmanagedType.R8)]
        public double DeudaInteres24H_133;

        [FieldOffset(141), MarshalAs(UnmanagedType.R8)]
        public double DeudaTasaRendimiento_141;

        /// <summary>
        /// These four areas are ten bytes each, at 149, 159, 169 and 179, and only their first
        /// bytes are mapped.
        /// </summary>
        [FieldOffset(149), MarshalAs(UnmanagedType.U1)]
        public byte DeudaCalificacionFitch_149;

        [FieldOffset(159), MarshalAs(UnmanagedType.U1)]
        public byte DeudaCalificacionMoody_159;

        [FieldOffset(169), MarshalAs(UnmanagedType.U1)]
        public byte DeudaCalificacionSP_169;

        [FieldOffset(179), MarshalAs(UnmanagedType.U1)]
        public byte DeudaCalificacionHR_179;

    }
}
