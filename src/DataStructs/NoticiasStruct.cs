using System;
using System.Runtime.InteropServices;
namespace Parser.DTO.DataStructs
{

    /// <summary>
    /// Estructura de Noticias.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 990, Pack = 1)]
    public struct NoticiasStruct
    {
        /// <summary>
        /// Identificador de Servicio.
        /// </summary>
        [FieldOffset(0)]
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 Servicio_0;
        /// <summary>
        /// Numero de Nota
        /// </summary>
        [FieldOffset(2)]
        [MarshalAs(UnmanagedType.U4)]
        public UInt32 NumNota_2;
        /// <summary>
        /// Fecha
        /// </summary>
        [FieldOffset(6)]
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 usFecha_6;
        /// <summary>
        /// Hora
        /// </summary>
        [FieldOffset(8)]
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 usHora_8;
        /// <summary>
        /// Operacion
        /// </summary>
        [FieldOffset(10)]
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 usOperacion_10;
        /// <summary>
        /// Prioridad.
        /// </summary>
        [FieldOffset(12)]
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 usPrioridad_12;
        /// <summary>
        /// Tipo de Nota.
        /// </summary>
        [FieldOffset(14)]
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 usTipoNota_14;
        /// <summary>
        /// Formato Texto
        /// </summary>
        [FieldOffset(16)]
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 usFormatoTexto_16;
        /// <summary>
        /// Encabezado
        /// </summary>
        [FieldOffset(18)]
        public byte szEncabezado_18;
        /// <summary>
        /// Fuente
        /// </summary>
        [FieldOffset(90)]
        public byte szFuente_90;
        /// <summary>
        /// Servicio Fijo
        /// </summary>
        [FieldOffset(100)]
        public byte szServicioFijo_100;
        /// <summary>
        /// Referencia HTML
        /// </summary>
        [FieldOffset(150)]
        public byte szReferenciaHTML_150;
        /// <summary>
        /// Etiquetas
        /// </summary>
        [FieldOffset(270)]
        public byte szEtiquetas_270;
        /// <summary>
        /// Resumen
        /// </summary>
        [FieldOffset(390)]
        public byte szResumen_390;
        /// <summary>
        /// Encabezado Largo
        /// </summary>
        [FieldOffset(390)]
        public byte szEncabezadoLargo_990;
    }
}
