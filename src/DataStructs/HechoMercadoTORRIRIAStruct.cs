using System;
using System.Runtime.InteropServices;
namespace Parser.DTO.DataStructs
{

    /// <summary>
    /// Structure HECHO Mercados de la TORRIRIA
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 181, Pack = 1)]
    public struct HechoMercadoTORRIRIAStruct
    {
        /// <summary>
        /// Identificador de tipo de valor ej. Anexo A 
        /// </summary>
        [FieldOffset(0)]
        [MarshalAs(UnmanagedType.I2)]
        public Int16 TipoValor_0;
        //PrecioTotal + PrecioMaximo + PrecioMinimo + PrecioPromedio = 32
        /// <summary>
        /// Largo: 52
        /// Descripcion completa: Variedad de caractrer para poder leer todo
        /// </summary>
        [FieldOffset(2)]
        public byte Descripcion_2;
        /// <summary>
        /// Comprador starts at 16 because Descripcion_2 is mapped as one byte but owns bytes 2 to
        /// 15, a 14-byte text area. Reading more than that byte means copying the span from the raw
        /// record.
        /// </summary>
        [FieldOffset(16)]
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 Comprador_16;//Socio Compraddor
        [FieldOffset(18)]
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 Vendedor_18;//Socio Vendedor
        /// <summary>
        /// Orden Dentro de una misma 
		/// Acci¢n los acumulados pero 
		/// no est n en orden ej:
		/// 1,2,1,2,1,3
        /// </summary>
        [FieldOffset(20)]
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 Accion_20;//Numero de OrderID
        /// <summary>
        /// The 16-bit folio here and FolioCID_141 further down are separate fields at different
        /// offsets. Changing one never moves the other.
        /// </summary>
        [FieldOffset(22)]
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 FolioCID_22;
        [FieldOffset(24)]
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 Fecha_24;
        [FieldOffset(26)]
        [MarshalAs(UnmanagedType.U2)]
        public Int16 Hora_26;
        /// <summary>
        /// This 16-bit FolioTORRIRIA_28 is distinct from the 32-bit FolioTORRIRIA_137. Both exist in the
        /// record, so renaming either one needs care.
        /// </summary>
        [FieldOffset(28)]
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 FolioTORRIRIA_28;
        /// <summary>
        /// Volumen takes bytes 30 to 33, and Importe then takes 34 to 41. With Pack=1 nothing is
        /// padded, so every offset must equal the feed's byte position exactly.
        /// </summary>
        [FieldOffset(30)]
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Volumen_30;
        [FieldOffset(34)]
        [MarshalAs(UnmanagedType.R8)]
        public double Importe_34;
        [FieldOffset(42)]
        [MarshalAs(UnmanagedType.R4)]
        public float Precio_42;
        [FieldOffset(46)]
        [MarshalAs(UnmanagedType.R4)]
        public float PrecioUHA_46;
        /// <summary>
        /// This is a 2-byte date at 50 that sits between 4-byte floats. This placement is why
        /// PrecioMaximo starts at 52 rather than 54.
        /// </summary>
        [FieldOffset(50)]
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 FechaPrecioUHA_50;
        [FieldOffset(52)]
        [MarshalAs(UnmanagedType.R4)]
        public float PrecioMaximo_52;
        [FieldOffset(56)]
        [MarshalAs(UnmanagedType.R4)]
        public float PrecioMinimo_56;
        /// <summary>
        /// Diferencia del precio ultimo operado con el cierre
		/// de la jornada inmediata inferior.
		/// Cuando la operaci¢n es la primera (de toda la jornada),
		/// se compara el precio ultimo con el precio apertura.
		/// Indica la diferencia de precio en puntos:
		/// = 0   Se repiti¢ el precio
		/// > 0   El precio subi¢
		/// < 0   El precio bajo
		/// Si no aparece este signo en el movimiento, 
		/// significa que por lo menos una vez hubo registrada 
		/// una operaci¢n en un tipo de valor. (SOLO PROC)
        /// </summary>
        [FieldOffset(60)]
        [MarshalAs(UnmanagedType.I2)]
        public Int16 Movimiento_60;
        /// <summary>
        /// VolumenAcumulado del dia
        /// </summary>
        [FieldOffset(62)]
        [MarshalAs(UnmanagedType.I4)]
        public Int32 VolumenTotal_62;
        /// <summary>
        /// importeAcumulado del dia
        /// </summary>
        [FieldOffset(66)]
        [MarshalAs(UnmanagedType.R8)]
        public double ImporteTotal_66;
        /// <summary>
        /// Precio Maximo del dia
        /// </summary>
        [FieldOffset(74)]
        [MarshalAs(UnmanagedType.R4)]
        public float PrecioMaxDia_74;
        /// <summary>
        /// Precio minimo del dia
        /// </summary>
        [FieldOffset(78)]
        [MarshalAs(UnmanagedType.R4)]
        public float PrecioMinDia_78;
        /// <summary>
        /// Numero de operaciones del dia
        /// </summary>
        [FieldOffset(82)]
        [MarshalAs(UnmanagedType.I2)]
        public Int16 NumOperaciones_82;
        /// <summary>
        /// Fecha de caducidad del valor
        /// </summary>
        [FieldOffset(84)]
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 FechaCaducidad_84;
        /// <summary>
        /// Tipo de Mercado: I=Accion, O=Deuda, F=Fondo, V=Venta 
        /// Posicion 11 en Anexo B 
        /// </summary>
        [FieldOffset(86)]
        public byte TipoMercado_86;
        /// <summary>
        /// Tasa o precio, S=Precio, N=Tasa
        /// </summary>
        [FieldOffset(87)]
        public byte TasaPrecio_87;
        /// <summary>
        /// Bolsa del valor
        /// </summary>
        [FieldOffset(88)]
        [MarshalAs(UnmanagedType.I2)]
        public Int16 Bolsa_88;
        /// <summary>
        /// Tipo de Mercado del Valor
        /// </summary>
        [FieldOffset(90)]
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 TipoMercadoNuevo_90;
        /// <summary>
        /// Precio de ejercicio de la opcion
        /// </summary>
        [FieldOffset(92)]
        [MarshalAs(UnmanagedType.R4)]
        public float StrikePrice_92;
        /// <summary>
        /// Emisora-serie del subyacente de la opcion
        /// </summary>
        [FieldOffset(96)]
        public byte ValorSubyacente_96;
        //Agente Colocador = 14
        //FuenteUltimo = 15
        [FieldOffset(110)]
        public byte AgenteColocador_110;
        /// <summary>
        /// Precio actual del subyacente
        /// </summary>
        [FieldOffset(124)]
        [MarshalAs(UnmanagedType.R4)]
        public float PrecioActualValorSubyacente_124;
        /// <summary>
        /// Precio de Apertura
        /// </summary>
        [FieldOffset(128)]
        [MarshalAs(UnmanagedType.R4)]
        public float PrecioApertura_128;
        /// <summary>
        /// The single flag byte at 132 pushes PPP to offset 133, so that float is unaligned. Pack=1
        /// with explicit offsets allows this, and it must not be moved to an aligned slot.
        /// </summary>
        [FieldOffset(132)]
        public byte PPP_es_Oficial_132;
        [FieldOffset(133)]
        [MarshalAs(UnmanagedType.R4)]
        public float PPP_133;
        /// <summary>
        /// From here to 148 the fields are 4-byte values packed back to back: 137, 141 and 145. Any
        /// shift breaks every later field.
        /// </summary>
        [FieldOffset(137)]
        [MarshalAs(UnmanagedType.U4)]
        public UInt32 FolioTORRIRIA_137;
        [FieldOffset(141)]
        [MarshalAs(UnmanagedType.U4)]
        public UInt32 FolioCID_141;
        [FieldOffset(145)]
        [MarshalAs(UnmanagedType.U4)]
        public UInt32 HoraCompleta_145;
        /// <summary>
        /// Liquidacion is one byte at 149. Bytes 150 and 151 have no field, and the display block
        /// begins at 152.
        /// </summary>
        [FieldOffset(149)]
        public byte Liquidacion_149;// 0=Regular, 1=Exdividendo, 2=Contra entrega de dinero
        /***************************
		 * Presentable al Usuario
		 **************************/
        [FieldOffset(152)]
        public byte TipoValorStr_152;
        /// <summary>
        /// TipoValorStr_152 owns bytes 152 to 156 as a 5-byte text area, which is why PicoLote
        /// lands at 157.
        /// </summary>
        [FieldOffset(157)]
        public byte PicoLoteStr_157;//Pico=P, Lote=L, Ninguna=espacio
        /// <summary>
        /// Precio Operado
        /// </summary>
        [FieldOffset(158)]
        [MarshalAs(UnmanagedType.R4)]
        public float PrecioUltimo_158;
        /// <summary>
        /// Volumen Operado
        /// </summary>
        [FieldOffset(162)]
        [MarshalAs(UnmanagedType.I4)]
        public Int32 VolumenUltimo_162;
        /// <summary>
        /// Importe Operado
        /// </summary>
        [FieldOffset(166)]
        [MarshalAs(UnmanagedType.R8)]
        public double ImporteUltimo_166;
        /// <summary>
        /// Fecha de la ultima operacion
        /// </summary>
        [FieldOffset(174)]
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 FechaUltimo_174;
        /// <summary>
        /// HoraUltimo occupies 176 to 179, directly after the 2-byte FechaUltimo at 174.
        /// </summary>
        [FieldOffset(176)]
        [MarshalAs(UnmanagedType.U4)]
        public UInt32 HoraUltimo_176;
        /// <summary>
        /// This is the last byte of the record. 180 plus 1 equals the declared Size of 181, so
        /// adding a field here needs Size raised too.
        /// </summary>
        [FieldOffset(180)]
        public byte GraficarStr_180;
    }
}
