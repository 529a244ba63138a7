/*
 * Lays out a 103-byte record with explicit offsets, so each field sits at the byte its attribute
 * names and its suffix repeats. It holds a date and time, buy and sell prices, spreads, yields and
 * maturity data, mixing 8-byte doubles with 4-byte floats.
 */
using System;
using System.Runtime.InteropServices;
namespace Parser.DTO.DataStructs
{
	
	/// <summary>
	/// Structura de JPMorgan interna.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size=103, Pack=1)]
	public struct JPMInternoStruct
	{
        /// <summary>
        /// The 2-byte date and 4-byte time fill bytes 0 to 5, and five 8-byte doubles follow back
        /// to back, ending at byte 6 + 5 × 8 = 46.
        /// </summary>
        [FieldOffset(0)]
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 Fecha_0;
        [FieldOffset(2)]
        [MarshalAs(UnmanagedType.U4)]
        public UInt32 Hora_2;
        [FieldOffset(6)]
        [MarshalAs(UnmanagedType.R8)]
        public double CompraDouble_6;
        [FieldOffset(14)]
        [MarshalAs(UnmanagedType.R8)]
        public double VentaDouble_14;
        [FieldOffset(22)]
        [MarshalAs(UnmanagedType.R8)]
        public double VariacionunitariaDouble_22;
        [FieldOffset(30)]
        [MarshalAs(UnmanagedType.R8)]
        public double StrippedSpread_30;
        [FieldOffset(38)]
        [MarshalAs(UnmanagedType.R8)]
        public double StrippedSpreadChangeDouble_38;
        /// <summary>
        /// YTM is a 4-byte float, so the next double starts at 46 + 4 = 50 rather than 54.
        /// </summary>
        [FieldOffset(46)]
        [MarshalAs(UnmanagedType.R4)]
        public float YTM_46;
        [FieldOffset(50)]
        [MarshalAs(UnmanagedType.R8)]
        public double AverageLifeSpreadOverTreasury_50;
        [FieldOffset(58)]
        [MarshalAs(UnmanagedType.R8)]
        public double SpreadOverTreasury_58;
        /// <summary>
        /// No field covers bytes 67 to 90, so they count toward the size but are not mapped here.
        /// The last float, at 99, ends at 103, which is the declared size.
        /// </summary>
        [FieldOffset(66)]
        [MarshalAs(UnmanagedType.U1)]
        public byte Pais_66;
        /// <summary>
        /// YTM del dia anterior
        /// </summary>
        [FieldOffset(91)]
        [MarshalAs(UnmanagedType.R4)]
        public float YTMAnterior_91;
        /// <summary>
        /// Fecha del YTM Anterios
        /// </summary>
        [FieldOffset(95)]
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 FechaYTMAnterior_95;
        /// <summary>
        /// Fecha Maturity
        /// </summary>
        [FieldOffset(97)]
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 FechaMaturity_97;
        /// <summary>
        /// Yield Cupón
        /// </summary>
        [FieldOffset(99)]
        [MarshalAs(UnmanagedType.R4)]
        public float Coupon_99;
    }
}
