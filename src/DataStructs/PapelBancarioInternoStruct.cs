/*
 * Lays out a 54-byte record with explicit offsets: a 2-byte date and a 4-byte time, then twelve
 * 4-byte floats for the opening, current, previous, high, low, buy and sell values and several
 * rates.
 */
using System;
using System.Runtime.InteropServices;
namespace Parser.DTO.DataStructs
{

	/// <summary>
	/// Estructura Procesada de Papel Bancario.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size=54, Pack=1)]
	public struct PapelBancarioInternoStruct
	{
         [FieldOffset(0)]
         [MarshalAs(UnmanagedType.U2)]
		public UInt16 Fecha_0;
         [FieldOffset(2)]
         [MarshalAs(UnmanagedType.U4)]
		public UInt32 Hora_2;
         /// <summary>
         /// The floats sit back to back every four bytes, so each offset is 6 + 4 × index; the
         /// twelfth, at index 11, lands at 6 + 44 = 50.
         /// </summary>
         [FieldOffset(6)]
         [MarshalAs(UnmanagedType.R4)]
		public float Apertura_6;
         [FieldOffset(10)]
         [MarshalAs(UnmanagedType.R4)]
		public float Actual_10;
         [FieldOffset(14)]
         [MarshalAs(UnmanagedType.R4)]
		public float Anterior_14;
         [FieldOffset(18)]
         [MarshalAs(UnmanagedType.R4)]
		public float Variacionunitaria_18;
         [FieldOffset(22)]
         [MarshalAs(UnmanagedType.R4)]
		public float Maximo_22;
         [FieldOffset(26)]
         [MarshalAs(UnmanagedType.R4)]
		public float Minimo_26;
         [FieldOffset(30)]
         [MarshalAs(UnmanagedType.R4)]
		public float Compra_30;
         [FieldOffset(34)]
         [MarshalAs(UnmanagedType.R4)]
		public float Venta_34;
         [FieldOffset(38)]
         [MarshalAs(UnmanagedType.R4)]
		public float TasaNeta_38;
         [FieldOffset(42)]
         [MarshalAs(UnmanagedType.R4)]
		public float CurvaTIIE28_42;
         [FieldOffset(46)]
         [MarshalAs(UnmanagedType.R4)]
		public float Tasarealimplicita_46;
         /// <summary>
         /// This float ends at 50 + 4 = 54, exactly the declared size, so no bytes are left
         /// unmapped.
         /// </summary>
         [FieldOffset(50)]
         [MarshalAs(UnmanagedType.R4)]
		public float Variacionunitariacurvaprimaria_50;
	}
}
