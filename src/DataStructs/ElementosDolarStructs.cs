/*
 * Describes the exact byte layouts of several binary records, so that a raw buffer can be read as
 * one of these structs with each field placed by its FieldOffset rather than by declaration order.
 * Every struct uses LayoutKind.Explicit with Pack = 1, so no padding is inserted and fields may
 * start at odd offsets. Several single-byte fields sit at the start of a wider byte region that
 * has no other field; only that first byte is exposed, and the region's size follows from where
 * the next field starts. Multi-byte fields are read in the machine's byte order. The types hold
 * only data and do not refer to one another.
 */
using System;
using System.Runtime.InteropServices;

namespace Parser.DTO.DataStructs
{
    /// <summary>
    /// Size = 277 fixes the marshaled record at 277 bytes. With Mask_21 starting at 21, that leaves
    /// 256 bytes (21 through 276) for the mask region. Bytes that lie inside a region behind a
    /// one-byte field are part of the layout but have no named access.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Explicit, Pack = 1, Size = 277)]
    public struct ElementosStruct
    {
        /// <summary>
        /// In this struct the numeric suffix on each name matches its byte offset. Each UInt16
        /// spans two bytes, so the first three fields fill bytes 0–5 back to back.
        /// </summary>
        [FieldOffset(0), MarshalAs(UnmanagedType.U2)]
        public System.UInt16 TipoMercado_0;
        [FieldOffset(2), MarshalAs(UnmanagedType.U2)]
        public System.UInt16 TipoValor_2;
        [FieldOffset(4), MarshalAs(UnmanagedType.U2)]
        public System.UInt16 CveBolsa_4;
        /// <summary>
        /// Only the first byte of the region starting at 6 is a field. The next field begins at 19,
        /// so the region covers 13 bytes (6 through 18), and the other 12 can only be read from the
        /// underlying buffer.
        /// </summary>
        [FieldOffset(6)]
        public System.Byte Simbolo_6;
        /// <summary>
        /// Two-byte value at 19–20, stored right before the mask region.
        /// </summary>
        [FieldOffset(19), MarshalAs(UnmanagedType.U2)]
        public System.UInt16 TamMask_19;
        /// <summary>
        /// Opens the region that runs from 21 to the end of the 277-byte record; only this first
        /// byte is a field.
        /// </summary>
        [FieldOffset(21)]
        public byte Mask_21;
    }

