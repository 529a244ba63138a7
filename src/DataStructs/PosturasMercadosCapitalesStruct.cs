/*
 * Lays out a buy and sell quote record by explicit byte offset, with no gaps from offset 0 through
 * 28. Each side pairs a 4-byte unsigned volume with a 4-byte float price, and each side's exchange
 * takes one byte at 24 and 25.
 */
using System.Runtime.InteropServices;


namespace Parser.DTO.DataStructs
{
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 42)]
    public struct PosturasMercadosCapitalesStruct
    {
        /// <summary>
        /// Security type and date are signed 16-bit here, while the matching fields in the other
        /// records are unsigned.
        /// </summary>
        [FieldOffset(0)]
        [MarshalAs(UnmanagedType.I2)]
        public short TipoValor_0;

        [FieldOffset(2)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort Accion_2;

        [FieldOffset(4)]
        [MarshalAs(UnmanagedType.I2)]
        public short Fecha_4;

        [FieldOffset(6)]
        [MarshalAs(UnmanagedType.U4)]
        public uint VolumenVenta_6;

        [FieldOffset(10)]
        [MarshalAs(UnmanagedType.R4)]
        public float PrecioVenta_10;

        [FieldOffset(14)]
        [MarshalAs(UnmanagedType.U4)]
        public uint VolumenCompra_14;

        [FieldOffset(18)]
        [MarshalAs(UnmanagedType.R4)]
        public float PrecioCompra_18;

        [FieldOffset(22)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort Hora_22;

        [FieldOffset(24)]
        public byte BolsaVenta_24;

        [FieldOffset(25)]
        public byte BolsaCompra_25;

        [FieldOffset(26)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort TipoMercado_26;

        /// <summary>
        /// Only the first byte from offset 28 on is a field; the bytes after it up to the declared
        /// size are not mapped.
        /// </summary>
        [FieldOffset(28)]
        public byte Descripcion_28;
    }
}
