/*
 * Maps a fixed record of buy and sell quotes onto named fields by explicit byte offset, so each
 * value sits at a set byte position whenever raw bytes are read into the struct. Prices and
 * volumes on both sides are 8-byte doubles, while the integrated layout reads its volumes as
 * 4-byte unsigned integers.
 */
using System.Runtime.InteropServices;


namespace Parser.DTO.DataStructs
{
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 42)]
    public struct PosturasMercadosBIVAStruct
    {
        [FieldOffset(0)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort TipoMercado_0;

        [FieldOffset(2)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort TipoValor_2;

        [FieldOffset(4)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort Bolsa_4;

        /// <summary>
        /// Only the single byte at offset 6 is a field; bytes 7 through 21 have no field and are
        /// skipped when reading through this struct.
        /// </summary>
        [FieldOffset(6)]
        public byte EmisoraSerie_6;

        [FieldOffset(22)]
        [MarshalAs(UnmanagedType.R4)]
        public float FolioAccion_22;

        [FieldOffset(26)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort Fecha_26;

        [FieldOffset(28)]
        [MarshalAs(UnmanagedType.U4)]
        public uint Hora_28;

        [FieldOffset(32)]
        [MarshalAs(UnmanagedType.R8)]
        public double PrecioCompra_32;

        [FieldOffset(40)]
        [MarshalAs(UnmanagedType.R8)]
        public double VolumenCompra_40;

        [FieldOffset(48)]
        [MarshalAs(UnmanagedType.R8)]
        public double PrecioVenta_48;

        [FieldOffset(56)]
        [MarshalAs(UnmanagedType.R8)]
        public double VolumenVenta_56;
    }
}