    /// <summary>
    /// Size = 603 fixes the marshaled size. The layout runs as a short header of two-byte fields,
    /// then two wide byte regions each opened by a one-byte field, then four-byte floats from
    /// offset 529 onward.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 603)]
    public struct DolarItemStruct
    {
        [FieldOffset(0), MarshalAs(UnmanagedType.U2)]
        public System.UInt16 Size_0;
        /// <summary>
        /// MaskItem1_2 is one byte, which is why FolioAccion_3 and the two-byte fields after it
        /// start at odd offsets (3, 5, 7, 9, 11).
        /// </summary>
        [FieldOffset(2)]
        public Byte MaskItem1_2;
        [FieldOffset(3), MarshalAs(UnmanagedType.U2)]
        public System.UInt16 FolioAccion_3;
        [FieldOffset(5), MarshalAs(UnmanagedType.U2)]
        public System.UInt16 Folio_CID_5;
        [FieldOffset(7), MarshalAs(UnmanagedType.U2)]
        public System.UInt16 Hora_7;
        [FieldOffset(9), MarshalAs(UnmanagedType.U2)]
        public System.UInt16 TipoValor_9;
        [FieldOffset(11), MarshalAs(UnmanagedType.U2)]
        public System.UInt16 TipoMercado_11;
        /// <summary>
        /// One-byte value at 13, placed directly before the region that Proveedor_14 opens.
        /// </summary>
        [FieldOffset(13)]
        public Byte TamProveedor_13;
        /// <summary>
        /// Opens the region from 14 to 269 (270 − 14 = 256 bytes); only its first byte is a field.
        /// </summary>
        [FieldOffset(14)]
        public Byte Proveedor_14;
        /// <summary>
        /// TamMask2_270 is a single byte here, unlike the two-byte TamMask_19 in ElementosStruct.
        /// </summary>
        [FieldOffset(270)]
        public byte TamMask2_270;
        /// <summary>
        /// Opens a second 256-byte region, 271 through 526, which ends where IndicCierre_527
        /// begins.
        /// </summary>
        [FieldOffset(271)]
        public Byte Mascara2_271;
        [FieldOffset(527), MarshalAs(UnmanagedType.U2)]
        public System.UInt16 IndicCierre_527;
        /// <summary>
        /// From here each float is four bytes, so offsets mostly step by 4. The FieldOffset value,
        /// not the name suffix, is what places each field, so it must be changed when moving a
        /// field.
        /// </summary>
        [FieldOffset(529), MarshalAs(UnmanagedType.R4)]
        public float ComparaPrecio_529;
        [FieldOffset(533), MarshalAs(UnmanagedType.R4)]
        public float VentaPrecio_533;
        [FieldOffset(537), MarshalAs(UnmanagedType.R4)]
        public float CashCompraVarPTS_537;
        [FieldOffset(541), MarshalAs(UnmanagedType.R4)]
        public float CashVentaVarPTS_541;
        [FieldOffset(544), MarshalAs(UnmanagedType.R4)]
        public float H24CompraPrecio_544;
        [FieldOffset(548), MarshalAs(UnmanagedType.R4)]
        public float H24VentaPrecio_548;
        [FieldOffset(552), MarshalAs(UnmanagedType.R4)]
        public float H24CompraVarPTS_552;
        [FieldOffset(556), MarshalAs(UnmanagedType.R4)]
        public float H24VentaVarPTS_556;
        [FieldOffset(560), MarshalAs(UnmanagedType.R4)]
        public float H48CompraPrecio_560;
        [FieldOffset(564), MarshalAs(UnmanagedType.R4)]
        public float H48VentaPrecio_564;
        [FieldOffset(568), MarshalAs(UnmanagedType.R4)]
        public float H48CompraVarPTS_572;
        [FieldOffset(572), MarshalAs(UnmanagedType.R4)]
        public float H48VentaVarPTS_572;
        [FieldOffset(576), MarshalAs(UnmanagedType.R4)]
        public float DatosCashSpread_576;
        [FieldOffset(580), MarshalAs(UnmanagedType.R4)]
        public float H24Spread_580;
        [FieldOffset(584), MarshalAs(UnmanagedType.R4)]
        public float H48Spread_584;
        [FieldOffset(588), MarshalAs(UnmanagedType.R4)]
        public float DolarRepresentativo_588;
        [FieldOffset(592), MarshalAs(UnmanagedType.R4)]
        public float DolarBase_592;
        /// <summary>
        /// FechaCaduc_596 is a two-byte field between the float runs, which shifts the floats after
        /// it to 598 and 602.
        /// </summary>
        [FieldOffset(596), MarshalAs(UnmanagedType.U2)]
        public System.Int16 FechaCaduc_596;
        [FieldOffset(598), MarshalAs(UnmanagedType.R4)]
        public float H48VentaMax_598;
        [FieldOffset(602), MarshalAs(UnmanagedType.R4)]
        public float H48VentaMin_602;
    }

