/*
 * Defines fixed-size binary records for alarms, index quotes, bonds, Cetes and crypto trades and
 * quotes, each tying named fields to exact byte offsets inside a buffer of the struct's declared
 * Size. Explicit layout pins every field at its FieldOffset, and Size sets the total length, so
 * Marshal.SizeOf reports it even where trailing bytes carry no field. Several byte fields are
 * followed by a gap up to the next offset; those bytes count toward Size but have no field of
 * their own and must be read from the raw buffer. The structs hold no behavior and share no state,
 * and multi-byte values take the host's byte order when bytes are copied in.
 */
using System.Runtime.InteropServices;

namespace Parser.DTO.DataStructs
{
    #region ALARMAS

    /// <summary>
    /// Mapped only at offsets 0 to 4 and 260 to 274; IDAlarma_266, IDTipoAlarma_270,
    /// VersionTipoAlarma_272 and Delay_274 sit back to back, and Delay_274 ends exactly at byte
    /// 275, the declared Size.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 275)]
    public struct AlarmasStruct
    {
        [MarshalAs(UnmanagedType.U2), FieldOffset(0)]
        public ushort Bytes_0;       //0
        [MarshalAs(UnmanagedType.U2), FieldOffset(2)]
        public ushort LongitudString_2; //2
        /// <summary>
        /// Only the first of the 256 bytes from offset 4 through 259 has a field; the other 255
        /// bytes count toward Size but are reachable only through the raw buffer.
        /// </summary>
        [FieldOffset(4)]
        public byte Usuario_4;       //4
        
        [FieldOffset(260)]
        public byte GrupoAlarmas_260;  //260
        [MarshalAs(UnmanagedType.U2), FieldOffset(261)]
        public ushort FechaAlarma_261;  //261
        [MarshalAs(UnmanagedType.U4), FieldOffset(262)]
        public uint HoraAlarma_263;    //262
        [MarshalAs(UnmanagedType.U4), FieldOffset(266)]
        public uint IDAlarma_266;      // 266
        [MarshalAs(UnmanagedType.U2), FieldOffset(270)]
        public ushort IDTipoAlarma_270;// 270
        [MarshalAs(UnmanagedType.U2), FieldOffset(272)]
        public ushort VersionTipoAlarma_272; //272
        [FieldOffset(274)]
        public byte Delay_274; //274 
    }
    #endregion ALARMAS

    /// <summary>
    /// Occupies 66 bytes: fields run back to back from offset 0 through 48, then a gap, and
    /// HoraCompleta_62 ends at byte 65, the last byte of Size. Importe_24 is the only 8-byte value
    /// and starts on an 8-byte boundary.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 66)]
    public struct TORRIRIAIndiceIPCStruct
    {
        [FieldOffset(0)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort Accion_0; //0 Delete 1 Append 2 Modify
        [MarshalAs(UnmanagedType.U2), FieldOffset(2)]
        public ushort Mercado_2; //2
        [MarshalAs(UnmanagedType.U2), FieldOffset(4)]
        public ushort Hora_4; //4
        [MarshalAs(UnmanagedType.U2), FieldOffset(6)]
        public ushort Fecha_6; //6
        [MarshalAs(UnmanagedType.R4), FieldOffset(8)]
        public float Indice_8; //8
        [MarshalAs(UnmanagedType.R4), FieldOffset(12)]
        public float VariacionUnitaria_12; //12
        [MarshalAs(UnmanagedType.R4), FieldOffset(16)]
        public float VariacionPorcentual_16; //16
        [MarshalAs(UnmanagedType.U4), FieldOffset(20)]
        public uint Volumen_20; //20
        [MarshalAs(UnmanagedType.R8), FieldOffset(24)]
        public double Importe_24; //24
        [MarshalAs(UnmanagedType.R4), FieldOffset(32)]
        public float IndiceAnterior_32; //32
        [MarshalAs(UnmanagedType.U2), FieldOffset(36)]
        public ushort FechaIndiceAnterior_36; //36
        [MarshalAs(UnmanagedType.R4), FieldOffset(38)]
        public float IndiceMaximoDia_38; //38
        [MarshalAs(UnmanagedType.R4), FieldOffset(42)]
        public float IndiceMinimoDia_42; //42
        [MarshalAs(UnmanagedType.U2), FieldOffset(46)]
        public ushort TipoValor_46; //46
        /// <summary>
        /// Starts a 14-byte span up to offset 61 in which only this first byte has a field.
        /// </summary>
        [FieldOffset(48)]
        public byte Descripcion_48; //48
        [MarshalAs(UnmanagedType.U4), FieldOffset(62)]
        public uint HoraCompleta_62; //62
    }

