/*
 * Lays out an 88-byte packed record so that each date, time and numeric value sits at a fixed byte
 * offset, letting a raw block of bytes be marshaled into typed fields. The number at the end of
 * each field name repeats its offset, and each field starts exactly where the previous one ends,
 * leaving no gaps.
 */
using System.Runtime.InteropServices;

namespace Parser.DTO.DataStructs
{
    /// <summary>
    /// Size = 88 has to match where the last field ends. The float at offset 84 is four bytes and
    /// stops at 88, so inserting or widening a field means shifting every later offset and this
    /// size together.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 88)]
    public struct EmbiInternoStruct
    {
        [FieldOffset(0), MarshalAs(UnmanagedType.U2)]
        public ushort Fecha_0;

        [FieldOffset(2), MarshalAs(UnmanagedType.U4)]
        public uint Hora_2;

        /// <summary>
        /// Pack = 1 with an explicit offset lets this double start at byte 6, off any eight-byte
        /// boundary. It fills bytes 6 to 13, which is why the two-byte field after it starts at 14.
        /// </summary>
        [FieldOffset(6), MarshalAs(UnmanagedType.R8)]
        public double StrippedSpread_6;

        [FieldOffset(14), MarshalAs(UnmanagedType.U2)]
        public ushort StrippedSpreadChange_14;

        [FieldOffset(16), MarshalAs(UnmanagedType.R8)]
        public double IndexLevel_16;

        [FieldOffset(24), MarshalAs(UnmanagedType.R4)]
        public float DailyReturn_24;

        /// <summary>
        /// This double spans bytes 28 to 35, and the next field starts at 36.
        /// </summary>
        [FieldOffset(28), MarshalAs(UnmanagedType.R8)]
        public double FaceOS_28;

        [FieldOffset(36), MarshalAs(UnmanagedType.R8)]
        public double MktCap_36;

        [FieldOffset(44), MarshalAs(UnmanagedType.R4)]
        public float MktCapPctg_44;

        [FieldOffset(48), MarshalAs(UnmanagedType.R4)]
        public float AvrLife_48;

        [FieldOffset(52), MarshalAs(UnmanagedType.R4)]
        public float EIRDuration_52;

        [FieldOffset(56), MarshalAs(UnmanagedType.R4)]
        public float BlendedYTM_56;

        [FieldOffset(60), MarshalAs(UnmanagedType.R4)]
        public float StrippedYTM_60;

        [FieldOffset(64), MarshalAs(UnmanagedType.R8)]
        public double BlendedSpread_64;

        [FieldOffset(72), MarshalAs(UnmanagedType.R4)]
        public float SpreadDuration_72;

        [FieldOffset(76), MarshalAs(UnmanagedType.R4)]
        public float DailyChangePctg_76;

        [FieldOffset(80), MarshalAs(UnmanagedType.R4)]
        public float MTDChangePctg_80;

        [FieldOffset(84), MarshalAs(UnmanagedType.R4)]
        public float YTDChangePctg_84;
    }
}