    /// <summary>
    /// Holds 50 numbered Price/Amount pairs of doubles, after a header of date, time and BidAsk_33.
    /// Bytes 0–26 carry no field, so the first named data starts at 27.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 181)]
    public struct CriptoProfPosturasStruct
    {
        [FieldOffset(27), MarshalAs(UnmanagedType.I2)]
        public System.UInt16 Fecha_27;
        /// <summary>
        /// Four-byte time value at 29–32, wider than the two-byte Hora_7 in DolarItemStruct.
        /// </summary>
        [FieldOffset(29), MarshalAs(UnmanagedType.U4)]
        public System.UInt32 Hora_29;
        /// <summary>
        /// Two bytes at 33–34; the first double follows immediately at 35.
        /// </summary>
        [FieldOffset(33), MarshalAs(UnmanagedType.I2)]
        public System.UInt16 BidAsk_33;
        /// <summary>
        /// Each pair takes 16 bytes, so Price n sits at 35 + 16·(n − 1) and Amount n sits 8 bytes
        /// after it. For n = 3 that gives 67 and 75, matching Price3_67 and Amount3_75.
        /// </summary>
        [FieldOffset(35), MarshalAs(UnmanagedType.R8)]
        public double Price1_35;
        [FieldOffset(43), MarshalAs(UnmanagedType.R8)]
        public double Amount1_43;
        [FieldOffset(51), MarshalAs(UnmanagedType.R8)]
        public double Price2_51;
        [FieldOffset(59), MarshalAs(UnmanagedType.R8)]
        public double Amount2_59;
        [FieldOffset(67), MarshalAs(UnmanagedType.R8)]
        public double Price3_67;
        [FieldOffset(75), MarshalAs(UnmanagedType.R8)]
        public double Amount3_75;
        [FieldOffset(83), MarshalAs(UnmanagedType.R8)]
        public double Price4_83;
        [FieldOffset(91), MarshalAs(UnmanagedType.R8)]
        public double Amount4_91;
        [FieldOffset(99), MarshalAs(UnmanagedType.R8)]
        public double Price5_99;
        [FieldOffset(107), MarshalAs(UnmanagedType.R8)]
        public double Amount5_107;
        [FieldOffset(115), MarshalAs(UnmanagedType.R8)]
        public double Price6_115;
        [FieldOffset(123), MarshalAs(UnmanagedType.R8)]
        public double Amount6_123;
        [FieldOffset(131), MarshalAs(UnmanagedType.R8)]
        public double Price7_131;
        [FieldOffset(139), MarshalAs(UnmanagedType.R8)]
        public double Amount7_139;
        [FieldOffset(147), MarshalAs(UnmanagedType.R8)]
        public double Price8_147;
        [FieldOffset(155), MarshalAs(UnmanagedType.R8)]
        public double Amount8_155;
        [FieldOffset(163), MarshalAs(UnmanagedType.R8)]
        public double Price9_163;
        [FieldOffset(171), MarshalAs(UnmanagedType.R8)]
        public double Amount9_171;
        [FieldOffset(179), MarshalAs(UnmanagedType.R8)]
        public double Price10_179;
        [FieldOffset(187), MarshalAs(UnmanagedType.R8)]
        public double Amount10_187;
        [FieldOffset(195), MarshalAs(UnmanagedType.R8)]
        public double Price11_195;
        [FieldOffset(203), MarshalAs(UnmanagedType.R8)]
        public double Amount11_203;
        [FieldOffset(211), MarshalAs(UnmanagedType.R8)]
        public double Price12_211;
        [FieldOffset(219), MarshalAs(UnmanagedType.R8)]
        public double Amount12_219;
        [FieldOffset(227), MarshalAs(UnmanagedType.R8)]
        public double Price13_227;
        [FieldOffset(235), MarshalAs(UnmanagedType.R8)]
        public double Amount13_235;
        [FieldOffset(243), MarshalAs(UnmanagedType.R8)]
        public double Price14_243;
        [FieldOffset(251), MarshalAs(UnmanagedType.R8)]
        public double Amount14_251;
        [FieldOffset(259), MarshalAs(UnmanagedType.R8)]
        public double Price15_259;
        [FieldOffset(267), MarshalAs(UnmanagedType.R8)]
        public double Amount15_267;
        [FieldOffset(275), MarshalAs(UnmanagedType.R8)]
        public double Price16_275;
        [FieldOffset(283), MarshalAs(UnmanagedType.R8)]
        public double Amount16_283;
        [FieldOffset(291), MarshalAs(UnmanagedType.R8)]
        public double Price17_291;
        [FieldOffset(299), MarshalAs(UnmanagedType.R8)]
        public double Amount17_299;
        [FieldOffset(307), MarshalAs(UnmanagedType.R8)]
        public double Price18_307;
        [FieldOffset(315), MarshalAs(UnmanagedType.R8)]
        public double Amount18_315;
        [FieldOffset(323), MarshalAs(UnmanagedType.R8)]
        public double Price19_323;
        [FieldOffset(331), MarshalAs(UnmanagedType.R8)]
        public double Amount19_331;
        [FieldOffset(339), MarshalAs(UnmanagedType.R8)]
        public double Price20_339;
        [FieldOffset(347), MarshalAs(UnmanagedType.R8)]
        public double Amount20_347;
        [FieldOffset(355), MarshalAs(UnmanagedType.R8)]
        public double Price21_355;
        [FieldOffset(363), MarshalAs(UnmanagedType.R8)]
        public double Amount21_363;
        [FieldOffset(371), MarshalAs(UnmanagedType.R8)]
        public double Price22_371;
        [FieldOffset(379), MarshalAs(UnmanagedType.R8)]
        public double Amount22_379;
        [FieldOffset(387), MarshalAs(UnmanagedType.R8)]
        public double Price23_387;
        [FieldOffset(395), MarshalAs(UnmanagedType.R8)]
        public double Amount23_395;
        [FieldOffset(403), MarshalAs(UnmanagedType.R8)]
        public double Price24_403;
        [FieldOffset(411), MarshalAs(UnmanagedType.R8)]
        public double Amount24_411;
        [FieldOffset(419), MarshalAs(UnmanagedType.R8)]
        public double Price25_419;
        [FieldOffset(427), MarshalAs(UnmanagedType.R8)]
        public double Amount25_427;
        [FieldOffset(435), MarshalAs(UnmanagedType.R8)]
        public double Price26_435;
        [FieldOffset(443), MarshalAs(UnmanagedType.R8)]
        public double Amount26_443;
        [FieldOffset(451), MarshalAs(UnmanagedType.R8)]
        public double Price27_451;
        [FieldOffset(459), MarshalAs(UnmanagedType.R8)]
        public double Amount27_459;
        [FieldOffset(467), MarshalAs(UnmanagedType.R8)]
        public double Price28_467;
        [FieldOffset(475), MarshalAs(UnmanagedType.R8)]
        public double Amount28_475;
        [FieldOffset(483), MarshalAs(UnmanagedType.R8)]
        public double Price29_483;
        [FieldOffset(491), MarshalAs(UnmanagedType.R8)]
        public double Amount29_491;
        [FieldOffset(499), MarshalAs(UnmanagedType.R8)]
        public double Price30_499;
        [FieldOffset(507), MarshalAs(UnmanagedType.R8)]
        public double Amount30_507;
        [FieldOffset(515), MarshalAs(UnmanagedType.R8)]
        public double Price31_515;
        [FieldOffset(523), MarshalAs(UnmanagedType.R8)]
        public double Amount31_523;
        [FieldOffset(531), MarshalAs(UnmanagedType.R8)]
        public double Price32_531;
        [FieldOffset(539), MarshalAs(UnmanagedType.R8)]
        public double Amount32_539;
        [FieldOffset(547), MarshalAs(UnmanagedType.R8)]
        public double Price33_547;
        [FieldOffset(555), MarshalAs(UnmanagedType.R8)]
        public double Amount33_555;
        [FieldOffset(563), MarshalAs(UnmanagedType.R8)]
        public double Price34_563;
        [FieldOffset(571), MarshalAs(UnmanagedType.R8)]
        public double Amount34_571;
        [FieldOffset(579), MarshalAs(UnmanagedType.R8)]
        public double Price35_579;
        [FieldOffset(587), MarshalAs(UnmanagedType.R8)]
        public double Amount35_587;
        [FieldOffset(595), MarshalAs(UnmanagedType.R8)]
        public double Price36_595;
        [FieldOffset(603), MarshalAs(UnmanagedType.R8)]
        public double Amount36_603;
        [FieldOffset(611), MarshalAs(UnmanagedType.R8)]
        public double Price37_611;
        [FieldOffset(619), MarshalAs(UnmanagedType.R8)]
        public double Amount37_619;
        [FieldOffset(627), MarshalAs(UnmanagedType.R8)]
        public double Price38_627;
        [FieldOffset(635), MarshalAs(UnmanagedType.R8)]
        public double Amount38_635;
        [FieldOffset(643), MarshalAs(UnmanagedType.R8)]
        public double Price39_643;
        [FieldOffset(651), MarshalAs(UnmanagedType.R8)]
        public double Amount39_651;
        [FieldOffset(659), MarshalAs(UnmanagedType.R8)]
        public double Price40_659;
        [FieldOffset(667), MarshalAs(UnmanagedType.R8)]
        public double Amount40_667;
        [FieldOffset(675), MarshalAs(UnmanagedType.R8)]
        public double Price41_675;
        [FieldOffset(683), MarshalAs(UnmanagedType.R8)]
        public double Amount41_683;
        [FieldOffset(691), MarshalAs(UnmanagedType.R8)]
        public double Price42_691;
        [FieldOffset(699), MarshalAs(UnmanagedType.R8)]
        public double Amount42_699;
        [FieldOffset(707), MarshalAs(UnmanagedType.R8)]
        public double Price43_707;
        [FieldOffset(715), MarshalAs(UnmanagedType.R8)]
        public double Amount43_715;
        [FieldOffset(723), MarshalAs(UnmanagedType.R8)]
        public double Price44_723;
        [FieldOffset(731), MarshalAs(UnmanagedType.R8)]
        public double Amount44_731;
        [FieldOffset(739), MarshalAs(UnmanagedType.R8)]
        public double Price45_739;
        [FieldOffset(747), MarshalAs(UnmanagedType.R8)]
        public double Amount45_747;
        [FieldOffset(755), MarshalAs(UnmanagedType.R8)]
        public double Price46_755;
        [FieldOffset(763), MarshalAs(UnmanagedType.R8)]
        public double Amount46_763;
        [FieldOffset(771), MarshalAs(UnmanagedType.R8)]
        public double Price47_771;
        [FieldOffset(779), MarshalAs(UnmanagedType.R8)]
        public double Amount47_779;
        [FieldOffset(787), MarshalAs(UnmanagedType.R8)]
        public double Price48_787;
        [FieldOffset(795), MarshalAs(UnmanagedType.R8)]
        public double Amount48_795;
        [FieldOffset(803), MarshalAs(UnmanagedType.R8)]
        public double Price49_803;
        [FieldOffset(811), MarshalAs(UnmanagedType.R8)]
        public double Amount49_811;
        /// <summary>
        /// By the same rule, the last pair (n = 50) lands at 35 + 16·49 = 819 for Price50_819 and
        /// at 827 for Amount50_827, whose 8 bytes end at 834.
        /// </summary>
        [FieldOffset(819), MarshalAs(UnmanagedType.R8)]
        public double Price50_819;
        [FieldOffset(827), MarshalAs(UnmanagedType.R8)]
        public double Amount50_827;
    }

