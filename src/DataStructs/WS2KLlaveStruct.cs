/*
 * Maps the same 19 bytes and the same members as WS2KLlave2Struct, but places the three ushorts
 * first and the symbol region after them.
 */
namespace Parser.DTO.DataStructs
{
    using FieldOffsetAttribute = System.Runtime.InteropServices.FieldOffsetAttribute;
    using MarshalAsAttribute = System.Runtime.InteropServices.MarshalAsAttribute;
    using StructLayoutAttribute = System.Runtime.InteropServices.StructLayoutAttribute;
    using UnmanagedType = System.Runtime.InteropServices.UnmanagedType;
    using LayoutKind = System.Runtime.InteropServices.LayoutKind;

    /// <summary>
    /// The ushorts take bytes 0–5, so the symbol region runs 13 bytes, from 6 to 18, and Simbolo_6
    /// maps only byte 6. Reading a buffer with the wrong one of the two key structs mixes up these
    /// fields.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Explicit, Pack = 1, Size = 19)]
    public struct WS2KLlaveStruct
    {
        // 0
        [FieldOffsetAttribute(0)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort TipoMercado_0;
        // 2
        [FieldOffsetAttribute(2)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort TipoValor_2;
        // 4
        [FieldOffsetAttribute(4)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort ClaveBolsa_4;
        // 6
        [FieldOffsetAttribute(6)]
        public byte Simbolo_6;
    }
}