    /// <summary>
    /// Occupies 92 bytes and every byte from 16 through 91 belongs to a field. Signed and unsigned
    /// two-byte fields are mixed, so the same bytes FF FF read as 65535 in Fecha_24 but as -1 in
    /// Hora_26; any value above 32767 in a short field comes out negative.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 92)]
    public struct TORRIRIAIndiceSectorialStruct
    {
        [MarshalAs(UnmanagedType.I2), FieldOffset(0)]
        public short TipoValor_0; //0
        /// <summary>
        /// Only the first of the 14 bytes from offset 2 through 15 has a field.
        /// </summary>
        [FieldOffset(2)]
        public byte Descripcion_2; //2
        [MarshalAs(UnmanagedType.U2), FieldOffset(16)]
        public ushort Comprador_16; //16
        [MarshalAs(UnmanagedType.U2), FieldOffset(18)]
        public ushort Vendedor_18; //18
        [MarshalAs(UnmanagedType.U2), FieldOffset(20)]
        public ushort Accion_20;// 0 Delete 1 Append 2 Modify
        [MarshalAs(UnmanagedType.U2), FieldOffset(22)]
        public ushort FolioCID_22; //22
        [MarshalAs(UnmanagedType.U2), FieldOffset(24)]
        public ushort Fecha_24; // 24
        [MarshalAs(UnmanagedType.I2), FieldOffset(26)]
        public short Hora_26; // 26
        [MarshalAs(UnmanagedType.U2), FieldOffset(28)]
        public ushort Cierre_28; //28
        [MarshalAs(UnmanagedType.I4), FieldOffset(30)]
        public int Volumen_30; //30
        /// <summary>
        /// Offsets are taken literally with no padding inserted, so this 8-byte value starts at 34,
        /// which is not a multiple of 8.
        /// </summary>
        [MarshalAs(UnmanagedType.R8), FieldOffset(34)]
        public double Importe_34; /// 34
        [MarshalAs(UnmanagedType.R4), FieldOffset(42)]
        public float Indice_42; /// 42
        [MarshalAs(UnmanagedType.R4), FieldOffset(46)]
        public float IndiceAnterior_46; ///46
        [MarshalAs(UnmanagedType.U2), FieldOffset(50)]
        public ushort FechaIndiceAnterior_50; ///50
        [MarshalAs(UnmanagedType.R4), FieldOffset(52)]
        public float IndiceMaximo12Meses_52; ///52
        [MarshalAs(UnmanagedType.R4), FieldOffset(56)]
        public float IndiceMinimo12Meses_56; ///56
        [MarshalAs(UnmanagedType.I2), FieldOffset(60)]
        public short Movimiento_60; ///60
        [MarshalAs(UnmanagedType.I4), FieldOffset(62)]
        public int VolumenTotal_62; ///62
        [MarshalAs(UnmanagedType.R8), FieldOffset(66)]
        public double ImporteTotal_66; ///66
        [MarshalAs(UnmanagedType.R4), FieldOffset(74)]
        public float IndiceMaximoDia_74; ///74
        [MarshalAs(UnmanagedType.R4), FieldOffset(78)]
        public float IndiceMinimoDia_78; ///78
        [MarshalAs(UnmanagedType.I2), FieldOffset(82)]
        public short NumOperaciones_82; ///82
        [MarshalAs(UnmanagedType.I2), FieldOffset(84)]
        public short FechaCaducidad_84; ///84
        [FieldOffset(86)]
        public byte TipoMercado_86; ///86
        [FieldOffset(87)]
        public byte TasaPrecio_87; ///87
        [MarshalAs(UnmanagedType.I2), FieldOffset(88)]
        public short Bolsa_88; ///88
        [MarshalAs(UnmanagedType.I2), FieldOffset(90)]
        public short TipoMercadoNuevo_90; ///90
    }

