/*
 * Lays out a packed 784-byte record: fixed numeric and single-byte fields, then three text areas,
 * each preceded by a one-byte length.
 */
using System.Runtime.InteropServices;

namespace Parser.DTO.DataStructs
{
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 784)]
    public struct EncabezadoNoticiasStruct
    {
        [FieldOffset(0), MarshalAs(UnmanagedType.U2)]
        public ushort Servicio_0;

        [FieldOffset(2), MarshalAs(UnmanagedType.I4)]
        public int NumNota_2;

        [FieldOffset(6), MarshalAs(UnmanagedType.U2)]
        public ushort Folio_6;

        [FieldOffset(8), MarshalAs(UnmanagedType.U2)]
        public ushort Fecha_8;

        [FieldOffset(10)]
        public byte Hora_10;

        [FieldOffset(11)]
        public byte Minutos_11;

        [FieldOffset(12)]
        public byte Color_12;

        [FieldOffset(13)]
        public byte LongitudEncabezado_13;

        /// <summary>
        /// Only the first byte of the text is mapped; its area spans offsets 14 to 270, and the
        /// length byte at 13 counts at most 255. Fuente (272 to 527) and Filtro (529 to 783) work
        /// the same way.
        /// </summary>
        [FieldOffset(14)]
        public byte Encabezado_14_var;

        [FieldOffset(271)]
        public byte LongitudFuente_271_var;

        [FieldOffset(272)]
        public byte Fuente_272_var;

        [FieldOffset(528)]
        public byte LongitudFiltro_528_var;

        [FieldOffset(529)]
        public byte Filtro_529_var;

       // 784 es el byte size de la estructrura 
    }
}
