/*
 * Lays out a quote record by explicit byte offset, matching the BIVA layout up to offset 32. From
 * there it uses a 4-byte unsigned folio and 4-byte unsigned volumes between 8-byte double prices.
 */
using System.Runtime.InteropServices;


namespace Parser.DTO.DataStructs
{
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 57)]
    public struct PosturasMercadosIntegradoStruct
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

        [FieldOffset(6)]
        public byte EmisoraSerie_6;

        /// <summary>
        /// Unsigned integer here, where the BIVA layout reads the same offset as a float, so the
        /// same four bytes decode differently.
        /// </summary>
        [FieldOffset(22)]
        [MarshalAs(UnmanagedType.U4)]
        public uint FolioAccion_22;

        [FieldOffset(26)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort Fecha_26;

        [FieldOffset(28)]
        [MarshalAs(UnmanagedType.U4)]
        public uint Hora_28;

        [FieldOffset(32)]
        [MarshalAs(UnmanagedType.R8)]
        public double PrecioCompra_32;

        /// <summary>
        /// The 4-byte volume moves the sell price to 44 and the sell volume to 52. The sell volume
        /// takes bytes 52 to 55, so byte 56 of the declared size has no field.
        /// </summary>
        [FieldOffset(40)]
        [MarshalAs(UnmanagedType.U4)]
        public uint VolumenCompra_40;

        [FieldOffset(44)]
        [MarshalAs(UnmanagedType.R8)]
        public double PrecioVenta_44;

        [FieldOffset(52)]
        [MarshalAs(UnmanagedType.U4)]
        public uint VolumenVenta_52;
    }
}
