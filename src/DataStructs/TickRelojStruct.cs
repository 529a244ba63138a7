/*
 * Declares the numeric codes that tag each kind of structured record. It also lays out a 16-byte
 * clock tick record whose five fields fill its declared size exactly: three 32-bit unsigned
 * values, a 16-bit unsigned date and a signed 16-bit value.
 */
using System.Runtime.InteropServices;


namespace Parser.DTO.DataStructs
{
    /// <summary>
    /// Each code is set explicitly and out of declaration order, so reordering members keeps their
    /// values. The codes are not contiguous, and casting an unlisted integer gives an unnamed value
    /// for which Enum.IsDefined returns false.
    /// </summary>
    public enum StructuredDataType
    {
        TORRIRIAHechoMercadoCapitales = 0,
        TORRIRIAIndiceSectorial = 64,
        TORRIRIAIndiceIPC = 46,
        TORRIRIAPosturasMercadoCapitales = 4,
        Elementos = 54,
        TickReloj = 17,
        AccionesUSA = 52,
        EncabezadoNoticias = 112,
        ValoresConMasCambios = 121,
        Noticias = 123,
        TORRIRIAProfPosturas10 = 124,
        TORRIRIAProfPosturas20 = 127,
        BIVAHecho = 129,
        BIVAPostura = 130,
        CriptoHecho = 132,
        CriptoLastPostura = 133,
        CriptoProfPosturas = 134,
        IntegradoHechoMercadoCapitales = 135,
        IntegradoPosturaMercadoCapitales = 136,
        IntegradoProfPosturas10 = 137,
        Dolar = 43,
        Paginas = 45,
        PaginasTEMPLATE = 47,
        PaginasLAST = 48,
        PaginasBAJA = 49,       
        Alarmas = 53,
        AlarmaNotas = 532,
        AlarmaSimbolos = 533,
        AlarmaDolar = 534,
        BondesInterno2 = 541,
        BonosInterno2 = 542,
        BonosPIPSA = 543,
        CetesInterno = 544,
        DivisasInterno = 545,
        EmbiInterno = 546,
        EurobonoValmer = 547,
        HechoDeuda = 548,
        IndicadorInterno = 549,
        JPMInterno = 5410,
        MetalesInterno = 5411,
        PapelBancarioInterno = 5412,
        ProfPosturas = 5413,
        UdibonosInterno = 5414,
        /// <summary>
        /// The only negative code; it lies outside every value used by the other members.
        /// </summary>
        NONE = -1
    }

    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 16)]
    public struct TickRelojStruct
    {
        [FieldOffset(0)]
        [MarshalAs(UnmanagedType.U4)]
        public uint NumMensajes_0;

        [FieldOffset(4)]
        [MarshalAs(UnmanagedType.U4)]
        public uint NumEnviosTot_4;

        [FieldOffset(8)]
        [MarshalAs(UnmanagedType.U4)]
        public uint Hora_8;

        [FieldOffset(12)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort Fecha_12;

        /// <summary>
        /// Signed, so unlike the unsigned fields before it, it can hold negative values.
        /// </summary>
        [FieldOffset(14)]
        [MarshalAs(UnmanagedType.I2)]
        public short UsoHorario_14;
    }
}