    /// <summary>
    /// The field widths add up to 2 + 4 + 4 + 4 + 4 = 18, the declared Size, so every byte of the
    /// record belongs to exactly one field with no gaps.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 18)]
    public struct DivisasInternoStruct
    {
        /// <summary>
        /// Fecha_0 is unsigned, so all two-byte values from 0 to 65535 read as non-negative.
        /// </summary>
        [FieldOffset(0), MarshalAs(UnmanagedType.U2)]
        public System.UInt16 Fecha_0; // 2
        //Horario
        [FieldOffset(2), MarshalAs(UnmanagedType.U4)]
        public System.UInt32 Hora_2; // 4
        //Dólar Compra
        [FieldOffset(6), MarshalAs(UnmanagedType.R4)]
        public float Compra_6; //4
        //Dólar Venta
        [FieldOffset(10), MarshalAs(UnmanagedType.R4)]
        public float Venta_10; //4
        //Dólar Spread
        [FieldOffset(14), MarshalAs(UnmanagedType.R4)]
        public float Spread_14; //4
    }

    /// <summary>
    /// Three-byte record: a two-byte Fecha_0, then a single count byte at offset 2. The widths 2 +
    /// 1 match Size = 3.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 3)]
    public struct DolarStruct
    {
        /// <summary>
        /// Uses the same unsigned two-byte date layout as Fecha_0 in DivisasInternoStruct.
        /// </summary>
        [FieldOffset(0), MarshalAs(UnmanagedType.U2)]
        public System.UInt16 Fecha_0; // 2
        //Cuantos dolares se han recibido en el mensaje
        [FieldOffset(2)]
        public Byte CuantosDlrs_2; // 1
    }
}