    /// <summary>
    /// Occupies 77 bytes and starts with the same two-byte date and four-byte time at 0 and 2 as
    /// the other bond and Cetes records here.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 77)]
    public struct BondesInterno2Struct
    {
        [MarshalAs(UnmanagedType.U2), FieldOffset(0)]
        public ushort Fecha_0; //0
        [MarshalAs(UnmanagedType.U4), FieldOffset(2)]
        public uint Hora_2; //2
        /// <summary>
        /// Eight bytes spanning 6 through 13, so Actual_14 follows immediately.
        /// </summary>
        [MarshalAs(UnmanagedType.U8), FieldOffset(6)]
        public ulong Cupon_6; //6
        [MarshalAs(UnmanagedType.R4), FieldOffset(14)]
        public float Actual_14; //14
        /// <summary>
        /// Offsets 19 through 24 have no field, which puts Semana_25 seven bytes after this one.
        /// </summary>
        [MarshalAs(UnmanagedType.U1), FieldOffset(18)]
        public byte Colocacion_18; //18
        [MarshalAs(UnmanagedType.U2), FieldOffset(25)]
        public ushort Semana_25; //25
        [MarshalAs(UnmanagedType.R4), FieldOffset(27)]
        public float Anterior_27; //27
        [MarshalAs(UnmanagedType.R4), FieldOffset(31)]
        public float Compra_31; //31
        [MarshalAs(UnmanagedType.R4), FieldOffset(35)]
        public float Venta_35; //35
        [MarshalAs(UnmanagedType.R4), FieldOffset(39)]
        public float Variacionunitaria_39; //39
        [MarshalAs(UnmanagedType.R4), FieldOffset(43)]
        public float Apertura_43; //43
        [MarshalAs(UnmanagedType.R4), FieldOffset(47)]
        public float Maximo_47; //47
        [MarshalAs(UnmanagedType.R4), FieldOffset(51)]
        public float Minimo_51; //51
        [MarshalAs(UnmanagedType.R4), FieldOffset(55)]
        public float PrimaPonderada_55; //55
        [MarshalAs(UnmanagedType.R4), FieldOffset(59)]
        public float Variacionunitariaprimpond_59; //59
        [MarshalAs(UnmanagedType.R4), FieldOffset(63)]
        public float Cetesreferencia_63; //63
        /// <summary>
        /// Bytes 68 through 76 after this field have no field but are included in the 77-byte Size.
        /// </summary>
        [MarshalAs(UnmanagedType.U1), FieldOffset(67)]
        public byte Rangocupon_67; //67
    }

    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 81)]
    public struct BonosInterno2Struct
    {
        [MarshalAs(UnmanagedType.U2), FieldOffset(0)]
        public ushort Fecha_0; //0
        [MarshalAs(UnmanagedType.U4), FieldOffset(2)]
        public uint Hora_2; //2
        /// <summary>
        /// Four bytes here versus eight in BondesInterno2Struct, so every later field sits four
        /// bytes earlier than its counterpart there: Semana at 21 instead of 25, Minimo at 47
        /// instead of 51.
        /// </summary>
        [MarshalAs(UnmanagedType.U4), FieldOffset(6)]
        public uint Cupon_6; //6
        [MarshalAs(UnmanagedType.R4), FieldOffset(10)]
        public float Actual_10; //10
        /// <summary>
        /// As in the other bond record, the six bytes 15 through 20 have no field.
        /// </summary>
        [FieldOffset(14)]
        public byte Colocacion_14; //14
        [MarshalAs(UnmanagedType.U2), FieldOffset(21)]
        public ushort Semana_21; //21
        [MarshalAs(UnmanagedType.R4), FieldOffset(23)]
        public float Anterior_23; //23
        [MarshalAs(UnmanagedType.R4), FieldOffset(27)]
        public float Compra_27; //27
        [MarshalAs(UnmanagedType.R4), FieldOffset(31)]
        public float Venta_31; //31
        [MarshalAs(UnmanagedType.R4), FieldOffset(35)]
        public float VariacionUnitaria_35; //35
        [MarshalAs(UnmanagedType.R4), FieldOffset(39)]
        public float Apertura_39; //39
        [MarshalAs(UnmanagedType.R4), FieldOffset(43)]
        public float Maximo_43; //43
        [MarshalAs(UnmanagedType.R4), FieldOffset(47)]
        public float Minimo_47; //47
        /// <summary>
        /// Bytes 52 through 65 have no field; Descripcion_66 is the next mapped byte.
        /// </summary>
        [MarshalAs(UnmanagedType.U1), FieldOffset(51)]
        public byte PlazoDias_51; //51
        /// <summary>
        /// Only the first of the 15 bytes 66 through 80 that close the 81-byte record has a field.
        /// </summary>
        [MarshalAs(UnmanagedType.U1), FieldOffset(66)]
        public byte Descripcion_66; //66
    }

    #region Interno 2 Nuevo

    /// <summary>
    /// Occupies 112 bytes. After the date and time header, four byte fields each head a wider span:
    /// 6 to 10, 11 to 23, 24 to 39 and 40 to 59, with only the first byte of each mapped.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 112)]
    public struct BonosPIPSAStruct
    {
        [MarshalAs(UnmanagedType.U2), FieldOffset(0)]
        public ushort Fecha_0; //0
        [MarshalAs(UnmanagedType.U4), FieldOffset(2)]
        public uint Hora_2; //2
        [MarshalAs(UnmanagedType.U1), FieldOffset(6)]
        public byte TipoValor_6; //6  -  10 Tipovalores TipoValorPIPSA
        [MarshalAs(UnmanagedType.U1), FieldOffset(11)]
        public byte EmisoraPIPSA_11; //11 - 12 Emisoras PIPSA  -- Texto PIPSA
        [MarshalAs(UnmanagedType.U1), FieldOffset(24)]
        public byte SeriePIPSA_24; //24 - 13 Tipovalores Serie
        [MarshalAs(UnmanagedType.U1), FieldOffset(40)]
        public byte Tipo_40; //40
        [MarshalAs(UnmanagedType.U2), FieldOffset(60)]
        public ushort FechaEmision_60; //60
        [MarshalAs(UnmanagedType.U2), FieldOffset(62)]
        public ushort FechaVencimiento_62; //62
        /// <summary>
        /// Bytes 65 through 79 have no field; the eight four-byte floats start at 80 and run
        /// through 111, ending exactly at the 112-byte Size.
        /// </summary>
        [MarshalAs(UnmanagedType.U1), FieldOffset(64)]
        public byte Plazo_64; //64
        [MarshalAs(UnmanagedType.R4), FieldOffset(80)]
        public float Actual_80; //80
        [MarshalAs(UnmanagedType.R4), FieldOffset(84)]
        public float Anterior_84; //84
        [MarshalAs(UnmanagedType.R4), FieldOffset(88)]
        public float VariacionUnitaria_88; //88
        [MarshalAs(UnmanagedType.R4), FieldOffset(92)]
        public float Apertura_92; //92
        [MarshalAs(UnmanagedType.R4), FieldOffset(96)]
        public float Maximo_96; //96
        [MarshalAs(UnmanagedType.R4), FieldOffset(100)]
        public float Minimo_100; //100
        [MarshalAs(UnmanagedType.R4), FieldOffset(104)]
        public float MaximoAnio_104; //104
        [MarshalAs(UnmanagedType.R4), FieldOffset(108)]
        public float MinimoAnio_108; //108
    }

    /// <summary>
    /// Every one of the 50 bytes belongs to a field, with no gaps: 2 bytes of date, 4 of time, then
    /// eleven four-byte floats from offset 6, giving 6 + 44 = 50.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 50)]
    public struct CetesInternoStruct
    {
        [MarshalAs(UnmanagedType.U2), FieldOffset(0)]
        public ushort Fecha_0; //0
        [MarshalAs(UnmanagedType.U4), FieldOffset(2)]
        public uint Hora_2; //2
        [MarshalAs(UnmanagedType.R4), FieldOffset(6)]
        public float Compra_6; //6
        [MarshalAs(UnmanagedType.R4), FieldOffset(10)]
        public float Venta_10; //10
        [MarshalAs(UnmanagedType.R4), FieldOffset(14)]
        public float CurvaPrimaria_14; //14
        [MarshalAs(UnmanagedType.R4), FieldOffset(18)]
        public float Actual_18; //18
        [MarshalAs(UnmanagedType.R4), FieldOffset(22)]
        public float VariacionUnitaria_22; //22
        [MarshalAs(UnmanagedType.R4), FieldOffset(26)]
        public float Apertura_26; //26
        [MarshalAs(UnmanagedType.R4), FieldOffset(30)]
        public float Maximo_30; //30
        [MarshalAs(UnmanagedType.R4), FieldOffset(34)]
        public float Minimo_34; //34
        [MarshalAs(UnmanagedType.R4), FieldOffset(38)]
        public float Anterior_38; //38
        [MarshalAs(UnmanagedType.R4), FieldOffset(42)]
        public float TasaRealImplicita_42; //42
        [MarshalAs(UnmanagedType.R4), FieldOffset(46)]
        public float VariacionUnitariaCurvaPrimaria_46; //46
    }

    /// <summary>
    /// Occupies 181 bytes, the same Size as CriptoLastPosturaStruct, and the first 27 bytes are
    /// laid out identically in both crypto records.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 181)]
    public struct CriptoHechoStruct
    {
        [MarshalAs(UnmanagedType.I2), FieldOffset(0)]
        public short TipoMercado_0; //0
        [MarshalAs(UnmanagedType.I2), FieldOffset(2)]
        public short TipoValor_2; //2
        [MarshalAs(UnmanagedType.I2), FieldOffset(4)]
        public short Bolsa_4; //4
        /// <summary>
        /// Only the first of the 21 bytes from 6 through 26 has a field.
        /// </summary>
        [FieldOffset(6)]
        public byte Instrumento_6; //6
        /// <summary>
        /// From here the two crypto records differ: bytes at 27 are a double here but a short in
        /// CriptoLastPosturaStruct, and Amount comes before Price here but after it there.
        /// </summary>
        [MarshalAs(UnmanagedType.R8), FieldOffset(27)]
        public double Amount_27; //27
        [MarshalAs(UnmanagedType.R8), FieldOffset(35)]
        public double Price_35; //35
        [MarshalAs(UnmanagedType.I2), FieldOffset(43)]
        public short Fecha_43; //43
        [MarshalAs(UnmanagedType.R4), FieldOffset(45)]
        public float Hora_45; //45
        [MarshalAs(UnmanagedType.R8), FieldOffset(49)]
        public double Open_49; //49
        [MarshalAs(UnmanagedType.R8), FieldOffset(57)]
        public double High_57; //57
        [MarshalAs(UnmanagedType.R8), FieldOffset(65)]
        public double Low_65; //65
        [MarshalAs(UnmanagedType.R8), FieldOffset(73)]
        public double PrecioAnterior_73; //73
        [MarshalAs(UnmanagedType.I2), FieldOffset(81)]
        public short FechaPrecioAnterior_81; //81
        /// <summary>
        /// Last mapped field, ending at byte 84; bytes 85 through 180 count toward Size without a
        /// field.
        /// </summary>
        [MarshalAs(UnmanagedType.I2), FieldOffset(83)]
        public short BidAsk_83; //83 1 Bid 2 Ask
    }

    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 181)]
    public struct CriptoLastPosturaStruct
    {
        [MarshalAs(UnmanagedType.I2), FieldOffset(0)]
        public short TipoMercado_0; //0
        [MarshalAs(UnmanagedType.I2), FieldOffset(2)]
        public short TipoValor_2; //2
        [MarshalAs(UnmanagedType.I2), FieldOffset(4)]
        public short Bolsa_4; //4
        [FieldOffset(6)]
        public byte Instrumento_6; //6
        /// <summary>
        /// Two bytes at 27 through 28 push Price_29 and Amount_37 two bytes past where the trade
        /// record's Amount_27 and Price_35 begin.
        /// </summary>
        [MarshalAs(UnmanagedType.I2), FieldOffset(27)]
        public short BidAsk_27; //27 1 Bid 2 Ask
        [MarshalAs(UnmanagedType.R8), FieldOffset(29)]
        public double Price_29; //29
        [MarshalAs(UnmanagedType.R8), FieldOffset(37)]
        public double Amount_37; //37
        [MarshalAs(UnmanagedType.I2), FieldOffset(45)]
        public short Fecha_45; //45
        /// <summary>
        /// Ends at byte 50; bytes 51 through 180 have no field, yet Size keeps this struct at the
        /// same 181 bytes as CriptoHechoStruct.
        /// </summary>
        [MarshalAs(UnmanagedType.R4), FieldOffset(47)]
        public float Hora_47; //47
    }

    #endregion Interno 2 Nuevo
}
