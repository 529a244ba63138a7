/*
 * Maps a 266-byte explicit, unpadded layout whose first 263 bytes match
 * ValoresConMasCambiosItemStruct, followed by the byte CuantosValores_263_var and the ushort
 * LongitudContenido_264_var.
 */
namespace Parser.DTO.DataStructs
{
    using FieldOffsetAttribute = System.Runtime.InteropServices.FieldOffsetAttribute;
    using MarshalAsAttribute = System.Runtime.InteropServices.MarshalAsAttribute;
    using StructLayoutAttribute = System.Runtime.InteropServices.StructLayoutAttribute;
    using UnmanagedType = System.Runtime.InteropServices.UnmanagedType;
    using LayoutKind = System.Runtime.InteropServices.LayoutKind;

    /// <summary>
    /// Size = 266 is offset 264 plus the two bytes of LongitudContenido_264_var. Simbolo_7_var maps
    /// only offset 7, and bytes 8 to 262 have no field. LongitudContenido_264_var has no MarshalAs,
    /// but a ushort marshals as two bytes by default.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Explicit, Pack = 1, Size = 266)]
    public struct ValoresConMasCambiosStruct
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
        public ushort Bolsa_4;
        // 6
        [FieldOffsetAttribute(6)]
        public byte LongitudSimbolo_6;
        // 7
        [FieldOffsetAttribute(7)]
        public byte Simbolo_7_var;
        // 263
        [FieldOffsetAttribute(263)]
        public byte CuantosValores_263_var;
        // 264
        [FieldOffsetAttribute(264)]
        public ushort LongitudContenido_264_var;
    }
}
