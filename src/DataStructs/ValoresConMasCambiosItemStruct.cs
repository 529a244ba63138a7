/*
 * Describes one fixed-size 346-byte record as an explicit, unpadded byte layout, so a raw buffer
 * can be mapped field by field onto numeric members. Pack = 1 with explicit offsets keeps every
 * member at its stated byte position, so multi-byte values sit at odd offsets such as 267 and 289
 * with no alignment gaps. The first 263 bytes use the same offsets as ValoresConMasCambiosStruct:
 * three ushorts at 0, 2 and 4, a byte at 6, and the symbol region starting at 7. The struct holds
 * data only, with no methods and no checks on the values it receives.
 */
namespace Parser.DTO.DataStructs
{
    using FieldOffsetAttribute = System.Runtime.InteropServices.FieldOffsetAttribute;
    using MarshalAsAttribute = System.Runtime.InteropServices.MarshalAsAttribute;
    using StructLayoutAttribute = System.Runtime.InteropServices.StructLayoutAttribute;
    using UnmanagedType = System.Runtime.InteropServices.UnmanagedType;
    using LayoutKind = System.Runtime.InteropServices.LayoutKind;

    /// <summary>
    /// Size = 346 follows from the last member, the single byte IndicadorCierre_345_var at offset
    /// 345, so offsets 0 through 345 are all covered. SimboloCampo_7_var maps only offset 7 of the
    /// region from 7 to 262, and the struct exposes no field for bytes 8 to 262.
    /// ImporteAcumuladoCampo_289_var is the one 8-byte double and spans 289 to 296. Moving any
    /// offset or the Size would shift every later field against the incoming bytes.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Explicit, Pack = 1, Size = 346)]
    public struct ValoresConMasCambiosItemStruct
    {
        // 0
        [FieldOffsetAttribute(0)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort TipoMercadoNuevoCampo_0;
        // 2
        [FieldOffsetAttribute(2)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort TipoValorCampo_2;
        // 4
        [FieldOffsetAttribute(4)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort ClaveBolsaCampo_4;
        // 6
        [FieldOffsetAttribute(6)]
        public byte LongitudSimboloCampo_6;
        // 7
        [FieldOffsetAttribute(7)]
        public byte SimboloCampo_7_var;
        // 263
        [FieldOffsetAttribute(263)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort FechaCampo_263_var;
        // 265
        [FieldOffsetAttribute(265)]
        public byte HoraCampo_265_var;
        // 266
        [FieldOffsetAttribute(266)]
        public byte MinutosCampo_266_var;
        // 267
        [FieldOffsetAttribute(267)]
        [MarshalAs(UnmanagedType.R4)]
        public float PrecioCampo_267_var;
        // 271
        [FieldOffsetAttribute(271)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort FechaUHACampo_271_var;
        // 273
        [FieldOffsetAttribute(273)]
        [MarshalAs(UnmanagedType.R4)]
        public float PrecioUHACampo_273_var;
        // 277
        [FieldOffsetAttribute(277)]
        [MarshalAs(UnmanagedType.R4)]
        public float VariacionUnitariaCampo_277_var;
        // 281
        [FieldOffsetAttribute(281)]
        [MarshalAs(UnmanagedType.R4)]
        public float VariacionPorcentualCampo_281_var;
        // 285
        [FieldOffsetAttribute(285)]
        [MarshalAs(UnmanagedType.U4)]
        public uint VolumenAcumuladoCampo_285_var;
        // 289
        [FieldOffsetAttribute(289)]
        [MarshalAs(UnmanagedType.R8)]
        public double ImporteAcumuladoCampo_289_var;
        // 297
        [FieldOffsetAttribute(297)]
        [MarshalAs(UnmanagedType.U4)]
        public uint NumeroOperacionesCampo_297_var;
        // 301
        [FieldOffsetAttribute(301)]
        [MarshalAs(UnmanagedType.R4)]
        public float PrecioAperturaCampo_301_var;
        // 305
        [FieldOffsetAttribute(305)]
        [MarshalAs(UnmanagedType.R4)]
        public float PPPCampo_305_var;
        // 309
        [FieldOffsetAttribute(309)]
        [MarshalAs(UnmanagedType.R4)]
        public float MaximoCampo_309_var;
        // 313
        [FieldOffsetAttribute(313)]
        [MarshalAs(UnmanagedType.R4)]
        public float MinimoCampo_313_var;
        // 317
        [FieldOffsetAttribute(317)]
        [MarshalAs(UnmanagedType.R4)]
        public float Maximo12Campo_317_var;
        // 321
        [FieldOffsetAttribute(321)]
        [MarshalAs(UnmanagedType.R4)]
        public float Minimo12Campo_321_var;
        // 325
        [FieldOffsetAttribute(325)]
        [MarshalAs(UnmanagedType.U2)]
        public ushort FechaPosturaCampo_325_var;
        // 327
        [FieldOffsetAttribute(327)]
        public byte HoraPosturaCampo_327_var;
        // 328
        [FieldOffsetAttribute(328)]
        public byte MinutosPosturaCampo_328_var;
        // 329
        [FieldOffsetAttribute(329)]
        [MarshalAs(UnmanagedType.R4)]
        public float PosturaVentaCampo_329_var;
        // 333
        [FieldOffsetAttribute(333)]
        [MarshalAs(UnmanagedType.U4)]
        public uint PosturaVolumenVentaCampo_333_var;
        // 337
        [FieldOffsetAttribute(337)]
        [MarshalAs(UnmanagedType.R4)]
        public float PosturaCompraCampo_337_var;
        // 341
        [FieldOffsetAttribute(341)]
        [MarshalAs(UnmanagedType.U4)]
        public uint PosturaVolumenCompraCampo_341_var;
        // 345
        [FieldOffsetAttribute(345)]
        public byte IndicadorCierre_345_var;
    }
}
