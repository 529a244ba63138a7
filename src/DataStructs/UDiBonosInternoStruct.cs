/*
 * Maps a 23-byte record by explicit offset: a 16-bit date, a 32-bit time, a float at 6 and one
 * byte at 10. A 16-bit value at 17 and a float at 19 follow, the float ending exactly at byte 23.
 */
using System;
using System.Runtime.InteropServices;


namespace Parser.DTO.DataStructs
{
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 23)]
    public struct UdiBonosInternoStruct
    {
        [FieldOffset(0)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort Fecha_0;

        [FieldOffset(2)]
        [MarshalAs(UnmanagedType.U4)]
        public UInt32 Hora_2;

        [FieldOffset(6)]
        [MarshalAs(UnmanagedType.R4)]
        public float Actual_6;

        [FieldOffset(10)]
        [MarshalAs(UnmanagedType.U1)]
        public byte Colocacion_10;

        /// <summary>
        /// Bytes 11 through 16 have no field, so this value and the float after it sit at odd
        /// offsets.
        /// </summary>
        [FieldOffset(17)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort Semana_17;

        [FieldOffset(19)]
        [MarshalAs(UnmanagedType.R4)]
        public float Anterior_19;
    }
}
