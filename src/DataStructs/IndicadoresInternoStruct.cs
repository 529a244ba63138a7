using System;
using System.Runtime.InteropServices;
namespace Parser.DTO.DataStructs
{
	
	/// <summary>
	/// Structura de Datos Procesada Indicadores Internos 
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size=44, Pack=1)]
	public struct IndicadoresInternoStruct
	{
        /// <summary>
        /// Fecha
        /// </summary>
        [FieldOffset(0)]
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 Fecha_0;
        /// <summary>
        /// Hora
        /// </summary>
        [FieldOffset(2)]
        [MarshalAs(UnmanagedType.U2)]
        public UInt32 Hora_2;
        /// <summary>
        /// Valor
        /// </summary>
        [FieldOffset(6)]
        [MarshalAs(UnmanagedType.R4)]
        public float Actual_6;
        /// <summary>
        /// Anterior
        /// </summary>
        [FieldOffset(10)]
        [MarshalAs(UnmanagedType.R4)]
        public float Anterior_10;
        /// <summary>
        /// Variación
        /// </summary>
        [FieldOffset(14)]
        [MarshalAs(UnmanagedType.R4)]
        public float Variacion_14;
        /// <summary>
        /// Periodicidad
        /// </summary>
        [FieldOffset(18)]
        [MarshalAs(UnmanagedType.U4)]
        public byte Periodicidad_18;
        /// <summary>
        /// StringFecha
        /// </summary>
        [FieldOffset(24)]
        [MarshalAs(UnmanagedType.U4)]
        public byte Stringfecha_24;
    }
}
