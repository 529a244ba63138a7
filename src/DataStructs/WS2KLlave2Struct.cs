/*
 * Maps a 19-byte explicit, unpadded layout with the symbol region first and three ushorts after
 * it.
 */
namespace Parser.DTO.DataStructs
{
    using FieldOffsetAttribute = System.Runtime.InteropServices.FieldOffsetAttribute;
    using MarshalAsAttribute = System.Runtime.InteropServices.MarshalAsAttribute;
    using StructLayoutAttribute = System.Runtime.InteropServices.StructLayoutAttribute;
    using UnmanagedType = System.Runtime.InteropServices.UnmanagedType;
    using LayoutKind = System.Runtime.InteropServices.LayoutKind;

    /// <summary>
    /// Simbolo_0 maps only byte 0 of the 13-byte region from 0 to 12. The ushorts take bytes 13–14,
    /// 15–16 and 17–18, which gives Size = 19.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Explicit, Pack = 1, Size = 19)]
    public struct WS2KLlave2Struct
    {
        // 0
        [FieldOffsetAttribute(0)]
        public byte Simbolo_0;
        // 13
        [FieldOffsetAttribute(13)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort TipoMercado_13;
        // 15
        [FieldOffsetAttribute(15)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort TipoValor_15;
        // 17
        [FieldOffsetAttribute(17)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort ClaveBolsa_17;
    }
}
