/*
 * Defines constant-only enumerations: byte markers for the start of a header, the ordered names of
 * a datagram's sections, and paired lower and upper bounds for element type numbers.
 */
using System;

namespace Parser.DTO.DatagramStructs
{
    /// <summary>
    /// Based on byte, so a buffer byte casts straight to it. A byte with any other value still
    /// casts but matches no named member.
    /// </summary>
    internal enum StartOfHeaderTypes : byte { nullData = 0x00, data = 0x01, control = 0x04, ACK = 0xAA }

    /// <summary>
    /// With no explicit values, the members number from StartOfHeader = 0 to Datos = 8 in
    /// declaration order.
    /// </summary>
    enum DatagramHeaders { StartOfHeader, Version, HeaderVersion6, HeaderVersion7, HeaderVersion8, HeaderRuteo, Simbolo, HeaderInformacion, Datos }

    enum TiposElementos
    {
        INDICADOR_INTERNO_INF = 1,
        INDICADOR_INTERNO_SUP = 2,
        METALES_INTERNO_INF = 3,
        METALES_INTERNO_SUP = 4,
        CETES_INTERNO_INF = 5,
        CETES_INTERNO_SUP = 5,
        PAPELBANCARIO_INTERNO_INF = 6,
        PAPELBANCARIO_INTERNO_SUP = 6,
        DIVISAS_INTERNO_INF = 7,
        DIVISAS_INTERNO_SUP = 7,
        BONDES_INTERNO2_INF = 9,
        BONDES_INTERNO2_SUP = 9,
        UDIBONOS_INTERNO_INF = 10,
        UDIBONOS_INTERNO_SUP = 10,
        BONOS_INTERNO2_INF = 11,
        BONOS_INTERNO2_SUP = 11,
        /// <summary>
        /// A check against these bounds must be inclusive on both ends.
        /// </summary>
        EUROBONO_VALMER_INF = 20,
        EUROBONO_VALMER_SUP = 59,
        EMBI_INTERNO_INF = 16,
        EMBI_INTERNO_SUP = 16,
        JPM_INTERNO3_INF = 112,
        JPM_INTERNO3_SUP = 112,
        BONOS_PIPSA_INF = 119,
        BONOS_PIPSA_SUP = 119,
        CRIPTOPROF_POSTURAS_ALL_INF = 134,
        CRIPTOPROF_POSTURAS_ALL_SUP = 134,
        /// <summary>
        /// 32779 and 32780 do not fit in a byte but do fit the ushort TipoMercado fields. Several
        /// bounds share a value, so converting such a number back to a name may return either
        /// member.
        /// </summary>
        PROF_POSTURAS_ALL_TIPO_MERCADO_INF = 32779,
        PROF_POSTURAS_ALL_TIPO_MERCADO_SUP = 32779,
        PROF_POSTURAS_ALL_TIPO_VALOR_INF = 120,
        PROF_POSTURAS_ALL_TIPO_VALOR_SUP = 120,
        PROF_POSTURAS_CONS_10_TIPO_MERCADO_ALL_INF = 32780,
        PROF_POSTURAS_CONS_10_TIPO_MERCADO_ALL_SUP = 32780,
        PROF_POSTURAS_CONS_10_TIPO_VALOR_ALL_INF = 120,
        PROF_POSTURAS_CONS_10_TIPO_VALOR_ALL_SUP = 120,
        HECHO_DEUDA_INF = 310,
        HECHO_DEUDA_SUP = 490
    }
}
