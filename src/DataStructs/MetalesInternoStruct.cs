/*
 * Lays out a 41-byte record with explicit offsets: a 2-byte date, a 4-byte time, five 4-byte float
 * prices from byte 6 and a one-byte unit at 26.
 */
using System;
using System.Runtime.InteropServices;
namespace Parser.DTO.DataStructs
{

	/// <summary>
	/// Estructura Procesada de Metales Interna.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size=41, Pack=1)]
	public struct MetalesInternoStruct
	{
         [FieldOffset(0)]
         [MarshalAs(UnmanagedType.U2)]
		public UInt16 Fecha_0;
         [FieldOffset(2)]
         [MarshalAs(UnmanagedType.U4)]
		public UInt32 Hora_2;
         [FieldOffset(6)]
         [MarshalAs(UnmanagedType.R4)]
		public float Compra_6;
         [FieldOffset(10)]
         [MarshalAs(UnmanagedType.R4)]
		public float Venta_10;
         [FieldOffset(14)]
         [MarshalAs(UnmanagedType.R4)]
		public float Anterior_14;
         [FieldOffset(18)]
         [MarshalAs(UnmanagedType.R4)]
		public float Variacionunitaria_18;
         [FieldOffset(22)]
         [MarshalAs(UnmanagedType.R4)]
		public float Variacionporcentual_22;
         /// <summary>
         /// The unit ends at byte 27, so the last 14 bytes of the declared 41 carry no field here.
         /// </summary>
         [FieldOffset(26)]
         [MarshalAs(UnmanagedType.U1)]
		public byte Unidad_26;
	}
}
