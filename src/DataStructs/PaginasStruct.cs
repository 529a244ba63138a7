using System;
using System.Runtime.InteropServices;
namespace Parser.DTO.DataStructs
{
	
	/// <summary>
	/// Estructura de Paginas con formato
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size=4, Pack=1)]
	public struct PaginasStruct
	{
        /// <summary>
        /// Fecha
        /// </summary>
        [FieldOffset(0)]
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 Fecha_0;
        /// <summary>
        /// Codigo.
        /// </summary>
        [FieldOffset(2)]
        public byte Codigo_2;
        /// <summary>
        /// Numero total de paginas.
        /// </summary>
        [FieldOffset(3)]
        public byte Tot_Paginas_3;
    
    }
}
