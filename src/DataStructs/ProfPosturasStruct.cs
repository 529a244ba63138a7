/*
 * Maps a five-level order depth record by explicit byte offset, with the same mapped fields as
 * ProfPosturas20Struct and a smaller declared size. A date, a 32-bit time and a 16-bit security id
 * fill bytes 0 to 7. After them come five buy levels and then five sell levels, each 10 bytes
 * long: float price, 16-bit count, 32-bit unsigned volume.
 */
using System.Runtime.InteropServices;


namespace Parser.DTO.DataStructs
{
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 172)]
    public struct ProfPosturasStruct
    {
        [FieldOffset(0)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort Fecha_0;

        /// <summary>
        /// Starts right after the 2-byte date at an unaligned offset, which the explicit layout
        /// allows.
        /// </summary>
        [FieldOffset(2)]
        [MarshalAs(UnmanagedType.U4)]
        public uint Hora_2;

        [FieldOffset(6)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort Accion_6;

        /// <summary>
        /// Each buy level adds 10 to the previous one's offsets. For example, level 2 uses 8 + 10 =
        /// 18 for the price, 22 for the count and 24 for the volume.
        /// </summary>
        [FieldOffset(8)]
        [MarshalAs(UnmanagedType.R4)]
        public float PrecioCompra1_8;

        [FieldOffset(12)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort NumOpCompra1_12;

        [FieldOffset(14)]
        [MarshalAs(UnmanagedType.U4)]
        public uint VolAccionCompra1_14;

        [FieldOffset(18)]
        [MarshalAs(UnmanagedType.R4)]
        public float PrecioCompra2_18;

        [FieldOffset(22)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort NumOpCompra2_22;

        [FieldOffset(24)]
        [MarshalAs(UnmanagedType.U4)]
        public uint VolAccionCompra2_24;

        [FieldOffset(28)]
        [MarshalAs(UnmanagedType.R4)]
        public float PrecioCompra3_28;

        [FieldOffset(32)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort NumOpCompra3_32;

        [FieldOffset(34)]
        [MarshalAs(UnmanagedType.U4)]
        public uint VolAccionCompra3_34;

        [FieldOffset(38)]
        [MarshalAs(UnmanagedType.R4)]
        public float PrecioCompra4_38;

        [FieldOffset(42)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort NumOpCompra4_42;

        [FieldOffset(44)]
        [MarshalAs(UnmanagedType.U4)]
        public uint VolAccionCompra4_44;

        [FieldOffset(48)]
        [MarshalAs(UnmanagedType.R4)]
        public float PrecioCompra5_48;

        [FieldOffset(52)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort NumOpCompra5_52;

        [FieldOffset(54)]
        [MarshalAs(UnmanagedType.U4)]
        public uint VolAccionCompra5_54;

        /// <summary>
        /// The sell side starts where buy level 5 ends (54 + 4 = 58). For example, sell level 5 is
        /// at 58 + 40 = 98, with its count at 102 and its volume at 104.
        /// </summary>
        [FieldOffset(58)]
        [MarshalAs(UnmanagedType.R4)]
        public float PrecioVenta1_58;

        [FieldOffset(62)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort NumOpVenta1_62;

        [FieldOffset(64)]
        [MarshalAs(UnmanagedType.U4)]
        public uint VolAccionVenta1_64;

        [FieldOffset(68)]
        [MarshalAs(UnmanagedType.R4)]
        public float PrecioVenta2_68;

        [FieldOffset(72)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort NumOpVenta2_72;

        [FieldOffset(74)]
        [MarshalAs(UnmanagedType.U4)]
        public uint VolAccionVenta2_74;

        [FieldOffset(78)]
        [MarshalAs(UnmanagedType.R4)]
        public float PrecioVenta3_78;

        [FieldOffset(82)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort NumOpVenta3_82;

        [FieldOffset(84)]
        [MarshalAs(UnmanagedType.U4)]
        public uint VolAccionVenta3_84;

        [FieldOffset(88)]
        [MarshalAs(UnmanagedType.R4)]
        public float PrecioVenta4_88;

        [FieldOffset(92)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort NumOpVenta4_92;

        [FieldOffset(94)]
        [MarshalAs(UnmanagedType.U4)]
        public uint VolAccionVenta4_94;

        [FieldOffset(98)]
        [MarshalAs(UnmanagedType.R4)]
        public float PrecioVenta5_98 ;

        [FieldOffset(102)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort NumOpVenta5_102;

        [FieldOffset(104)]
        [MarshalAs(UnmanagedType.U4)]
        public uint VolAccionVenta5_104;

        /// <summary>
        /// Starts right after sell level 5's volume and uses the default 4-byte unsigned form of
        /// uint. Bytes 112 to 171 have no field.
        /// </summary>
        [FieldOffset(108)]
        public uint EstadoEmision_108;
    }
}
