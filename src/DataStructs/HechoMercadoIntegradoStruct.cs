using System;
using System.Runtime.InteropServices;
namespace Parser.DTO.DataStructs
{
    /// <summary>
    /// Estructura de datos procesados Integrado
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 218, Pack = 1)]
    public struct HechoMercadoIntegradoStruct
    {
        /// <summary>
        /// Tipo de Mercado
        /// </summary>
        [FieldOffset(0)]
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 TipoMercado_0;
        /// <summary>
        /// Tipo Valor
        /// </summary>
        [FieldOffset(2)]
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 TipoValor_2;
        /// <summary>
        /// Descripcion del Valor
        /// </summary>
        [FieldOffset(4)]
        public byte TipoValorStr_4;
        //PrecioTotal  = 13
        //PrecioMaximo = 13
        //PrecioMinimo = 13
        //PrecioPromedio = 13
        /// <summary>
        /// Bolsa
        /// </summary>
        [FieldOffset(17)]
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 Bolsa_17;
        /// <summary>
        /// Emisora Serie.
        /// </summary>
        [FieldOffset(19)]
        public byte EmisoraSerie_19;
        /// <summary>
        /// Comprador
        /// </summary>
        [FieldOffset(35)]
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 Comprador_35;
        /// <summary>
        /// Vendedor
        /// </summary>
        [FieldOffset(37)]
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 Vendedor_37;
        /// <summary>
        /// Folio de Accion.
        /// </summary>
        [FieldOffset(39)]
        [MarshalAs(UnmanagedType.U4)]
        public UInt32 FolioAccion_39;
        /// <summary>
        /// Folio CID.
        /// </summary>
        [FieldOffset(43)]
        [MarshalAs(UnmanagedType.U4)]
        public UInt32 FolioCID_43;
        /// <summary>
        /// Fecha
        /// </summary>
        [FieldOffset(47)]
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 Fecha_47;
        /// <summary>
        /// Hora
        /// </summary>
        [FieldOffset(49)]
        [MarshalAs(UnmanagedType.U4)]
        public UInt32 Hora_49;
        /// <summary>
        /// Precio de Apertura
        /// </summary>
        [FieldOffset(53)]
        [MarshalAs(UnmanagedType.R8)]
        public double PrecioApertura_53;
        /// <summary>
        /// Precio Operado
        /// </summary>
        [FieldOffset(61)]
        [MarshalAs(UnmanagedType.R8)]
        public double Precio_61;
        /// <summary>
        /// Volumen Operado
        /// </summary>
        [FieldOffset(69)]
        [MarshalAs(UnmanagedType.U4)]
        public UInt32 Volumen_69;
        /// <summary>
        /// Importe Operado
        /// </summary>
        [FieldOffset(73)]
        [MarshalAs(UnmanagedType.R8)]
        public double Importe_73;
        /// <summary>
        /// Precio Último
        /// </summary>
        [FieldOffset(81)]
        [MarshalAs(UnmanagedType.R8)]
        public double PrecioUHA_81;
        /// <summary>
        /// Fecha Precio Último
        /// </summary>
        [FieldOffset(89)]
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 FechaPrecioUHA_89;
        /// <summary>
        /// Precio Maximo 12 Meses.
        /// </summary>
        [FieldOffset(91)]
        [MarshalAs(UnmanagedType.R8)]
        public double PrecioMax12m_91;
        /// <summary>
        /// Precio Mínimo 12 Meses.
        /// </summary>
        [FieldOffset(99)]
        [MarshalAs(UnmanagedType.R8)]
        public double PrecioMin12m_99;
        /// <summary>
        /// Precio Máximo
        /// </summary>
        [FieldOffset(107)]
        [MarshalAs(UnmanagedType.R8)]
        public double PrecioMaxDia_107;
        /// <summary>
        /// Precio Minimo
        /// </summary>
        [FieldOffset(115)]
        [MarshalAs(UnmanagedType.R8)]
        public double PrecioMinDia_115;
        /// <summary>
        /// Movimiento de Precio (+,-,=,
        /// posicion 24 en Anexo B)
        /// Diferencia del precio ultimo operado con el dia
		/// anterior. Indica la diferencia de precio en puntos.
		/// = 0   Se repiti el precio
		/// > 0   El precio subí (positivo)
		/// < 0   El precio bajó (negativo)
		/// Se ignora si no aparece este signo en el movimiento,
		/// significa por lo menos una vez operó.
        /// </summary>
        [FieldOffset(123)]
        public byte Movto_123;
        /// <summary>
        /// Volumen acumulado del día
        /// </summary>
        [FieldOffset(124)]
        [MarshalAs(UnmanagedType.R8)]
        public double VolumenTotal_124;
        /// <summary>
        /// Importe Acumulado del día
        /// </summary>
        [FieldOffset(132)]
        [MarshalAs(UnmanagedType.R8)]
        public double ImporteTotal_132;
        /// <summary>
        /// Número de Operaciones
        /// </summary>
        [FieldOffset(140)]
        [MarshalAs(UnmanagedType.U4)]
        public UInt32 NumOperaciones_140;
        /// <summary>
        /// Fecha de Caducidad
        /// </summary>
        [FieldOffset(144)]
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 FechaCaducidad_144;
        /// <summary>
        /// Define si es Tasa o Precio
        /// </summary>
        [FieldOffset(146)]
        public byte TasaPrecio_146;
        /// <summary>
        /// Strike Price
        /// </summary>
        [FieldOffset(147)]
        [MarshalAs(UnmanagedType.R8)]
        public double StrikePrice_147;
        /// <summary>
        /// Valor Subyacente
        /// </summary>
        [FieldOffset(155)]
        public byte ValSub_155;
        /// <summary>
        /// Precio Actual Valor Subyacente.
        /// </summary>
        [FieldOffset(169)]
        [MarshalAs(UnmanagedType.R8)]
        public double PActValSub_169;
        //Source = 12
        //ZeroBalance = 12
        //X1_X2_X3 = 12
        //SourceUltimo = 12
        //DomMercLiq 6
        /// <summary>
        /// PPP es Oficial
        /// </summary>
        [FieldOffset(177)]
        public byte PPP_es_Oficial_177;
        /// <summary>
        /// PPP
        /// </summary>
        [FieldOffset(178)]
        [MarshalAs(UnmanagedType.R8)]
        public double PPP_178;
        /// <summary>
        /// ¿Liquidación Incluido?
        /// </summary>
        [FieldOffset(186)]
        public byte Liquidacion_186;
        /// <summary>
        /// ¿Pico?
        /// </summary>
        [FieldOffset(189)]
        public byte PicoLote_189;
        /// <summary>
        /// Precio Último Operado
        /// </summary>
        [FieldOffset(190)]
        [MarshalAs(UnmanagedType.R8)]
        public double PrecioUltimo_190;
        /// <summary>
        /// Volumen Último Operado
        /// </summary>
        [FieldOffset(198)]
        [MarshalAs(UnmanagedType.U4)]
        public UInt32 VolumenUltimo_198;
        /// <summary>
        /// Importe Último Operado
        /// </summary>
        [FieldOffset(202)]
        [MarshalAs(UnmanagedType.R8)]
        public double ImporteUltimo_202;
        /// <summary>
        /// Fecha Operado
        /// </summary>
        [FieldOffset(210)]
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 FechaUltimo_210;
        /// <summary>
        /// Hora Operado
        /// </summary>
        [FieldOffset(212)]
        [MarshalAs(UnmanagedType.U4)]
        public UInt32 HoraUltimo_212;
        /// <summary>
        /// Gráfica
        /// </summary>
        [FieldOffset(216)]
        public byte Grafica_216;
        /// <summary>
        /// Fuente Último
        /// </summary>
        [FieldOffset(217)]
        public byte FuenteUltimo_217;
    }
}
