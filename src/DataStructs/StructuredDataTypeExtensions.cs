/*
 * Translates the numeric data type code carried by a packet into a StructuredDataType value
 * through a switch. Codes without a case give NONE, and codes from a fixed list are also logged in
 * red when they reach that default. StructuredData.getStructuredDataTypeEnum(int) calls this on a
 * TickReloj value only as a way to reach the extension method.
 */
using System;
using System.Linq;

namespace Parser.DTO.DataStructs
{
    public static class StructuredDataTypeExtensions
    {
        /// <summary>
        /// The receiver is never read; only dataType decides the result, so any enum value works as
        /// the receiver.
        /// </summary>
        public static StructuredDataType getStructuredDataTypeEnum(this StructuredDataType structuredDataType, int dataType)
        {
            StructuredDataType structuredData;
            switch (dataType)
            {
                case 17:
                    structuredData = StructuredDataType.TickReloj;
                    break;
                case 0:
                    structuredData = StructuredDataType.TORRIRIAHechoMercadoCapitales;
                    break;
                case 4:
                    structuredData = StructuredDataType.TORRIRIAPosturasMercadoCapitales;
                    break;
                case 124:
                    structuredData = StructuredDataType.TORRIRIAProfPosturas10;
                    break;
                case 127:
                    structuredData = StructuredDataType.TORRIRIAProfPosturas20;
                    break;
                case 129:
                    structuredData = StructuredDataType.BIVAHecho;
                    break;
                case 130:
                    structuredData = StructuredDataType.BIVAPostura;
                    break;
                case 135:
                    structuredData = StructuredDataType.IntegradoHechoMercadoCapitales;
                    break;
                case 136:
                    structuredData = StructuredDataType.IntegradoPosturaMercadoCapitales;
                    break;
                case 137:
                    structuredData = StructuredDataType.IntegradoProfPosturas10;
                    break;

                case 64:
                    structuredData = StructuredDataType.TORRIRIAIndiceSectorial;
                    break;
                case 46:
                    structuredData = StructuredDataType.TORRIRIAIndiceIPC;
                    break;
                case 132:
                    structuredData = StructuredDataType.CriptoHecho;
                    break;
                case 133:
                    structuredData = StructuredDataType.CriptoLastPostura;
                    break;
                case 134:
                    structuredData = StructuredDataType.CriptoProfPosturas;
                    break;

                case 54:
                    structuredData = StructuredDataType.Elementos;
                    break;

                case 52:
                    structuredData = StructuredDataType.AccionesUSA;
                    break;

                case 112:
                    structuredData = StructuredDataType.EncabezadoNoticias;
                    break;
                case 121:
                    structuredData = StructuredDataType.ValoresConMasCambios;
                    break;
                case 43:
                    structuredData = StructuredDataType.Dolar;
                    break;
                case 45:
                    structuredData = StructuredDataType.Paginas;
                    break;
                case 123:
                    structuredData = StructuredDataType.Noticias;
                    break;
                case 53:
                    structuredData = StructuredDataType.Alarmas;
                    break;
                // Any code without a case returns NONE, including negative ones.
                default:
                    structuredData = StructuredDataType.NONE;
                    // Codes in this list that also have a case above (0, 4, 43, 46, 52, 53, 54,
                    // 112, 121, 123) never reach here. So only 3, 7, 8, 24, 35, 36, 42, 48, 51, 55
                    // and 58 are logged. A code outside the list, such as 200, returns NONE with
                    // no log line. The array is rebuilt and scanned linearly each time this branch
                    // runs.
                    int[] knownDataTypesList = { 0, 3, 4, 7, 8, 24, 35, 36, 42, 43, 46, 48, 51, 53, 54, 55, 58, 112, 121, 123, 52 };
                    if (knownDataTypesList.Contains(dataType))
                        Utils.LSAdapterLoggerByDate.Instance.log("datatype: " + dataType, ConsoleColor.Red);
                    break;
            }
            return structuredData;
        }
    }
}
