/*
 * Maps the header of a depth record by explicit offset: three 16-bit values, one byte at 6 and a
 * 16-bit value at 22.
 */
using System.Runtime.InteropServices;


namespace Parser.DTO.DataStructs
{
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 181)]
    public struct ProfPosturas10IntegradoStruct
    {
        [FieldOffset(0)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort TipoMercado_0;

        [FieldOffset(2)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort TipoValor_2;

        [FieldOffset(4)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort CveBolsa_4;

        [FieldOffset(6)]
        public byte Simbolo_6;

        [FieldOffset(22)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort TamMask_22;

        /// <summary>
        /// Only the first byte at offset 24 is a field; later bytes up to the declared size have no
        /// field here.
        /// </summary>
        [FieldOffset(24)]
        public byte Mask_24;
    }
}
