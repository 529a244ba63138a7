/*
 * Turns one parsed feed record into a flat Hashtable of named values, most of them strings. The
 * class wraps another StructuredData object and passes the type, header-size, clone and parse
 * calls on to it. In convertStructuredDataToDictionary it switches on the wrapped record's type
 * enum, casts the record to the matching concrete type and writes its fields under fixed keys,
 * with TipoPaquete, UniqueKey and Muestra set by each case. Static helpers turn packed digit
 * strings into clock text, and some cases also write trace lines or news logs. Two static fields,
 * shared by all instances, keep a per-day count of news and clock keys, and the TickReloj case
 * clears that count when the day of the month changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Parser.DTO
{
    /// <summary>
    /// Decorator over a StructuredData. It inherits the base type, so callers can pass it anywhere
    /// a record is expected, while type queries, parsing and cloning go to the instance held in
    /// structuredData. The conversion switch reads record fields only from that wrapped object.
    /// </summary>
    public class MelrovoStructuredDataDecorator : DataStructs.StructuredData
    {
        /// <summary>
        /// The wrapped record. Each switch case casts it to the concrete type that matches its type
        /// enum, so the object must really be of that type. A mismatch throws InvalidCastException,
        /// which the conversion's catch logs. When the field is null the switch is skipped, but the
        /// statistics calls after the try still read it.
        /// </summary>
        public DataStructs.StructuredData structuredData;
        /// <summary>
        /// Clone copies this into a separate string object, so the clone and the original each hold
        /// their own instance.
        /// </summary>
        public string itemName = "";
        /// <summary>
        /// Created empty the first time a Noticias record is converted on this instance. Because
        /// Clone starts from a memberwise copy, a clone points at the same DataTable as its
        /// original.
        /// </summary>
        public DataTable Casas = null;
        /// <summary>
        /// Day of the month taken when the class is first initialised. The TickReloj case compares
        /// it with the current day and, on a change, stores the new day and clears newsDict. Being
        /// static, it is one value for every instance. Only the day number is kept, so two dates a
        /// month apart that share a day number count as the same day.
        /// </summary>
        static int today = DateTime.Now.Day;
        /// <summary>
        /// Daily counts of logged keys, shared by every instance. logNews adds to it and writes it
        /// out, and the TickReloj case replaces it with an empty dictionary when the day changes.
        /// </summary>
        static Dictionary<string, int> newsDict = new Dictionary<string, int>();
        /// <summary>
        /// Only stores the reference it is given. Nothing is copied or checked, so later changes to
        /// the passed object show through this decorator, and a null here is found only when the
        /// record is used.
        /// </summary>
        public MelrovoStructuredDataDecorator(DataStructs.StructuredData data)
        {
            this.structuredData = data;
        }

        /// <summary>
        /// Returns a copy whose wrapped record is a clone of its own, so filling or changing the
        /// copy's record leaves the original untouched.
        /// </summary>
        public override DataStructs.StructuredData Clone()
        {
            // MemberwiseClone copies every field as it stands, including the Casas reference. The
            // next two lines replace the two fields that must not be shared.
            MelrovoStructuredDataDecorator myClone = this.MemberwiseClone() as MelrovoStructuredDataDecorator;

            try
            {
                // string.Copy throws on a null itemName. In that case control jumps to the catch
                // before structuredData is cloned, and the returned copy still shares the
                // original's wrapped record.
                myClone.itemName = string.Copy(this.itemName);                                      //STRING

                // The deep copy is left to the wrapped record's own Clone, whatever concrete type
                // it has.
                myClone.structuredData = this.structuredData.Clone();
            }
            catch (Exception e)
            {
                // A failure is written to the log three times (message, inner exception, stack
                // trace) and then sent to Sentry. The method still returns the partly built clone
                // instead of throwing.
                DateTime localDate = DateTime.Now;
                string msgErr = "\n[" + localDate.ToShortDateString() + " " + localDate.ToShortTimeString();
                msgErr += "] Error on MelrovoStructuredDataDecorator.cs:Clone ";
                Utils.LSAdapterLoggerByDate.Instance.log(msgErr + e.Message, ConsoleColor.DarkYellow);
                Utils.LSAdapterLoggerByDate.Instance.log(msgErr + e.InnerException?.ToString(), ConsoleColor.DarkYellow);
                Utils.LSAdapterLoggerByDate.Instance.log(msgErr + e.StackTrace, ConsoleColor.DarkYellow);
                Sentry.SentrySdk.CaptureException(e);
            }

            return myClone;
        }

        /// <summary>
        /// Adds one to the day's count for record, then rewrites the whole count table as indented
        /// JSON to News-yyyy-MM-dd.json in the Logs folder next to the entry executable. Example:
        /// three calls with "TickReloj" and one with "N.5" leave a file holding TickReloj 3 and N.5
        /// 1. The file is replaced, not appended to, on every call.
        /// </summary>
        public void logNews(string record)
        {
            int count;
            // The first time a key is seen it starts at 0, so the shared increment below brings it
            // to 1. A key already present goes straight to the increment.
            if (!newsDict.TryGetValue(record, out count))
            {
                newsDict[record] = 0;
            }
            newsDict[record] += 1;

            // CodeBase gives the entry assembly's location as a URI, and LocalPath turns it into a
            // file path so that the folder can be taken from it. The log therefore goes beside the
            // executable, not into the current working directory.
            var path = new Uri(Assembly.GetEntryAssembly().CodeBase).LocalPath;
            var exeFolder = Path.GetDirectoryName(path);
            // The file name follows the local clock's date, so a new file starts after local
            // midnight. The counts inside it are reset only when a TickReloj record sees that the
            // day has changed.
            var fileName = "News-"+DateTime.Now.ToString("yyyy-MM-dd")+".json";
            // File.CreateText truncates an existing file, so the file always holds the latest full
            // snapshot. The Logs folder must already exist. If it does not, the call throws and
            // the exception goes back to the caller.
            using (StreamWriter StreamWriterPath = File.CreateText(exeFolder + "/Logs/" + fileName))      //Create and open file. Using... will close it at end.
            {
                // The whole dictionary is serialised each time, which keeps the file a single JSON
                // object rather than a series of fragments.
                var jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(newsDict, Newtonsoft.Json.Formatting.Indented);
                StreamWriterPath.Write(jsonString);
            }
        }

        /// <summary>
        /// Builds the flat field table for the wrapped record. A Timestamp is written first. Then
        /// the case for the record's type enum casts the record and writes its fields: most as
        /// strings, some, such as Movimiento in the BIVA and TORRIRIA trade cases, as char. Any
        /// exception inside the switch is logged and reported, and the keys already written are
        /// returned. After the try, byte and packet counts are added to Statistics under the
        /// TipoPaquete name.
        /// </summary>
        public IDictionary convertStructuredDataToDictionary()
        {
            // Keys are strings and values are objects. Reading a key that was never set returns
            // null, and enumerating the table does not follow insertion order, which matters for
            // the trace output.
            IDictionary ResultTable = new Hashtable();

            // Used by the posture cases and the US stock case to hold the spread. They stay at 0
            // when either price is 0, so the spread fields then read as zero in their format, for
            // example "0.00" and "0.0000".
            double nDifPrecio = 0;
            double nDifPrecioPorcent = 0;

            try
            {
                if (this.structuredData != null)
                {
                    // The invariant culture and a fixed pattern give text such as "14:05:09.123"
                    // whatever the machine's locale is.
                    ResultTable["Timestamp"] = DateTime.Now.ToString("HH:mm:ss.fff", CultureInfo.InvariantCulture);

                    // The wrapped record's type enum chooses the case. Each case then casts to the
                    // concrete type it expects, so the enum and the object's real type must agree.
                    switch (this.structuredData.getStructuredDataTypeEnum())
                    {
                        case DataStructs.StructuredDataType.BIVAHecho:
                            DataStructs.HechoMercadoBIVA oBIVAHecho = (DataStructs.HechoMercadoBIVA)this.structuredData;

                            ResultTable["TipoPaquete"] = "BIVAHecho";

                            // Mvto_127 becomes a single char and is stored as a char, not a
                            // string. The checks below compare its ToString text with "A" and "C".
                            ResultTable["Movimiento"] = System.Convert.ToChar(oBIVAHecho.Mvto_127);        
                            
                            // Key pattern is market.type.exchange.issuer-series, with null padding
                            // removed from the issuer bytes. Example: 1, 3, 0 and "ABC" give
                            // "1.3.0.ABC".
                            ResultTable["UniqueKey"] = (oBIVAHecho.TipoMercado_0.ToString()              //USHORT
                                                    + "." + oBIVAHecho.TipoValor_2.ToString()           //USHORT
                                                    + "." + oBIVAHecho.Bolsa_17.ToString()              //USHORT
                                                    + "." + Utils.Util.removeNullFromString(Utils.Util.getASCIIStringFromByteArray(oBIVAHecho.EmisoraSerie_19)));    //CHAR[16] 

                            // Muestra is a fixed code for each packet type. It is set before the
                            // movement check, so discarded records carry it as well.
                            ResultTable["Muestra"] = "129";
                            
                            // Only movements A and C are published in full. Any other value keeps
                            // the record but prefixes the key with "BIVA.Descartado" and no
                            // separating dot, for example "BIVA.Descartado1.3.0.ABC". Every field
                            // below is then skipped, and the table holds only Timestamp,
                            // TipoPaquete, Movimiento, UniqueKey and Muestra.
                            if (ResultTable["Movimiento"].ToString() != "A" && ResultTable["Movimiento"].ToString() != "C")
                            {
                                ResultTable["UniqueKey"] = "BIVA.Descartado" + ResultTable["UniqueKey"];
                            }
                            else
                            {
                                // From here on the record's own fields are published. Market, type
                                // and exchange appear both inside the key and as separate fields.
                                ResultTable["TipoMercado"] = oBIVAHecho.TipoMercado_0.ToString();                                                    //USHORT
                                ResultTable["TipoValor"] = oBIVAHecho.TipoValor_2.ToString();                                                        //USHORT
                                // TrimEnd drops the trailing spaces left in the fixed
                                // four-character field once nulls are removed.
                                ResultTable["TipoValorStr"] = Utils.Util.removeNullFromString(Utils.Util.getASCIIStringFromByteArray(oBIVAHecho.TipoValorStr_4)).TrimEnd();  //CHAR[4]

                                ResultTable["Bolsa"] = oBIVAHecho.Bolsa_17.ToString();                                                               //USHORT
                                ResultTable["EmisoraSerie"] = Utils.Util.removeNullFromString(Utils.Util.getASCIIStringFromByteArray(oBIVAHecho.EmisoraSerie_19));   //CHAR[16] 
  
                                ResultTable["FolioAccion"] = oBIVAHecho.FolioAccion_35.ToString();                                                   //ULONG;
                                ResultTable["FolioCID"] = oBIVAHecho.FolioCID_39.ToString();                                                         //ULONG 
                                ResultTable["FolioBIVA"] = oBIVAHecho.FolioBIVA_43.ToString();                                                       //ULONG 
  
                                ResultTable["Fecha"] = oBIVAHecho.Fecha_47.ToString();                                                               //USHORT
                                // Times longer than four digits have their last four characters
                                // cut off before formatting. Example: 14301599 becomes "1430" and
                                // then "14:30". 930 goes straight to GetHourMinute and gives
                                // "09:30".
                                if (oBIVAHecho.Hora_49.ToString().Length > 4)
                                {
                                    ResultTable["Hora"] = GetHourMinute(oBIVAHecho.Hora_49.ToString().Remove(oBIVAHecho.Hora_49.ToString().Length - 4));  //UINT (se le quitan las centesimas)
                                }
                                else
                                {
                                    ResultTable["Hora"] = GetHourMinute(oBIVAHecho.Hora_49.ToString());                                              //UINT
                                }
                                // StatUpdate is read as text. Only an exact "A", after nulls are
                                // removed, takes the first branch below.
                                ResultTable["StatUpdate"] = Utils.Util.removeNullFromString(Utils.Util.getASCIIStringFromByteArray(oBIVAHecho.StatUpdate_166)); //CHAR[16] 

                                if (ResultTable["StatUpdate"].ToString() == "A")
                                {
                                    ResultTable["PicoLote"] = "L";
                                    ResultTable["Graficar"] = "1";
                                }
                                else
                                {
                                    ResultTable["PicoLote"] = "P";
                                    ResultTable["Graficar"] = "0";
                                }

                                // Every numeric field passes an explicit en-US culture, so the
                                // output always uses "," for thousands and "." for decimals.
                                // Example: 1234.5 with "N2" gives "1,234.50".
                                ResultTable["PrecioUltimo"] = oBIVAHecho.PrecioUltimo_167.ToString("N2", new CultureInfo("en-US"));          //USHORT
                                // The grouping-only pattern gives whole numbers with en-US commas.
                                // Example: 12500 becomes "12,500", with no decimals.
                                ResultTable["VolumenUltimo"] = oBIVAHecho.VolumenUltimo_175.ToString("#,##0", new CultureInfo("en-US"));     //UINT
                                ResultTable["ImporteUltimo"] = oBIVAHecho.ImporteUltimo_183.ToString("N2", new CultureInfo("en-US"));        //DOUBLE

                                ResultTable["FechaUltimo"] = oBIVAHecho.FechaUltimo_191.ToString();                                          //USHORT
                                // The same raw time goes through GetHourFull twice, once without
                                // the hundredths and once with them. Example: 14301599 gives
                                // "14:30:15" for HoraUltimo and "14:30:15.99" for HoraUltimoCS.
                                ResultTable["HoraUltimo"] = GetHourFull(oBIVAHecho.HoraUltimo_193.ToString(), false);                        //UINT
                                ResultTable["HoraUltimoCS"] = GetHourFull(oBIVAHecho.HoraUltimo_193.ToString(), true);                       //UINT

                                // Format "D" writes the plain integer with no separators, for
                                // example "1234".
                                ResultTable["Comprador"] = oBIVAHecho.Comprador_195.ToString("D", new CultureInfo("en-US"));                 //ULONG
                                ResultTable["Vendedor"] = oBIVAHecho.Vendedor_197.ToString("D", new CultureInfo("en-US"));                   //ULONG

                                // In this packet type HoraCompleta holds the same hh:mm:ss text as
                                // HoraUltimo.
                                ResultTable["HoraCompleta"] = ResultTable["HoraUltimo"];

                                ResultTable["PrecioApertura"] = oBIVAHecho.PrecioApertura_53.ToString("N2", new CultureInfo("en-US"));         //FLOAT

                                ResultTable["Precio"] = oBIVAHecho.Precio_61.ToString("N2", new CultureInfo("en-US"));                         //FLOAT
                                // PrecioAcc keeps six decimals of the same price that Precio
                                // rounds to two. Example: 12.345678 gives "12.35" and "12.345678".
                                ResultTable["PrecioAcc"] = oBIVAHecho.Precio_61.ToString("N6", new CultureInfo("en-US"));                     //FLOAT

                                double nPrecio;
                                double nPrecioUHA;
                                double nVariacionUnitaria;
                                double nVarPorcentual;

                                nPrecio = oBIVAHecho.Precio_61;
                                nPrecioUHA = oBIVAHecho.PrecioUHA_85;

                                // The unit change is the price minus PrecioUHA, and the percentage
                                // divides that change by PrecioUHA. Example: 10.50 against 10.00
                                // gives 0.50 and 5.00 percent.
                                nVariacionUnitaria = nPrecio - nPrecioUHA;

                                // Equal prices go straight to 0, which also covers both being 0. A
                                // PrecioUHA of 0 with a non-zero price divides by zero in double
                                // arithmetic and yields infinity.
                                if (nPrecio == nPrecioUHA)
                                {
                                    nVarPorcentual = 0.0F;
                                }
                                else
                                {
                                    // The result is narrowed to float before it is stored back in
                                    // a double, so it keeps only float precision, about seven
                                    // significant digits.
                                    nVarPorcentual = (float)(nVariacionUnitaria * 100.0 / (nPrecioUHA * 1.0));
                                }

                                
                                ResultTable["VariacionUnitaria"] = nVariacionUnitaria.ToString("N2", new CultureInfo("en-US"));               //FLOAT
                                ResultTable["VariacionPorcentual"] = nVarPorcentual.ToString("N2", new CultureInfo("en-US"));                 //FLOAT
                                ResultTable["VariacionPorcentualAcc"] = nVarPorcentual.ToString("N6", new CultureInfo("en-US"));             //FLOAT

                                // Volumen, Importe and the totals use plain ToString in the
                                // current culture, unlike the en-US formatted prices around them.
                                ResultTable["Volumen"] = oBIVAHecho.Volumen_69.ToString();                                                   //ULONG
                                ResultTable["Importe"] = oBIVAHecho.Importe_77.ToString();                                                   //DOUBLE

                                ResultTable["PrecioUHA"] = oBIVAHecho.PrecioUHA_85.ToString("N2", new CultureInfo("en-US"));                   //FLOAT
                                ResultTable["FechaPrecioUHA"] = oBIVAHecho.FechaPrecioUHA_93.ToString();                                     //USHORT

                                ResultTable["PrecioMax12m"] = oBIVAHecho.PrecioMax12m_95.ToString("N2", new CultureInfo("en-US"));            //FLOAT
                                ResultTable["PrecioMin12m"] = oBIVAHecho.PrecioMin12m_103.ToString("N2", new CultureInfo("en-US"));           //FLOAT
                                ResultTable["PrecioMaxDia"] = oBIVAHecho.PrecioMaxDia_111.ToString("N2", new CultureInfo("en-US"));           //FLOAT
                                ResultTable["PrecioMinDia"] = oBIVAHecho.PrecioMinDia_119.ToString("N2", new CultureInfo("en-US"));           //FLOAT

                                ResultTable["VolumenTotal"] = oBIVAHecho.VolumenTotal_129.ToString();                                        //ULONG
                                ResultTable["ImporteTotal"] = oBIVAHecho.ImporteTotal_137.ToString();                                        //DOUBLE
                                ResultTable["NumOperaciones"] = oBIVAHecho.NumOperaciones_145.ToString();                                    //ULONG

                                ResultTable["FechaCaducidad"] = oBIVAHecho.FechaCaducidad_149.ToString();                                    //USHORT

                                ResultTable["Printable"] = Utils.Util.removeNullFromString(Utils.Util.getASCIIStringFromByteArray(oBIVAHecho.Printable_151));          //CHAR[1] 
                                ResultTable["TradeIndicator"] = Utils.Util.removeNullFromString(Utils.Util.getASCIIStringFromByteArray(oBIVAHecho.TradeIndicator_152)); //CHAR[1]

                                ResultTable["Isin"] = Utils.Util.removeNullFromString(Utils.Util.getASCIIStringFromByteArray(oBIVAHecho.Isin_153));                     //CHAR[12]

                                // Graficar is forced to "1" here and replaces the StatUpdate-based
                                // value set earlier.
                                ResultTable["Graficar"] = "1";
                                // Tracing needs the BIVA and Hechos switches on and a trace symbol
                                // set. The symbol then matches either through the wildcard
                                // "*.*.*.*" or by containing this record's full key. LogParser is
                                // added before logging, so it shows in the trace line and stays in
                                // the returned table.
                                if (Parser.DataFeed.DataParser.bTrace_BIVA && Parser.DataFeed.DataParser.bTrace_Hechos && Parser.DataFeed.DataParser.strTraceSymbol != null && (Parser.DataFeed.DataParser.strTraceSymbol.Contains("*.*.*.*") || Parser.DataFeed.DataParser.strTraceSymbol.Contains(ResultTable["UniqueKey"].ToString())))
                                {
                                    ResultTable["LogParser"] = "1";
                                    LogDataPacket(ResultTable, ConsoleColor.DarkGray);
                                }
                            }
                            
                            break;
                        case DataStructs.StructuredDataType.BIVAPostura:
                            DataStructs.PosturasMercadosBIVA oBIVAPostura = (DataStructs.PosturasMercadosBIVA)this.structuredData;

                            ResultTable["TipoPaquete"] = "BIVAPostura";
                            
                            // Posture keys put a "P." prefix in front of the same
                            // market.type.exchange.symbol pattern, using the already decoded
                            // Descripcion string. Example: "P.1.3.0.ABC".
                            ResultTable["UniqueKey"] = "P." + oBIVAPostura.TipoMercado_0.ToString()              //USHORT
                                                        + "." + oBIVAPostura.TipoValor_2.ToString()             //USHORT
                                                        + "." + oBIVAPostura.Bolsa_4.ToString()                 //USHORT
                                                        + "." + oBIVAPostura.Descripcion;                       //CHAR[20]

                            ResultTable["EmisoraSerie"] = oBIVAPostura.Descripcion;                             //CHAR[20]
                            
                            ResultTable["Muestra"] = "130";
                            // The posture time goes through GetHourFull without hundredths.
                            // Example: 14301599 becomes "14:30:15".
                            ResultTable["Hora"] = GetHourFull(oBIVAPostura.Hora_28.ToString(), false);          //UINT
                            ResultTable["Fecha"] = oBIVAPostura.Fecha_26.ToString();                            //USHORT
                            
                            // The volumes here use "#,##0" in the current culture, while the
                            // prices next to them use en-US. On a machine whose culture groups
                            // digits with another symbol, the two kinds of field will differ.
                            ResultTable["VolVentaPostura"] = oBIVAPostura.VolumenVenta_56.ToString("#,##0");   //ULONG
                            ResultTable["VentaPostura"] = oBIVAPostura.PrecioVenta_48.ToString("N2", new CultureInfo("en-US"));     //FLOAT

                            ResultTable["VolCompraPostura"] = oBIVAPostura.VolumenCompra_40.ToString("#,##0");                  //ULONG
                            ResultTable["CompraPostura"] = oBIVAPostura.PrecioCompra_32.ToString("N2", new CultureInfo("en-US"));    //FLOAT

                            // The spread is worked out only when both sides have a price. A zero
                            // on either side leaves both values at their starting 0. Example: sell
                            // 10.10 and buy 10.00 give Spread "0.10" and SpreadPorcentaje
                            // "1.0000".
                            if (oBIVAPostura.PrecioVenta_48 != 0 && oBIVAPostura.PrecioCompra_32 != 0)
                            {
                                nDifPrecio = oBIVAPostura.PrecioVenta_48 - oBIVAPostura.PrecioCompra_32;

                                // The percentage comes from the price ratio, 100 × (sell ÷ buy −
                                // 1), so it is the sell side's premium over the buy side.
                                nDifPrecioPorcent = 100 * ((oBIVAPostura.PrecioVenta_48 / oBIVAPostura.PrecioCompra_32) - 1);
                            }
                            ResultTable["Spread"] = nDifPrecio.ToString("N2", new CultureInfo("en-US"));                        //FLOAT
                            ResultTable["SpreadPorcentaje"] = nDifPrecioPorcent.ToString("N4", new CultureInfo("en-US"));       //FLOAT

                            // This trace has no wildcard check. Substring(2) strips "P.", so the
                            // trace symbol must contain the bare market.type.exchange.symbol part.
                            if (Parser.DataFeed.DataParser.bTrace_BIVA && Parser.DataFeed.DataParser.bTrace_Posturas && Parser.DataFeed.DataParser.strTraceSymbol != null && Parser.DataFeed.DataParser.strTraceSymbol.Contains(ResultTable["UniqueKey"].ToString().Substring(2)))
                            {
                                ResultTable["LogParser"] = "1";
                                LogDataPacket(ResultTable, ConsoleColor.Gray);
                            }
                            
                            break;
                        case DataStructs.StructuredDataType.IntegradoHechoMercadoCapitales:
                            DataStructs.HechoMercadoIntegrado oIntegradoHecho = (DataStructs.HechoMercadoIntegrado)this.structuredData;

                            ResultTable["TipoPaquete"] = "IntegradoHecho";

                            // Each number is written with "D" in en-US, which gives plain digits.
                            // The symbol comes from the issuer bytes with nulls removed.
                            ResultTable["UniqueKey"] = oIntegradoHecho.TipoMercado_0.ToString("D", new CultureInfo("en-US"))      //USHORT
                                                        + "." + oIntegradoHecho.TipoValor_2.ToString("D", new CultureInfo("en-US"))     //USHORT
                                                        + "." + oIntegradoHecho.Bolsa_17.ToString("D", new CultureInfo("en-US"))        //USHORT
                                                        + "." + Utils.Util.removeNullFromString(Utils.Util.getASCIIStringFromByteArray(oIntegradoHecho.EmisoraSerie_19));    //CHAR[32]

                            

                            ResultTable["Muestra"] = "135";
                            ResultTable["TipoValor"] = oIntegradoHecho.TipoValor_2.ToString("D", new CultureInfo("en-US")); //USHORT

                            // Descripcion holds the same cleaned text that ends the key.
                            ResultTable["Descripcion"] = Utils.Util.removeNullFromString(Utils.Util.getASCIIStringFromByteArray(oIntegradoHecho.EmisoraSerie_19));

                            // Here Movimiento is read from a text field and stored as a string,
                            // not as a char as in the BIVA trade case.
                            ResultTable["Movimiento"] = Utils.Util.removeNullFromString(Utils.Util.getASCIIStringFromByteArray(oIntegradoHecho.Movto_123));        //CHAR[2] 

                            // Movements other than A and C get the prefix "Integrado.Descartado.",
                            // with a trailing dot, and skip every field that follows.
                            if (ResultTable["Movimiento"].ToString() != "A" && ResultTable["Movimiento"].ToString() != "C")
                            {
                                ResultTable["UniqueKey"] = "Integrado.Descartado." + ResultTable["UniqueKey"];
                            }
                            else
                            {
                                ResultTable["Comprador"] = oIntegradoHecho.Comprador_35.ToString("D", new CultureInfo("en-US"));     //UINT
                                ResultTable["Vendedor"] = oIntegradoHecho.Vendedor_37.ToString("D", new CultureInfo("en-US"));       //UINT

                                //The USHORT type represents an unsigned 2-byte integer.The value field holds a number ranging between 0 and 65,535.The USHORT type is exactly the same as the WORD type.
                                ushort nFecha = oIntegradoHecho.Fecha_47;

                                ResultTable["Fecha"] = nFecha.ToString();                                                                               //USHORT
                                // Hora and HoraUltimo both go through GetHourFull without
                                // hundredths. HoraCompleta then copies Hora, whereas the BIVA
                                // trade case copies HoraUltimo.
                                ResultTable["Hora"] = GetHourFull(oIntegradoHecho.Hora_49.ToString());                                               //UINT

                                ResultTable["HoraUltimo"] = GetHourFull(oIntegradoHecho.HoraUltimo_212.ToString());                                  //UINT

                                ResultTable["HoraCompleta"] = ResultTable["Hora"];

                                ResultTable["FechaUltimo"] = oIntegradoHecho.FechaUltimo_210.ToString();                                        //USHORT

                                ResultTable["Volumen"] = oIntegradoHecho.Volumen_69.ToString("#,##0", new CultureInfo("en-US"));                //UINT
                                // Importe is printed with two en-US decimals here, while Volumen
                                // gets grouping and no decimals.
                                ResultTable["Importe"] = oIntegradoHecho.Importe_73.ToString("N2", new CultureInfo("en-US"));                   //DOUBLE

                                double nPrecio;
                                double nPrecioUHA;
                                double nVariacionUnitaria;
                                double nVarPorcentual;
                                nPrecio = oIntegradoHecho.Precio_61;
                                nPrecioUHA = oIntegradoHecho.PrecioUHA_81;

                                // Same change and percentage rule as the BIVA trade case. Example:
                                // 20.50 against 20.00 gives 0.50 and 2.5 percent.
                                nVariacionUnitaria = nPrecio - nPrecioUHA;

                                if (nPrecio == nPrecioUHA)
                                {
                                    nVarPorcentual = 0.0F;
                                }
                                else
                                {
                                    nVarPorcentual = (float)(nVariacionUnitaria * 100.0 / (nPrecioUHA * 1.0));
                                }

                                double nPPP;
                                double nPrecioPromedioPonderado;

                                // Example: PPP 0 with Precio 20.5 gives ValorActualPPP "20.50",
                                // and PPP 21.25 gives "21.25". A negative PPP also falls back to
                                // the price, because the test is strictly greater than zero.
                                nPPP = oIntegradoHecho.PPP_178;

                                if (nPPP > 0)          //si el campo PPP llego en 0, quiere decir que el campo no tiene valor y no se edita, así que se da el valor de Precio
                                {
                                    nPrecioPromedioPonderado = nPPP;
                                }
                                else
                                {
                                    nPrecioPromedioPonderado = nPrecio;
                                }

                                ResultTable["ValorActualPPP"] = nPrecioPromedioPonderado.ToString("N2", new CultureInfo("en-US"));               //UINT

                                ResultTable["Precio"] = nPrecio.ToString("N2", new CultureInfo("en-US"));                                        //UINT
                                ResultTable["PrecioAcc"] = nPrecio.ToString("N6", new CultureInfo("en-US"));                                    //UINT
                                // Unlike the BIVA case, PrecioUHA and the unit variation get six
                                // decimals here, and VariacionPorcentual has the same text as
                                // VariacionPorcentualAcc.
                                ResultTable["PrecioUHA"] = nPrecioUHA.ToString("N6", new CultureInfo("en-US"));                                 //UINT

                                ResultTable["VariacionUnitaria"] = nVariacionUnitaria.ToString("N6", new CultureInfo("en-US"));                 //UINT
                                ResultTable["VariacionPorcentual"] = nVarPorcentual.ToString("N6", new CultureInfo("en-US"));                   //UINT
                                ResultTable["VariacionPorcentualAcc"] = nVarPorcentual.ToString("N6", new CultureInfo("en-US"));                //UINT

                                ResultTable["VolumenTotal"] = oIntegradoHecho.VolumenTotal_124.ToString("#,##0", new CultureInfo("en-US"));      //UINT
                                ResultTable["ImporteTotal"] = oIntegradoHecho.ImporteTotal_132.ToString("N2", new CultureInfo("en-US"));        //DOUBLE

                                ResultTable["PrecioMaxDia"] = oIntegradoHecho.PrecioMaxDia_107.ToString("N2", new CultureInfo("en-US"));         //FLOAT
                                ResultTable["PrecioMinDia"] = oIntegradoHecho.PrecioMinDia_115.ToString("N2", new CultureInfo("en-US"));         //FLOAT

                                // "N2" adds separators and two decimals to a count. Example: 1200
                                // gives "1,200.00".
                                ResultTable["NumOperaciones"] = oIntegradoHecho.NumOperaciones_140.ToString("N2", new CultureInfo("en-US"));     //ULONG

                                ResultTable["PrecioApertura"] = oIntegradoHecho.PrecioApertura_53.ToString("N2", new CultureInfo("en-US"));      //FLOAT

                                ResultTable["PrecioMax12m"] = oIntegradoHecho.PrecioMax12m_91.ToString("N2", new CultureInfo("en-US"));          //FLOAT
                                ResultTable["PrecioMin12m"] = oIntegradoHecho.PrecioMin12m_99.ToString("N2", new CultureInfo("en-US"));          //FLOAT

                                ResultTable["PicoLote"] = Utils.Util.removeNullFromString(Utils.Util.getASCIIStringFromByteArray(oIntegradoHecho.PicoLote_189));
                                
                                ResultTable["PicoLote"] = ResultTable["PicoLote"].ToString().Trim();        //Viene un caracter vailado con ACII 32

                                // A PicoLote that trims to nothing defaults to "L".
                                if (ResultTable["PicoLote"].ToString() == "") ResultTable["PicoLote"] = "L";

                                // Graficar and FuenteUltimo compare the first byte of their fields
                                // with the number 1, not the character '1'. Any other byte gives
                                // Graficar "0" and FuenteUltimo "2".
                                if (oIntegradoHecho.Grafica_216[0] == 1) ResultTable["Graficar"] = "1"; else ResultTable["Graficar"] = "0";
                                if (oIntegradoHecho.FuenteUltimo_217[0] == 1) ResultTable["FuenteUltimo"] = "1"; else ResultTable["FuenteUltimo"] = "2";

                                if (ResultTable["Movimiento"].ToString() == "C")
                                {
                                    ResultTable["Graficar"] = "1";  //Para que checa una cancelacion inserte el mismo hecho
                                }

                                // Same trace rule as the BIVA trade case, but gated by the Integ
                                // switch instead of the BIVA one.
                                if (Parser.DataFeed.DataParser.bTrace_Integ && Parser.DataFeed.DataParser.bTrace_Hechos && Parser.DataFeed.DataParser.strTraceSymbol != null && (Parser.DataFeed.DataParser.strTraceSymbol.Contains("*.*.*.*") || Parser.DataFeed.DataParser.strTraceSymbol.Contains(ResultTable["UniqueKey"].ToString())))
                                {
                                    ResultTable["LogParser"] = "1";
                                    LogDataPacket(ResultTable, ConsoleColor.DarkGreen);
                                }
                            }

                            break;
                        case DataStructs.StructuredDataType.IntegradoPosturaMercadoCapitales:
                            DataStructs.PosturasMercadosIntegrado oIntegradoPostura = (DataStructs.PosturasMercadosIntegrado)this.structuredData;
                            
                            ResultTable["TipoPaquete"] = "IntegradoPostura";

                            // Same "P." key shape as the BIVA posture, but the three numbers are
                            // written with "D" in en-US.
                            ResultTable["UniqueKey"] = "P." + oIntegradoPostura.TipoMercado_0.ToString("D", new CultureInfo("en-US"))     //USHORT
                                                        + "." + oIntegradoPostura.TipoValor_2.ToString("D", new CultureInfo("en-US"))    //USHORT
                                                        + "." + oIntegradoPostura.Bolsa_4.ToString("D", new CultureInfo("en-US"))        //USHORT
                                                        + "." + oIntegradoPostura.Descripcion;                  //CHAR[20]

                            ResultTable["EmisoraSerie"] = oIntegradoPostura.Descripcion;                        //CHAR[20]

                            ResultTable["Muestra"] = "136";
                            ResultTable["Hora"] = GetHourFull(oIntegradoPostura.Hora_28.ToString(), false);     //UINT
                            ResultTable["Fecha"] = oIntegradoPostura.Fecha_26.ToString();                       //USHORT

                            // Both volume fields pass en-US explicitly here, so they keep comma
                            // grouping whatever the machine's culture.
                            ResultTable["VolVentaPostura"] = oIntegradoPostura.VolumenVenta_52.ToString("#,##0", new CultureInfo("en-US"));         //UINT
                            ResultTable["VentaPostura"] = oIntegradoPostura.PrecioVenta_44.ToString("N2", new CultureInfo("en-US"));                //FLOAT

                            ResultTable["VolCompraPostura"] = oIntegradoPostura.VolumenCompra_40.ToString("#,##0", new CultureInfo("en-US"));     //UINT
                            ResultTable["CompraPostura"] = oIntegradoPostura.PrecioCompra_32.ToString("N2", new CultureInfo("en-US"));               //FLOAT

                            // Same spread rule as the BIVA posture. Example: sell 50.50 and buy
                            // 50.00 give "0.50" and "1.0000".
                            if (oIntegradoPostura.PrecioVenta_44 != 0 && oIntegradoPostura.PrecioCompra_32 != 0)
                            {
                                nDifPrecio = oIntegradoPostura.PrecioVenta_44 - oIntegradoPostura.PrecioCompra_32;

                                nDifPrecioPorcent = 100 * ((oIntegradoPostura.PrecioVenta_44 / oIntegradoPostura.PrecioCompra_32) - 1);
                            }
                            ResultTable["Spread"] = nDifPrecio.ToString("N2", new CultureInfo("en-US"));                    //FLOAT
                            ResultTable["SpreadPorcentaje"] = nDifPrecioPorcent.ToString("N4", new CultureInfo("en-US"));   //FLOAT

                            // Unlike the BIVA posture, this trace also accepts the wildcard. Key
                            // matching still ignores the "P." prefix.
                            if (Parser.DataFeed.DataParser.bTrace_Integ && Parser.DataFeed.DataParser.bTrace_Posturas && Parser.DataFeed.DataParser.strTraceSymbol != null && (Parser.DataFeed.DataParser.strTraceSymbol.Contains("*.*.*.*") || Parser.DataFeed.DataParser.strTraceSymbol.Contains(ResultTable["UniqueKey"].ToString().Substring(2))))
                            {
                                ResultTable["LogParser"] = "1";
                                LogDataPacket(ResultTable, ConsoleColor.Gray);
                            }
                            
                            break;
                        case DataStructs.StructuredDataType.CriptoHecho:
                            DataStructs.CriptoHecho oCripto = (DataStructs.CriptoHecho)this.structuredData;
                            ResultTable["TipoPaquete"] = "CriptoHecho";

                            // The crypto trade key joins market, type and exchange with the
                            // instrument bytes decoded as ASCII. Unlike most other keys,
                            // removeNullFromString is not applied to those bytes here.
                            ResultTable["UniqueKey"] = oCripto.TipoMercado_0.ToString() //USHORT
                                                        + "." + oCripto.TipoValor_2.ToString() //USHORT
                                                        + "." + oCripto.Bolsa_4.ToString() //USHORT
                                                        + "." + Utils.Util.getASCIIStringFromByteArray(oCripto.Instrumento_6);   //CHAR[20]

                            ResultTable["Muestra"] = "132";


                            ResultTable["TipoMercado"] = oCripto.TipoMercado_0.ToString();                               //USHORT
                            ResultTable["TipoValor"] = oCripto.TipoValor_2.ToString();                                   //USHORT
                            ResultTable["Bolsa"] = oCripto.Bolsa_4.ToString();                                           //USHORT

                            // Each value is turned into decimal and printed with "#0.0#########":
                            // at least one integer digit and one decimal digit, up to ten
                            // decimals, no grouping, and the current culture's decimal sign.
                            // Example: 3 gives "3.0" and 0.25 gives "0.25".
                            ResultTable["Amount"] = System.Convert.ToDecimal(oCripto.Amount_27).ToString("#0.0#########");       //FLOAT
                            ResultTable["Fecha"] = oCripto.Fecha_43.ToString();                                          //USHORT
                            ResultTable["FechaUltimo"] = oCripto.FechaPrecioAnterior_81.ToString();                      //USHORT
                            ResultTable["High"] = System.Convert.ToDecimal(oCripto.High_57).ToString("#0.0#########");           //FLOAT
                            // Hora and the dates keep their raw numbers here. None of the time
                            // helpers used by the stock cases are applied.
                            ResultTable["Hora"] = oCripto.Hora_45.ToString();                                            //UINT
                            ResultTable["Low"] = System.Convert.ToDecimal(oCripto.Low_65).ToString("#0.0#########");             //FLOAT
                            ResultTable["Open"] = System.Convert.ToDecimal(oCripto.Open_49).ToString("#0.0#########");           //FLOAT
                            ResultTable["PrecioUHA"] = System.Convert.ToDecimal(oCripto.PrecioAnterior_73).ToString("#0.0#########");   //FLOAT
                            ResultTable["Price"] = System.Convert.ToDecimal(oCripto.Price_35).ToString("#0.0#########");        //FLOAT
                            ResultTable["BidAsk"] = oCripto.BidAsk_83.ToString();                                        //BOOL 

                            break;
                        case DataStructs.StructuredDataType.CriptoLastPostura:
                            DataStructs.CriptoLastPostura oCriptoLastPostura = (DataStructs.CriptoLastPostura)this.structuredData;
                            ResultTable["TipoPaquete"] = "CriptoPostura";

                            // The posture key is the trade key with a "P." prefix. The fields
                            // mirror the trade case but have no open, high or low.
                            ResultTable["UniqueKey"] = "P." + oCriptoLastPostura.TipoMercado_0.ToString() //USHORT
                                                        + "." + oCriptoLastPostura.TipoValor_2.ToString() //USHORT
                                                        + "." + oCriptoLastPostura.Bolsa_4.ToString() //USHORT
                                                        + "." + Utils.Util.getASCIIStringFromByteArray(oCriptoLastPostura.Instrumento_6);   //CHAR[20]

                            ResultTable["Muestra"] = "133";

                            ResultTable["TipoMercado"] = oCriptoLastPostura.TipoMercado_0.ToString();       //USHORT
                            ResultTable["TipoValor"] = oCriptoLastPostura.TipoValor_2.ToString();           //USHORT
                            ResultTable["Bolsa"] = oCriptoLastPostura.Bolsa_4.ToString();                   //USHORT

                            ResultTable["Amount"] = System.Convert.ToDecimal(oCriptoLastPostura.Amount_37).ToString("#0.0#########");      //FLOAT
                            ResultTable["Fecha"] = oCriptoLastPostura.Fecha_45.ToString();                  //USHORT
                            ResultTable["Hora"] = oCriptoLastPostura.Hora_47.ToString();                    //UINT
                            ResultTable["Price"] = System.Convert.ToDecimal(oCriptoLastPostura.Price_29).ToString("#0.0#########");       //FLOAT
                            ResultTable["BidAsk"] = oCriptoLastPostura.BidAsk_27.ToString();                //BOOL
                            break;
                        case DataStructs.StructuredDataType.CriptoProfPosturas:
                            DataStructs.CriptoProfPosturas oCriptoProfPosturas = (DataStructs.CriptoProfPosturas)this.structuredData;
                            ResultTable["TipoPaquete"] = "CriptoPP";
                            // For this packet type only TipoPaquete, UniqueKey and Muestra are
                            // written. Instrumento_6 is appended to the key through its own
                            // ToString, without the ASCII helper used in the two cases above.
                            ResultTable["UniqueKey"] = "PP." + oCriptoProfPosturas.TipoMercado_0.ToString() //USHORT
                                                         + "." + oCriptoProfPosturas.TipoValor_2.ToString() //USHORT
                                                         + "." + oCriptoProfPosturas.Bolsa_4.ToString() //USHORT
                                                         + "." + oCriptoProfPosturas.Instrumento_6;   //CHAR[20]

                            ResultTable["Muestra"] = "134";
                            break;
                        case DataStructs.StructuredDataType.TORRIRIAIndiceSectorial:
                            DataStructs.TORRIRIAIndiceSectorial oTORRIRIAIndiceSectorial = (DataStructs.TORRIRIAIndiceSectorial)this.structuredData;

                            ResultTable["TipoPaquete"] = "TORRIRIASectorial";

                            // The key starts with "IS." and takes TipoMercadoNuevo, not
                            // TipoMercado, as its first number. The description is cut at its
                            // first null character. Example: 2, 5, 0 and "ABC" followed by null
                            // padding give "IS.2.5.0.ABC".
                            ResultTable["UniqueKey"] = "IS." + oTORRIRIAIndiceSectorial.TipoMercadoNuevo_90.ToString()
                                                         + "." + oTORRIRIAIndiceSectorial.TipoValor_0.ToString() //USHORT
                                                         + "." + oTORRIRIAIndiceSectorial.Bolsa_88.ToString() //USHORT
                                                         + "." + Utils.Util.getASCIIStringFromByteArray(oTORRIRIAIndiceSectorial.Descripcion_2).Split('\0')[0];   //CHAR[20]

                            ResultTable["Muestra"] = "64";                 
                            
                            ResultTable["TipoValor"] = oTORRIRIAIndiceSectorial.TipoValor_0.ToString(); //USHORT
                            ResultTable["Descripcion"] = Utils.Util.getASCIIStringFromByteArray(oTORRIRIAIndiceSectorial.Descripcion_2).Split('\0')[0];

                            ResultTable["Comprador"] = oTORRIRIAIndiceSectorial.Comprador_16.ToString(); //ULONG
                            ResultTable["Vendedor"] = oTORRIRIAIndiceSectorial.Vendedor_18.ToString(); //ULONG 

                            ResultTable["Accion"] = oTORRIRIAIndiceSectorial.Accion_20.ToString(); //ULONG
                            ResultTable["FolioCID"] = oTORRIRIAIndiceSectorial.FolioCID_22.ToString();   //ULONG

                            ResultTable["Fecha"] = oTORRIRIAIndiceSectorial.Fecha_24.ToString(); //USHORT
                            // Hora goes through GetHourMinute. Example: 1430 gives "14:30".
                            ResultTable["Hora"] = GetHourMinute(oTORRIRIAIndiceSectorial.Hora_26.ToString()); //ULONG

                            ResultTable["Cierre"] = oTORRIRIAIndiceSectorial.Cierre_28.ToString(); //ULONG
                            ResultTable["Volumen"] = oTORRIRIAIndiceSectorial.Volumen_30.ToString(); //ULONG  
                            ResultTable["Importe"] = oTORRIRIAIndiceSectorial.Importe_34.ToString(); //DOUBLE

                            // Precio uses plain ToString in the current culture, while PrecioAcc
                            // uses en-US with six decimals, so the two can differ in decimal sign
                            // as well as in precision.
                            ResultTable["Precio"] = oTORRIRIAIndiceSectorial.Indice_42.ToString();       //FLOAT
                            
                            ResultTable["PrecioAcc"] = oTORRIRIAIndiceSectorial.Indice_42.ToString("N6", new CultureInfo("en-US"));       //FLOAT

                            ResultTable["PrecioUHA"] = oTORRIRIAIndiceSectorial.IndiceAnterior_46.ToString();       //FLOAT
                            // CalculatePercentageChange runs twice with the same inputs, once for
                            // each precision. Example: 105 against 100 gives "5.00" and
                            // "5.000000".
                            ResultTable["VariacionPorcentual"] = CalculatePercentageChange(oTORRIRIAIndiceSectorial.Indice_42, oTORRIRIAIndiceSectorial.IndiceAnterior_46).ToString("N2", new CultureInfo("en-US"));       //FLOAT
                            ResultTable["VariacionPorcentualAcc"] = CalculatePercentageChange(oTORRIRIAIndiceSectorial.Indice_42, oTORRIRIAIndiceSectorial.IndiceAnterior_46).ToString("N6", new CultureInfo("en-US"));       //FLOAT

                            ResultTable["FechaUltimo"] = oTORRIRIAIndiceSectorial.FechaIndiceAnterior_50.ToString();             //USHORT
                            ResultTable["PrecioMax12m"] = oTORRIRIAIndiceSectorial.IndiceMaximo12Meses_52.ToString();            //FLOAT
                            ResultTable["PrecioMin12m"] = oTORRIRIAIndiceSectorial.IndiceMinimo12Meses_56.ToString();            //FLOAT

                            ResultTable["Movimiento"] = oTORRIRIAIndiceSectorial.Movimiento_60.ToString(); //CHAR[2]                                                     
                            ResultTable["VolumenTotal"] = oTORRIRIAIndiceSectorial.VolumenTotal_62.ToString(); //ULONG  
                            ResultTable["ImporteTotal"] = oTORRIRIAIndiceSectorial.ImporteTotal_66.ToString(); //DOUBLE

                            ResultTable["PrecioMaxDia"] = oTORRIRIAIndiceSectorial.IndiceMaximoDia_74.ToString();     //FLOAT
                            ResultTable["PrecioMinDia"] = oTORRIRIAIndiceSectorial.IndiceMinimoDia_78.ToString();     //FLOAT

                            ResultTable["NumOperaciones"] = oTORRIRIAIndiceSectorial.NumOperaciones_82.ToString(); //ULONG 

                            ResultTable["FechaCaducidad"] = oTORRIRIAIndiceSectorial.FechaCaducidad_84.ToString(); //USHORT

                            ResultTable["TipoMercado"] = oTORRIRIAIndiceSectorial.TipoMercado_86.ToString();

                            ResultTable["TasaPrecio"] = oTORRIRIAIndiceSectorial.TasaPrecio_87.ToString();   //SSHORT

                            ResultTable["Bolsa"] = oTORRIRIAIndiceSectorial.Bolsa_88.ToString();    //USHORT

                            ResultTable["TipoMercadoNuevo"] = oTORRIRIAIndiceSectorial.TipoMercadoNuevo_90.ToString();   //USHORT

                            // This trace runs whenever the trace symbol contains the key. No feed
                            // or packet switch is checked, and LogParser is not added.
                            if (Parser.DataFeed.DataParser.strTraceSymbol != null && Parser.DataFeed.DataParser.strTraceSymbol.Contains(ResultTable["UniqueKey"].ToString()))
                            {
                                LogDataPacket(ResultTable, ConsoleColor.DarkYellow);
                            }
                            
                            break;
                        case DataStructs.StructuredDataType.EncabezadoNoticias:
                            DataStructs.EncabezadoNoticias encabezadoNoticias = (DataStructs.EncabezadoNoticias)this.structuredData;

                            ResultTable["TipoPaquete"] = "NoticiasEncabezado";

                            // Headlines are keyed only by service, "N." plus the service number,
                            // so every headline of one service shares a single key.
                            ResultTable["UniqueKey"] = "N." + encabezadoNoticias.Servicio_0.ToString();

                            // The key is counted in the daily news file before any other field is
                            // set. If that file write throws, the outer catch returns a table
                            // holding only Timestamp, TipoPaquete and UniqueKey.
                            logNews(ResultTable["UniqueKey"].ToString());

                            ResultTable["Muestra"] = "112";

                            ResultTable["Servicio"] = encabezadoNoticias.Servicio_0.ToString();
                            ResultTable["NumNota"] = encabezadoNoticias.NumNota_2.ToString();
                            ResultTable["Folio"] = encabezadoNoticias.Folio_6.ToString();

                            ResultTable["Fecha"] = encabezadoNoticias.Fecha_8.ToString();

                            // Minutes with one digit get a leading zero, and the hour is never
                            // padded. Example: 9 and 5 give "9:05", and 14 and 30 give "14:30".
                            if (encabezadoNoticias.Minutos_11.ToString().Length == 1)
                                ResultTable["Hora"] = encabezadoNoticias.Hora_10.ToString() + ":0" + encabezadoNoticias.Minutos_11.ToString();
                            else
                                ResultTable["Hora"] = encabezadoNoticias.Hora_10.ToString() + ":" + encabezadoNoticias.Minutos_11.ToString();

                            ResultTable["Color"] = encabezadoNoticias.Color_12.ToString();

                            ResultTable["Encabezado"] = Utils.Util.removeNullFromString(Utils.Util.getASCIIStringFromByteArray(encabezadoNoticias.Encabezado_14));

                            break;
                        case DataStructs.StructuredDataType.Noticias:
                            DataStructs.Noticias noticias = (DataStructs.Noticias)this.structuredData;                                             //CHAR[12]

                            ResultTable["TipoPaquete"] = "Noticias";
                            
                            // Casas is created empty on first use and kept on the instance for
                            // later calls. This case does not fill it.
                            if (Casas == null)
                            {
                                Casas = new DataTable();
                            }

                            // Full notes use the "NN." prefix, so they never share a key with
                            // headlines from the same service.
                            ResultTable["UniqueKey"] = "NN." + noticias.Servicio_0.ToString();

                            ResultTable["Muestra"] = "123";

                            ResultTable["Servicio"] = noticias.Servicio_0.ToString();
                            ResultTable["NumNota"] = noticias.NumNota_2.ToString();
                            ResultTable["Fecha"] = noticias.usFecha_6.ToString();

                            // FormatHour splits the time digits into hours and minutes. Example:
                            // 930 gives "09:30" and 1430 gives "14:30".
                            ResultTable["Hora"] = this.FormatHour(noticias.usHora_8.ToString());

                            ResultTable["Operacion"] = noticias.usOperacion_10.ToString();
                            ResultTable["Prioridad"] = noticias.usPrioridad_12.ToString();
                            ResultTable["TipoNota"] = noticias.usTipoNota_14.ToString(); //1: AA->Añadir, 2: SS->Seguimiento, 3: RE->Repetir, 4: RA-> Ruta automatica, 6: MI->Mixto, 8: FE->Ficha
                            ResultTable["FormatoTexto"] = noticias.usFormatoTexto_16.ToString(); //0: AA->Texto Simple, 1: HH->Texto Html

                            ResultTable["Encabezado"] = Utils.Util.removeNullFromString(Utils.Util.getASCIIStringFromByteArray(noticias.szEncabezado_18));
                            ResultTable["Fuente"] = Utils.Util.removeNullFromString(Utils.Util.getASCIIStringFromByteArray(noticias.szFuente_90));
                            ResultTable["ServicioFijo"] = Utils.Util.removeNullFromString(Utils.Util.getASCIIStringFromByteArray(noticias.szServicioFijo_100));
                            ResultTable["ReferenciaHTML"] = Utils.Util.removeNullFromString(Utils.Util.getASCIIStringFromByteArray(noticias.szReferenciaHTML_150));
                            ResultTable["Etiquetas"] = Utils.Util.removeNullFromString(Utils.Util.getASCIIStringFromByteArray(noticias.szEtiquetas_270));
                            ResultTable["Resumen"] = Utils.Util.removeNullFromString(Utils.Util.getASCIIStringFromByteArray(noticias.szResumen_390));
                            ResultTable["EncabezadoLargo"] = Utils.Util.removeNullFromString(Utils.Util.getASCIIStringFromByteArray(noticias.szEncabezadoLargo_990));

                            // Operation codes 1, 2 and 3 become ADD, DELETE and UPDATE under
                            // "command". Any other code leaves that key absent, while Operacion
                            // still holds the raw number.
                            switch (noticias.usOperacion_10)
                            {
                                case 1:
                                    ResultTable["command"] = "ADD";
                                    break;
                                case 2:
                                    ResultTable["command"] = "DELETE";
                                    break;
                                case 3:
                                    ResultTable["command"] = "UPDATE"; 
                                    break;
                                default:
                                    break;
                            }

                            // "key" carries the note number alone, separate from UniqueKey, which
                            // identifies only the service.
                            ResultTable["key"] = noticias.NumNota_2.ToString();
                            
                            // Each note is appended as an indented JSON object to a file under a
                            // Logs path relative to the current working directory. The file is
                            // named from the short date with slashes changed to dashes, and that
                            // date follows the current culture's format. Objects are written one
                            // after another with no separator between them.
                            using (System.IO.StreamWriter sw_news2 = System.IO.File.AppendText("Logs/News-" + DateTime.Now.ToShortDateString().Replace("/","-") + ".txt"))
                            {
                                var jsonString2 = Newtonsoft.Json.JsonConvert.SerializeObject(ResultTable, Newtonsoft.Json.Formatting.Indented); 
                                sw_news2.Write(jsonString2);
                            }
                            
                            break;
                        case DataStructs.StructuredDataType.ValoresConMasCambios:

                            ResultTable["TipoPaquete"] = "Valmascam";

                            // The key is the raw ASCII symbol without null removal, while Simbolo
                            // below holds the cleaned text.
                            ResultTable["UniqueKey"] = Utils.Util.getASCIIStringFromByteArray(((DataStructs.ValoresConMasCambios)this.structuredData).Simbolo_7_var);
                            ResultTable["Muestra"] = "121";

                            ResultTable["Simbolo"] = Utils.Util.removeNullFromString(Utils.Util.getASCIIStringFromByteArray(((DataStructs.ValoresConMasCambios)this.structuredData).Simbolo_7_var));
                            ResultTable["CuantosValores"] = ((DataStructs.ValoresConMasCambios)this.structuredData).CuantosValores_263_var.ToString();

                            // Every item writes the same set of keys, so after the loop the table
                            // holds only the last item's values. An empty list leaves all of these
                            // keys absent.
                            List<DataStructs.ValoresConMasCambiosItem> valoresConMasCambios = ((DataStructs.ValoresConMasCambios)this.structuredData).ValoresConMasCambiosItems_266_var;
                            foreach (DataStructs.ValoresConMasCambiosItem vcmci in valoresConMasCambios)
                            {
                                ResultTable["Orden"] = vcmci.btOrden.ToString();
                                ResultTable["TipoMercadoNuevoCampo"] = vcmci.TipoMercadoNuevoCampo_0.ToString();
                                ResultTable["TipoValorCampo"] = vcmci.TipoValorCampo_2.ToString();
                                ResultTable["ClaveBolsaCampo"] = vcmci.ClaveBolsaCampo_4.ToString();
                                ResultTable["LongitudSimboloCampo"] = vcmci.LongitudSimboloCampo_6.ToString();  //USHORT 
                                ResultTable["SimboloCampo"] = Utils.Util.removeNullFromString(Utils.Util.getASCIIStringFromByteArray(vcmci.SimboloCampo_7_var));    //USHORT 
                                ResultTable["FechaCampo"] = vcmci.FechaCampo_263_var.ToString();  //USHORT
                                ResultTable["HoraCampo"] = vcmci.HoraCampo_265_var.ToString(); //byte
                                ResultTable["MinutosCampo"] = vcmci.MinutosCampo_266_var.ToString(); //byte
                                ResultTable["PrecioCampo"] = vcmci.PrecioCampo_267_var.ToString(); //USHORT 
                                ResultTable["FechaUHACampo"] = vcmci.FechaUHACampo_271_var.ToString(); //USHORT 
                                ResultTable["PrecioUHACampo"] = vcmci.PrecioUHACampo_273_var.ToString(); //USHORT 
                                ResultTable["VariacionUnitariaCampo"] = vcmci.VariacionUnitariaCampo_277_var.ToString(); //USHORT 
                                ResultTable["VariacionPorcentualCampo"] = vcmci.VariacionPorcentualCampo_281_var.ToString(); //USHORT 
                                ResultTable["VolumenAcumuladoCampo"] = vcmci.VolumenAcumuladoCampo_285_var.ToString(); //USHORT 
                                ResultTable["ImporteAcumuladoCampo"] = vcmci.ImporteAcumuladoCampo_289_var.ToString(); //USHORT
                                ResultTable["NumeroOperacionesCampo"] = vcmci.NumeroOperacionesCampo_297_var.ToString(); //USHORT
                                ResultTable["PrecioAperturaCampo"] = vcmci.PrecioAperturaCampo_301_var.ToString(); //USHORT
                                ResultTable["PPPCampo"] = vcmci.PPPCampo_305_var.ToString(); //USHORT
                                ResultTable["MaximoCampo"] = vcmci.MaximoCampo_309_var.ToString(); //USHORT
                                ResultTable["MinimoCampo"] = vcmci.MinimoCampo_313_var.ToString(); //USHORT
                                ResultTable["Maximo12Campo"] = vcmci.Maximo12Campo_317_var.ToString(); //USHORT
                                ResultTable["Minimo12Campo"] = vcmci.Minimo12Campo_321_var.ToString(); //USHORT
                                ResultTable["FechaPosturaCampo"] = vcmci.FechaPosturaCampo_325_var.ToString(); //USHORT

                                ResultTable["HoraPosturaCampo"] = vcmci.HoraPosturaCampo_327_var.ToString(); //byte
                                ResultTable["MinutosPosturaCampo"] = vcmci.MinutosPosturaCampo_328_var.ToString(); //byte

                                ResultTable["PosturaVentaCampo"] = vcmci.PosturaVentaCampo_329_var.ToString(); //USHORT
                                ResultTable["PosturaVolumenVentaCampo"] = vcmci.PosturaVolumenVentaCampo_333_var.ToString(); //USHORT
                                ResultTable["PosturaCompraCampo"] = vcmci.PosturaCompraCampo_337_var.ToString(); //USHORT
                                ResultTable["PosturaVolumenCompraCampo"] = vcmci.PosturaVolumenCompraCampo_341_var.ToString(); //USHORT
                                ResultTable["IndicadorCierre"] = vcmci.IndicadorCierre_345_var.ToString(); //USHORT
                            }
                            
                            break;
                        case DataStructs.StructuredDataType.ProfPosturas:
                            DataStructs.ProfPosturas profPosturas = (DataStructs.ProfPosturas)this.structuredData;

                            ResultTable["TipoPaquete"] = "BMVPP";

                            // Key is "PP." plus market.type.exchange.symbol, using the already
                            // decoded strSimbolo. Example: "PP.1.3.0.ABC".
                            ResultTable["UniqueKey"] = "PP." + profPosturas.usTipoMercado.ToString() + "." +
                            profPosturas.usTipoValor.ToString() + "." +
                            profPosturas.usBolsa.ToString() + "." +
                            profPosturas.strSimbolo;

                            ResultTable["Muestra"] = "124";

                            ResultTable["SubMuestra"] = "5413";

                            ResultTable["Fecha"] = profPosturas.Fecha.ToString(); //UINT

                            ResultTable["Hora"] = profPosturas.Hora.ToString(); //UINT

                            ResultTable["Accion"] = profPosturas.Accion.ToString(); //UINT

                            // Ten buy levels and ten sell levels follow, each with price, order
                            // count and accumulated volume, all written with plain ToString in the
                            // current culture.
                            ResultTable["PrecioCompra1"] = profPosturas.PrecioCompra1.ToString(); //UINT
                            ResultTable["NumOpCompra1"] = profPosturas.NumCompra1.ToString(); //ULONG
                            ResultTable["VolAcCompra1"] = profPosturas.VolCompra1.ToString(); //ULONG

                            ResultTable["PrecioVenta1"] = profPosturas.PrecioVenta1.ToString(); //UINT
                            ResultTable["NumOpVenta1"] = profPosturas.NumVenta1.ToString(); //ULONG
                            ResultTable["VolAcVenta1"] = profPosturas.VolVenta1.ToString(); //ULONG

                            ResultTable["PrecioCompra2"] = profPosturas.PrecioCompra2.ToString(); //UINT
                            ResultTable["NumOpCompra2"] = profPosturas.NumCompra2.ToString(); //ULONG
                            ResultTable["VolAcCompra2"] = profPosturas.VolCompra2.ToString(); //ULONG

                            ResultTable["PrecioVenta2"] = profPosturas.PrecioVenta2.ToString(); //UINT
                            ResultTable["NumOpVenta2"] = profPosturas.NumVenta2.ToString(); //ULONG
                            ResultTable["VolAcVenta2"] = profPosturas.VolVenta2.ToString(); //ULONG

                            ResultTable["PrecioCompra3"] = profPosturas.PrecioCompra3.ToString(); //UINT
                            ResultTable["NumOpCompra3"] = profPosturas.NumCompra3.ToString(); //ULONG
                            ResultTable["VolAcCompra3"] = profPosturas.VolCompra3.ToString(); //ULONG

                            ResultTable["PrecioVenta3"] = profPosturas.PrecioVenta3.ToString();  //UINT
                            ResultTable["NumOpVenta3"] = profPosturas.NumVenta3.ToString(); //ULONG
                            ResultTable["VolAcVenta3"] = profPosturas.VolVenta3.ToString(); //ULONG

                            ResultTable["PrecioCompra4"] = profPosturas.PrecioCompra4.ToString();  //UINT
                            ResultTable["NumOpCompra4"] = profPosturas.NumCompra4.ToString(); //ULONG
                            ResultTable["VolAcCompra4"] = profPosturas.VolCompra4.ToString(); //ULONG

                            ResultTable["PrecioVenta4"] = profPosturas.PrecioVenta4.ToString(); //UINT
                            ResultTable["NumOpVenta4"] = profPosturas.NumVenta4.ToString(); //ULONG
                            ResultTable["VolAcVenta4"] = profPosturas.VolVenta4.ToString(); //ULONG

                            ResultTable["PrecioCompra5"] = profPosturas.PrecioCompra5.ToString();  //UINT
                            ResultTable["NumOpCompra5"] = profPosturas.NumCompra5.ToString(); //ULONG
                            ResultTable["VolAcCompra5"] = profPosturas.VolCompra5.ToString(); //ULONG

                            ResultTable["PrecioVenta5"] = profPosturas.PrecioVenta5.ToString(); //UINT
                            ResultTable["NumOpVenta5"] = profPosturas.NumVenta5.ToString(); //ULONG
                            ResultTable["VolAcVenta5"] = profPosturas.VolVenta5.ToString(); //ULONG

                            ResultTable["PrecioCompra6"] = profPosturas.PrecioCompra6.ToString(); //UINT
                            ResultTable["NumOpCompra6"] = profPosturas.NumCompra6.ToString(); //ULONG
                            ResultTable["VolAcCompra6"] = profPosturas.VolCompra6.ToString(); //ULONG

                            ResultTable["PrecioVenta6"] = profPosturas.PrecioVenta6.ToString(); //UINT
                            ResultTable["NumOpVenta6"] = profPosturas.NumVenta6.ToString(); //ULONG
                            ResultTable["VolAcVenta6"] = profPosturas.VolVenta6.ToString(); //ULONG

                            ResultTable["PrecioCompra7"] = profPosturas.PrecioCompra7.ToString(); //UINT
                            ResultTable["NumOpCompra7"] = profPosturas.NumCompra7.ToString(); //ULONG
                            ResultTable["VolAcCompra7"] = profPosturas.VolCompra7.ToString(); //ULONG

                            ResultTable["PrecioVenta7"] = profPosturas.PrecioVenta7.ToString(); //UINT
                            ResultTable["NumOpVenta7"] = profPosturas.NumVenta7.ToString(); //ULONG
                            ResultTable["VolAcVenta7"] = profPosturas.VolVenta7.ToString(); //ULONG

                            ResultTable["PrecioCompra8"] = profPosturas.PrecioCompra8.ToString(); //UINT
                            ResultTable["NumOpCompra8"] = profPosturas.NumCompra8.ToString(); //ULONG
                            ResultTable["VolAcCompra8"] = profPosturas.VolCompra8.ToString(); //ULONG

                            ResultTable["PrecioVenta8"] = profPosturas.PrecioVenta8.ToString(); //UINT
                            ResultTable["NumOpVenta8"] = profPosturas.NumVenta8.ToString(); //ULONG
                            ResultTable["VolAcVenta8"] = profPosturas.VolVenta8.ToString(); //ULONG

                            ResultTable["PrecioCompra9"] = profPosturas.PrecioCompra9.ToString();  //UINT
                            ResultTable["NumOpCompra9"] = profPosturas.NumCompra9.ToString(); //ULONG
                            ResultTable["VolAcCompra9"] = profPosturas.VolCompra9.ToString(); //ULONG

                            ResultTable["PrecioVenta9"] = profPosturas.PrecioVenta9.ToString(); //UINT
                            ResultTable["NumOpVenta9"] = profPosturas.NumVenta9.ToString(); //ULONG
                            ResultTable["VolAcVenta9"] = profPosturas.VolVenta9.ToString(); //ULONG

                            ResultTable["PrecioCompra10"] = profPosturas.PrecioCompra10.ToString(); //UINT
                            ResultTable["NumOpCompra10"] = profPosturas.NumCompra10.ToString(); //ULONG
                            ResultTable["VolAcCompra10"] = profPosturas.VolCompra10.ToString(); //ULONG

                            ResultTable["PrecioVenta10"] = profPosturas.PrecioVenta10.ToString();  //UINT
                            ResultTable["NumOpVenta10"] = profPosturas.NumVenta10.ToString(); //ULONG
                            ResultTable["VolAcVenta10"] = profPosturas.VolVenta10.ToString(); //ULONG

                            // EstadoEmision is written whole here, through ToString, rather than
                            // mapped letter by letter as in the two cases that follow.
                            ResultTable["EstadoEmision"] = profPosturas.strEstadoEmision.ToString(); //UINT
                            
                            break;
                        case DataStructs.StructuredDataType.TORRIRIAProfPosturas20:
                            DataStructs.ProfPosturas20 profPosturas20 = (DataStructs.ProfPosturas20)this.structuredData;

                            ResultTable["TipoPaquete"] = "BMVPP20";

                            // Same "PP." key shape as above, with null padding removed from the
                            // symbol.
                            ResultTable["UniqueKey"] = "PP." + profPosturas20.usTipoMercado.ToString() + "." +
                            profPosturas20.usTipoValor.ToString() + "." +
                            profPosturas20.usBolsa.ToString() + "." +
                            Utils.Util.removeNullFromString(profPosturas20.strSimbolo);

                            ResultTable["Muestra"] = "127";

                            ResultTable["Fecha"] = profPosturas20.Fecha.ToString(); //UINT

                            ResultTable["Hora"] = profPosturas20.Hora.ToString(); //UINT

                            ResultTable["Accion"] = profPosturas20.Accion.ToString(); //UINT

                            // A missing side means the depth packet cannot be placed. The record
                            // is kept with a "Descartado.TORRIRIAProfPosturas20: " key prefix and
                            // logged, and no level fields are written.
                            if (profPosturas20.Lado == null)
                            {
                                ResultTable["UniqueKey"] = "Descartado.TORRIRIAProfPosturas20: " + ResultTable["UniqueKey"];
                                Utils.LSAdapterLoggerByDate.Instance.log("Fecha: " + DateTime.Now.ToString() + ": " + ResultTable["UniqueKey"], ConsoleColor.White);
                            }
                            else
                            {
                                // Lado is judged by its first character only: '0' gives "0" and
                                // anything else gives "1".
                                if (profPosturas20.Lado[0] == '0')
                                {
                                    ResultTable["Lado"] = "0";
                                }
                                else
                                {
                                    ResultTable["Lado"] = "1";
                                }

                                // Only the listed status letters are copied, each mapped to
                                // itself. Any other first byte leaves EstadoEmision absent from
                                // the table. The first byte is cast straight to a char, so only
                                // single-byte letters can match.
                                switch ((char)profPosturas20.EstadoEmision[0])
                                {
                                    case 'C':
                                        ResultTable["EstadoEmision"] = "C";
                                        break;
                                    case 'A':
                                        ResultTable["EstadoEmision"] = "A";
                                        break;
                                    case 'P':
                                        ResultTable["EstadoEmision"] = "P";
                                        break;
                                    case 'E':
                                        ResultTable["EstadoEmision"] = "E";
                                        break;
                                    case 'G':
                                        ResultTable["EstadoEmision"] = "G";
                                        break;
                                    case 'T':
                                        ResultTable["EstadoEmision"] = "T";
                                        break;
                                    case 'N':
                                        ResultTable["EstadoEmision"] = "N";
                                        break;
                                    case 'K':
                                        ResultTable["EstadoEmision"] = "K";
                                        break;
                                    case 'M':
                                        ResultTable["EstadoEmision"] = "M";
                                        break;
                                    case 'U':
                                        ResultTable["EstadoEmision"] = "U";
                                        break;
                                    case 'O':
                                        ResultTable["EstadoEmision"] = "O";
                                        break;
                                    case 'V':
                                        ResultTable["EstadoEmision"] = "V";
                                        break;
                                    case 'L':
                                        ResultTable["EstadoEmision"] = "L";
                                        break;
                                    case 'I':
                                        ResultTable["EstadoEmision"] = "I";
                                        break;
                                    case 'B':
                                        ResultTable["EstadoEmision"] = "B";
                                        break;
                                    case 'W':
                                        ResultTable["EstadoEmision"] = "W";
                                        break;
                                    case 'X':
                                        ResultTable["EstadoEmision"] = "X";
                                        break;
                                    case 'Y':
                                        ResultTable["EstadoEmision"] = "Y";
                                        break;
                                    case 'R':
                                        ResultTable["EstadoEmision"] = "R";
                                        break;
                                    default:
                                        break;
                                }

                                // Twenty levels follow, each with price, order count and
                                // accumulated volume, written with plain ToString.
                                ResultTable["Precio1"] = profPosturas20.Precio1.ToString(); //UINT
                                ResultTable["NumOrdenes1"] = profPosturas20.NumOrdenes1.ToString(); //ULONG
                                ResultTable["VolAcumulado1"] = profPosturas20.VolAcumulado1.ToString(); //ULONG

                                ResultTable["Precio2"] = profPosturas20.Precio2.ToString(); //UINT
                                ResultTable["NumOrdenes2"] = profPosturas20.NumOrdenes2.ToString(); //ULONG
                                ResultTable["VolAcumulado2"] = profPosturas20.VolAcumulado2.ToString(); //ULONG

                                ResultTable["Precio3"] = profPosturas20.Precio3.ToString(); //UINT
                                ResultTable["NumOrdenes3"] = profPosturas20.NumOrdenes3.ToString(); //ULONG
                                ResultTable["VolAcumulado3"] = profPosturas20.VolAcumulado3.ToString(); //ULONG

                                ResultTable["Precio4"] = profPosturas20.Precio4.ToString(); //UINT
                                ResultTable["NumOrdenes4"] = profPosturas20.NumOrdenes4.ToString(); //ULONG
                                ResultTable["VolAcumulado4"] = profPosturas20.VolAcumulado4.ToString(); //ULONG

                                ResultTable["Precio5"] = profPosturas20.Precio5.ToString(); //UINT
                                ResultTable["NumOrdenes5"] = profPosturas20.NumOrdenes5.ToString(); //ULONG
                                ResultTable["VolAcumulado5"] = profPosturas20.VolAcumulado5.ToString(); //ULONG

                                ResultTable["Precio6"] = profPosturas20.Precio6.ToString(); //UINT
                                ResultTable["NumOrdenes6"] = profPosturas20.NumOrdenes6.ToString(); //ULONG
                                ResultTable["VolAcumulado6"] = profPosturas20.VolAcumulado6.ToString(); //ULONG

                                ResultTable["Precio7"] = profPosturas20.Precio7.ToString(); //UINT
                                ResultTable["NumOrdenes7"] = profPosturas20.NumOrdenes7.ToString(); //ULONG
                                ResultTable["VolAcumulado7"] = profPosturas20.VolAcumulado7.ToString(); //ULONG

                                ResultTable["Precio8"] = profPosturas20.Precio8.ToString(); //UINT
                                ResultTable["NumOrdenes8"] = profPosturas20.NumOrdenes8.ToString(); //ULONG
                                ResultTable["VolAcumulado8"] = profPosturas20.VolAcumulado8.ToString(); //ULONG

                                ResultTable["Precio9"] = profPosturas20.Precio9.ToString(); //UINT
                                ResultTable["NumOrdenes9"] = profPosturas20.NumOrdenes9.ToString(); //ULONG
                                ResultTable["VolAcumulado9"] = profPosturas20.VolAcumulado9.ToString(); //ULONG

                                ResultTable["Precio10"] = profPosturas20.Precio10.ToString(); //UINT
                                ResultTable["NumOrdenes10"] = profPosturas20.NumOrdenes10.ToString(); //ULONG
                                ResultTable["VolAcumulado10"] = profPosturas20.VolAcumulado10.ToString(); //ULONG

                                ResultTable["Precio11"] = profPosturas20.Precio11.ToString(); //UINT
                                ResultTable["NumOrdenes11"] = profPosturas20.NumOrdenes11.ToString(); //ULONG
                                ResultTable["VolAcumulado11"] = profPosturas20.VolAcumulado11.ToString(); //ULONG

                                ResultTable["Precio12"] = profPosturas20.Precio12.ToString(); //UINT
                                ResultTable["NumOrdenes12"] = profPosturas20.NumOrdenes12.ToString(); //ULONG
                                ResultTable["VolAcumulado12"] = profPosturas20.VolAcumulado12.ToString(); //ULONG

                                ResultTable["Precio13"] = profPosturas20.Precio13.ToString(); //UINT
                                ResultTable["NumOrdenes13"] = profPosturas20.NumOrdenes13.ToString(); //ULONG
                                ResultTable["VolAcumulado13"] = profPosturas20.VolAcumulado13.ToString(); //ULONG

                                ResultTable["Precio14"] = profPosturas20.Precio14.ToString(); //UINT
                                ResultTable["NumOrdenes14"] = profPosturas20.NumOrdenes14.ToString(); //ULONG
                                ResultTable["VolAcumulado14"] = profPosturas20.VolAcumulado14.ToString(); //ULONG

                                ResultTable["Precio15"] = profPosturas20.Precio15.ToString(); //UINT
                                ResultTable["NumOrdenes15"] = profPosturas20.NumOrdenes15.ToString(); //ULONG
                                ResultTable["VolAcumulado15"] = profPosturas20.VolAcumulado15.ToString(); //ULONG

                                ResultTable["Precio16"] = profPosturas20.Precio16.ToString(); //UINT
                                ResultTable["NumOrdenes16"] = profPosturas20.NumOrdenes16.ToString(); //ULONG
                                ResultTable["VolAcumulado16"] = profPosturas20.VolAcumulado16.ToString(); //ULONG

                                ResultTable["Precio17"] = profPosturas20.Precio17.ToString(); //UINT
                                ResultTable["NumOrdenes17"] = profPosturas20.NumOrdenes17.ToString(); //ULONG
                                ResultTable["VolAcumulado17"] = profPosturas20.VolAcumulado17.ToString(); //ULONG

                                ResultTable["Precio18"] = profPosturas20.Precio18.ToString(); //UINT
                                ResultTable["NumOrdenes18"] = profPosturas20.NumOrdenes18.ToString(); //ULONG
                                ResultTable["VolAcumulado18"] = profPosturas20.VolAcumulado18.ToString(); //ULONG

                                ResultTable["Precio19"] = profPosturas20.Precio19.ToString(); //UINT
                                ResultTable["NumOrdenes19"] = profPosturas20.NumOrdenes19.ToString(); //ULONG
                                ResultTable["VolAcumulado19"] = profPosturas20.VolAcumulado19.ToString(); //ULONG

                                ResultTable["Precio20"] = profPosturas20.Precio20.ToString(); //UINT
                                ResultTable["NumOrdenes20"] = profPosturas20.NumOrdenes20.ToString(); //ULONG
                                ResultTable["VolAcumulado20"] = profPosturas20.VolAcumulado20.ToString(); //ULONG

                                // The trace removes the "PP." prefix with Substring(3) before
                                // matching, and it also accepts the wildcard. It runs only for
                                // records that passed the Lado check.
                                if (Parser.DataFeed.DataParser.bTrace_TORRIRIA && Parser.DataFeed.DataParser.bTrace_Prof_Posturas && Parser.DataFeed.DataParser.strTraceSymbol != null && (Parser.DataFeed.DataParser.strTraceSymbol.Contains("*.*.*.*") || Parser.DataFeed.DataParser.strTraceSymbol.Contains(ResultTable["UniqueKey"].ToString().Substring(3))))
                                {
                                    ResultTable["LogParser"] = "1";
                                    LogDataPacket(ResultTable, ConsoleColor.DarkGreen);
                                }
                            }

                            break;
                        case DataStructs.StructuredDataType.IntegradoProfPosturas10:
                            DataStructs.ProfPosturas10Integrado profPosturas10 = (DataStructs.ProfPosturas10Integrado)this.structuredData;

                            ResultTable["TipoPaquete"] = "IntegradoPP10";

                            ResultTable["UniqueKey"] = "PP." + profPosturas10.usTipoMercado.ToString() + "." +
                            profPosturas10.usTipoValor.ToString() + "." +
                            profPosturas10.usBolsa.ToString() + "." +
                            Utils.Util.removeNullFromString(profPosturas10.strSimbolo);

                            ResultTable["Muestra"] = "137";

                            ResultTable["Fecha"] = profPosturas10.Fecha.ToString(); //UINT
                            ResultTable["Hora"] = profPosturas10.Hora.ToString(); //UINT

                            ResultTable["Accion"] = profPosturas10.Accion.ToString(); //UINT

                            // Same handling as the 20-level packet. A missing Lado prefixes the
                            // key with "Descartado.IntegradoProfPosturas10 " (ending in a space,
                            // not a colon and space), logs it, and writes no levels.
                            if (profPosturas10.Lado == null)
                            {
                                ResultTable["UniqueKey"] = "Descartado.IntegradoProfPosturas10 " + ResultTable["UniqueKey"];
                                Utils.LSAdapterLoggerByDate.Instance.log("Fecha: " + DateTime.Now.ToString() + ": " + ResultTable["UniqueKey"], ConsoleColor.White);
                            }
                            else
                            {
                                if (profPosturas10.Lado[0] == '0')
                                {
                                    ResultTable["Lado"] = "0";
                                }
                                else
                                {
                                    ResultTable["Lado"] = "1";
                                }

                                // Same letter-by-letter status copy as the 20-level packet.
                                // Unlisted letters leave the key absent.
                                switch ((char)profPosturas10.EstadoEmision[0])
                                {
                                    case 'C':
                                        ResultTable["EstadoEmision"] = "C";
                                        break;
                                    case 'A':
                                        ResultTable["EstadoEmision"] = "A";
                                        break;
                                    case 'P':
                                        ResultTable["EstadoEmision"] = "P";
                                        break;
                                    case 'E':
                                        ResultTable["EstadoEmision"] = "E";
                                        break;
                                    case 'G':
                                        ResultTable["EstadoEmision"] = "G";
                                        break;
                                    case 'T':
                                        ResultTable["EstadoEmision"] = "T";
                                        break;
                                    case 'N':
                                        ResultTable["EstadoEmision"] = "N";
                                        break;
                                    case 'K':
                                        ResultTable["EstadoEmision"] = "K";
                                        break;
                                    case 'M':
                                        ResultTable["EstadoEmision"] = "M";
                                        break;
                                    case 'U':
                                        ResultTable["EstadoEmision"] = "U";
                                        break;
                                    case 'O':
                                        ResultTable["EstadoEmision"] = "O";
                                        break;
                                    case 'V':
                                        ResultTable["EstadoEmision"] = "V";
                                        break;
                                    case 'L':
                                        ResultTable["EstadoEmision"] = "L";
                                        break;
                                    case 'I':
                                        ResultTable["EstadoEmision"] = "I";
                                        break;
                                    case 'B':
                                        ResultTable["EstadoEmision"] = "B";
                                        break;
                                    case 'W':
                                        ResultTable["EstadoEmision"] = "W";
                                        break;
                                    case 'X':
                                        ResultTable["EstadoEmision"] = "X";
                                        break;
                                    case 'Y':
                                        ResultTable["EstadoEmision"] = "Y";
                                        break;
                                    case 'R':
                                        ResultTable["EstadoEmision"] = "R";
                                        break;
                                    default:
                                        break;
                                }


                                ResultTable["Precio1"] = profPosturas10.Precio1.ToString(); //UINT
                                ResultTable["NumOrdenes1"] = profPosturas10.NumOrdenes1.ToString(); //ULONG
                                ResultTable["VolAcumulado1"] = profPosturas10.VolAcumulado1.ToString(); //ULONG

                                ResultTable["Precio2"] = profPosturas10.Precio2.ToString(); //UINT
                                ResultTable["NumOrdenes2"] = profPosturas10.NumOrdenes2.ToString(); //ULONG
                                ResultTable["VolAcumulado2"] = profPosturas10.VolAcumulado2.ToString(); //ULONG

                                ResultTable["Precio3"] = profPosturas10.Precio3.ToString(); //UINT
                                ResultTable["NumOrdenes3"] = profPosturas10.NumOrdenes3.ToString(); //ULONG
                                ResultTable["VolAcumulado3"] = profPosturas10.VolAcumulado3.ToString(); //ULONG

                                ResultTable["Precio4"] = profPosturas10.Precio4.ToString(); //UINT
                                ResultTable["NumOrdenes4"] = profPosturas10.NumOrdenes4.ToString(); //ULONG
                                ResultTable["VolAcumulado4"] = profPosturas10.VolAcumulado4.ToString(); //ULONG

                                ResultTable["Precio5"] = profPosturas10.Precio5.ToString(); //UINT
                                ResultTable["NumOrdenes5"] = profPosturas10.NumOrdenes5.ToString(); //ULONG
                                ResultTable["VolAcumulado5"] = profPosturas10.VolAcumulado5.ToString(); //ULONG

                                ResultTable["Precio6"] = profPosturas10.Precio6.ToString(); //UINT
                                ResultTable["NumOrdenes6"] = profPosturas10.NumOrdenes6.ToString(); //ULONG
                                ResultTable["VolAcumulado6"] = profPosturas10.VolAcumulado6.ToString(); //ULONG

                                ResultTable["Precio7"] = profPosturas10.Precio7.ToString(); //UINT
                                ResultTable["NumOrdenes7"] = profPosturas10.NumOrdenes7.ToString(); //ULONG
                                ResultTable["VolAcumulado7"] = profPosturas10.VolAcumulado7.ToString(); //ULONG

                                ResultTable["Precio8"] = profPosturas10.Precio8.ToString(); //UINT
                                ResultTable["NumOrdenes8"] = profPosturas10.NumOrdenes8.ToString(); //ULONG
                                ResultTable["VolAcumulado8"] = profPosturas10.VolAcumulado8.ToString(); //ULONG

                                ResultTable["Precio9"] = profPosturas10.Precio9.ToString(); //UINT
                                ResultTable["NumOrdenes9"] = profPosturas10.NumOrdenes9.ToString(); //ULONG
                                ResultTable["VolAcumulado9"] = profPosturas10.VolAcumulado9.ToString(); //ULONG

                                ResultTable["Precio10"] = profPosturas10.Precio10.ToString(); //UINT
                                ResultTable["NumOrdenes10"] = profPosturas10.NumOrdenes10.ToString(); //ULONG
                                ResultTable["VolAcumulado10"] = profPosturas10.VolAcumulado10.ToString(); //ULONG

                                // Gated by the Integ switch instead of the TORRIRIA one. Otherwise
                                // it matches the trace rule of the 20-level packet.
                                if (Parser.DataFeed.DataParser.bTrace_Integ && Parser.DataFeed.DataParser.bTrace_Prof_Posturas && Parser.DataFeed.DataParser.strTraceSymbol != null && (Parser.DataFeed.DataParser.strTraceSymbol.Contains("*.*.*.*") || Parser.DataFeed.DataParser.strTraceSymbol.Contains(ResultTable["UniqueKey"].ToString().Substring(3))))
                                {
                                    ResultTable["LogParser"] = "1";
                                    LogDataPacket(ResultTable, ConsoleColor.Gray);
                                }
                            }
                            
                            break;
                        case DataStructs.StructuredDataType.CetesInterno:
                            DataStructs.CetesInterno oCetes = (DataStructs.CetesInterno)this.structuredData;

                            ResultTable["TipoPaquete"] = "CetesInterno";

                            // The internal feed types from here on share one key pattern,
                            // market.type.exchange.symbol with no prefix. Their fields are written
                            // with plain ToString in the current culture.
                            ResultTable["UniqueKey"] = oCetes.usTipoMercado.ToString() + "." +
                            oCetes.usTipoValor.ToString() + "." +
                            oCetes.usBolsa.ToString() + "." + oCetes.strSimbolo;

                            ResultTable["Muestra"] = "544";

                            ResultTable["Fecha"] = oCetes.Fecha_0.ToString(); //UINT
                            ResultTable["Hora"] = oCetes.Hora_2.ToString();     //UINT

                            ResultTable["Compra"] = oCetes.Compra_6.ToString();            //UINT
                            ResultTable["Venta"] = oCetes.Venta_10.ToString();             //UINT
                            ResultTable["Curvaprimaria"] = oCetes.CurvaPrimaria_14.ToString();	     //UINT
                            ResultTable["Actual"] = oCetes.Actual_18.ToString();            //UINT
                            ResultTable["Variacionunitaria"] = oCetes.VariacionUnitaria_22.ToString();  //UINT
                            ResultTable["Apertura"] = oCetes.Apertura_26.ToString();         //UINT
                            ResultTable["Maximo"] = oCetes.Maximo_30.ToString();            //UINT
                            ResultTable["Minimo"] = oCetes.Minimo_34.ToString();            //UINT
                            ResultTable["Anterior"] = oCetes.Anterior_38.ToString();          //UINT
                            ResultTable["Tasarealimplicita"] = oCetes.TasaRealImplicita_42.ToString();  //UINT
                            ResultTable["Variacionunitariacurvaprimaria"] = oCetes.VariacionUnitariaCurvaPrimaria_46.ToString();//UINT

                            break;
                        case DataStructs.StructuredDataType.DivisasInterno:
                            DataStructs.DivsasInterno oDivisas = (DataStructs.DivsasInterno)this.structuredData;

                            ResultTable["TipoPaquete"] = "DivisasInterno";

                            // Same key pattern as CetesInterno. Spread here is read from the
                            // record, not computed as in the posture cases.
                            ResultTable["UniqueKey"] = oDivisas.usTipoMercado.ToString() + "." +
                            oDivisas.usTipoValor.ToString() + "." +
                            oDivisas.usBolsa.ToString() + "." + oDivisas.strSimbolo;

                            ResultTable["Muestra"] = "545";
                            ResultTable["Fecha"] = oDivisas.Fecha_0.ToString();  //UINT
                            ResultTable["Hora"] = oDivisas.Hora_2.ToString();      //UINT
                            ResultTable["Compra"] = oDivisas.Compra_6.ToString();          //UINT
                            ResultTable["Venta"] = oDivisas.Venta_10.ToString();           //UINT
                            ResultTable["Spread"] = oDivisas.Spread_14.ToString();          //UINT

                            break;
                        case DataStructs.StructuredDataType.EmbiInterno:
                            DataStructs.EmbiInterno oEmbi = (DataStructs.EmbiInterno)this.structuredData;

                            ResultTable["TipoPaquete"] = "EmbiInterno";

                            ResultTable["UniqueKey"] = oEmbi.usTipoMercado.ToString() + "." +
                            oEmbi.usTipoValor.ToString() + "." +
                            oEmbi.usBolsa.ToString() + "." + oEmbi.strSimbolo;

                            ResultTable["Muestra"] = "546";
                            ResultTable["Fecha"] = oEmbi.Fecha_0.ToString();  //UINT
                            ResultTable["Hora"] = oEmbi.Hora_2.ToString();      //UINT

                            ResultTable["StrippedSpread"] = oEmbi.StrippedSpread_6.ToString();  //UINT
                            ResultTable["StrippedSpreadChange"] = oEmbi.StrippedSpreadChange_14.ToString();    //UINT
                            ResultTable["IndexLevel"] = oEmbi.IndexLevel_16.ToString();          //UINT
                            // DailyPctgReturn is taken from the record's DailyReturn_24 field, so
                            // the table key and the field name differ.
                            ResultTable["DailyPctgReturn"] = oEmbi.DailyReturn_24.ToString(); //UINT
                            ResultTable["FaceOS"] = oEmbi.FaceOS_28.ToString();        //UINT
                            ResultTable["MktCap"] = oEmbi.MktCap_36.ToString();       //UINT
                            ResultTable["MktCapPctg"] = oEmbi.MktCapPctg_44.ToString();  //UINT
                            ResultTable["AvrLife"] = oEmbi.AvrLife_48.ToString();       //UINT
                            ResultTable["EIRDuration"] = oEmbi.EIRDuration_52.ToString();  //UINT
                            ResultTable["BlendedYTM"] = oEmbi.BlendedYTM_56.ToString();    //UINT
                            ResultTable["StrippedYTM"] = oEmbi.StrippedYTM_60.ToString(); //UINT
                            ResultTable["BlendedSpread"] = oEmbi.BlendedSpread_64.ToString(); //UINT
                            ResultTable["SpreadDuration"] = oEmbi.SpreadDuration_72.ToString(); //UINT
                            ResultTable["DailyChangePctg"] = oEmbi.DailyChangePctg_76.ToString(); //UINT
                            ResultTable["MTDChangePctg"] = oEmbi.MTDChangePctg_80.ToString();  //UINT
                            ResultTable["YTDChangePctg"] = oEmbi.YTDChangePctg_84.ToString();  //UINT


                            break;

                        case DataStructs.StructuredDataType.BondesInterno2:
                            DataStructs.BondesInterno2 oBondesInterno2 = (DataStructs.BondesInterno2)this.structuredData;

                            ResultTable["TipoPaquete"] = "BondesInterno2";
                            // Same internal key pattern. Only the field set differs from the cases
                            // around it.
                            ResultTable["UniqueKey"] = oBondesInterno2.usTipoMercado.ToString() + "." +
                              oBondesInterno2.usTipoValor.ToString() + "." +
                              oBondesInterno2.usBolsa.ToString() + "." + oBondesInterno2.strSimbolo;

                            ResultTable["Muestra"] = "541";
                            ResultTable["Fecha"] = oBondesInterno2.Fecha_0.ToString();  //UINT

                            ResultTable["Hora"] = oBondesInterno2.Hora_2.ToString();      //UINT
                            ResultTable["Cupon"] = oBondesInterno2.Cupon_6.ToString();            //UINT
                            ResultTable["Actual"] = oBondesInterno2.Actual_14.ToString();          //UINT
                            ResultTable["Colocacion"] = oBondesInterno2.Colocacion_18.ToString();	  //UINT
                            ResultTable["Semana"] = oBondesInterno2.Semana_25.ToString();          //UINT
                            ResultTable["Anterior"] = oBondesInterno2.Anterior_27.ToString();       //UINT
                            ResultTable["Compra"] = oBondesInterno2.Compra_31.ToString();           //UINT
                            ResultTable["Venta"] = oBondesInterno2.Venta_35.ToString();            //UINT
                            ResultTable["Variacionunitaria"] = oBondesInterno2.Variacionunitaria_39.ToString();   //UINT
                            ResultTable["Apertura"] = oBondesInterno2.Apertura_43.ToString();       //UINT
                            ResultTable["Maximo"] = oBondesInterno2.Maximo_47.ToString();           //UINT
                            ResultTable["Minimo"] = oBondesInterno2.Minimo_51.ToString();           //UINT
                            ResultTable["PrimaPonderada"] = oBondesInterno2.PrimaPonderada_55.ToString();  //UINT
                            ResultTable["Variacionunitariaprimpond"] = oBondesInterno2.Variacionunitariaprimpond_59.ToString();  //UINT
                            ResultTable["Cetesreferencia"] = oBondesInterno2.Cetesreferencia_63.ToString();  //UINT
                            ResultTable["Rangocupon"] = oBondesInterno2.Rangocupon_67.ToString();       //UINT


                            break;

                        case DataStructs.StructuredDataType.BonosInterno2:
                            DataStructs.BonosInterno2 oBonosInterno2 = (DataStructs.BonosInterno2)this.structuredData;

                            ResultTable["TipoPaquete"] = "BonosInterno2";
                            ResultTable["UniqueKey"] = oBonosInterno2.usTipoMercado.ToString() + "." +
                              oBonosInterno2.usTipoValor.ToString() + "." +
                              oBonosInterno2.usBolsa.ToString() + "." + oBonosInterno2.strSimbolo;

                            ResultTable["Muestra"] = "542";
                            ResultTable["Fecha"] = oBonosInterno2.Fecha_0.ToString();  //UINT

                            ResultTable["Hora"] = oBonosInterno2.Hora_2.ToString();      //UINT
                            ResultTable["Cupon"] = oBonosInterno2.Cupon_6.ToString();            //UINT
                            ResultTable["Actual"] = oBonosInterno2.Actual_10.ToString();          //UINT
                            // Colocacion, PlazoDias and Descripcion come from string fields and
                            // pass through ToString unchanged. A null one throws, and the catch
                            // returns the table built so far.
                            ResultTable["Colocacion"] = oBonosInterno2.strColocacion_14.ToString();	  //UINT
                            ResultTable["Semana"] = oBonosInterno2.Semana_21.ToString();          //UINT
                            ResultTable["Anterior"] = oBonosInterno2.Anterior_23.ToString();       //UINT
                            ResultTable["Compra"] = oBonosInterno2.Compra_27.ToString();           //UINT
                            ResultTable["Venta"] = oBonosInterno2.Venta_31.ToString();            //UINT
                            ResultTable["Variacionunitaria"] = oBonosInterno2.VariacionUnitaria_35.ToString();   //UINT
                            ResultTable["Apertura"] = oBonosInterno2.Apertura_39.ToString();       //UINT
                            ResultTable["Maximo"] = oBonosInterno2.Maximo_43.ToString();           //UINT
                            ResultTable["Minimo"] = oBonosInterno2.Minimo_47.ToString();           //UINT
                            ResultTable["PlazoDias"] = oBonosInterno2.strPlazoDias_51.ToString();		//UINT
                            ResultTable["Descripcion"] = oBonosInterno2.strDescripcion_66.ToString();  //UINT


                            break;
                        case DataStructs.StructuredDataType.BonosPIPSA:
                            DataStructs.BonosPIPSA oBonosPIPSA = (DataStructs.BonosPIPSA)this.structuredData;
                            
                            ResultTable["TipoPaquete"] = "BonosPIPSA";
                            ResultTable["UniqueKey"] = oBonosPIPSA.usTipoMercado.ToString() + "." +
                              oBonosPIPSA.usTipoValor.ToString() + "." +
                              oBonosPIPSA.usBolsa.ToString() + "." + oBonosPIPSA.strSimbolo;

                            ResultTable["Muestra"] = "543";
                            ResultTable["Fecha"] = oBonosPIPSA.Fecha_0.ToString();  //UINT

                            ResultTable["Hora"] = oBonosPIPSA.Hora_2.ToString();      //UINT
                            ResultTable["TipoValor"] = oBonosPIPSA.strTipoValor_6.ToString();            //UINT
                            ResultTable["EmisoraPIPSA"] = oBonosPIPSA.strEmisoraPIPSA_11.ToString();          //UINT
                            ResultTable["SeriePIPSA"] = oBonosPIPSA.strSeriePIPSA_24.ToString();	  //UINT
                            ResultTable["Tipo"] = oBonosPIPSA.strTipo_40.ToString();          //UINT
                            // Both Juliana keys carry the raw numbers from the record; no date
                            // conversion is applied.
                            ResultTable["FechadeEmisiónJuliana"] = oBonosPIPSA.FechaEmision_60.ToString();       //UINT
                            ResultTable["FechadeVencimientoJuliana"] = oBonosPIPSA.FechaVencimiento_62.ToString();           //UINT
                            ResultTable["Plazo"] = oBonosPIPSA.strPlazo_64.ToString();           //UINT
                            ResultTable["Actual"] = oBonosPIPSA.Actual_80.ToString();  //UINT
                            ResultTable["Anterior"] = oBonosPIPSA.Anterior_84.ToString();  //UINT
                            ResultTable["Variacionunitaria"] = oBonosPIPSA.VariacionUnitaria_88.ToString();  //UINT
                            ResultTable["AperturaFloat"] = oBonosPIPSA.Apertura_92.ToString();       //UINT
                            ResultTable["Maximo"] = oBonosPIPSA.Maximo_96.ToString();           //UINT
                            ResultTable["Minimo"] = oBonosPIPSA.Minimo_100.ToString();           //UINT
                            // These two keys contain accented characters, so readers must look
                            // them up with exactly those characters.
                            ResultTable["MáximodelAño"] = oBonosPIPSA.MaximoAnio_104.ToString();		//UINT
                            ResultTable["MínimodelAño"] = oBonosPIPSA.MinimoAnio_108.ToString();  //UINT


                            break;
                        case DataStructs.StructuredDataType.EurobonoValmer:
                            DataStructs.EurobonoValmer oEurobonoValmer = (DataStructs.EurobonoValmer)this.structuredData;

                            ResultTable["TipoPaquete"] = "EurobonoValmer";
                            ResultTable["UniqueKey"] = oEurobonoValmer.usTipoMercado.ToString() + "." +
                              oEurobonoValmer.usTipoValor.ToString() + "." +
                              oEurobonoValmer.usBolsa.ToString() + "." + oEurobonoValmer.strSimbolo;

                            ResultTable["Muestra"] = "547";
                            ResultTable["Fecha"] = oEurobonoValmer.Fecha_0.ToString();  //UINT

                            ResultTable["Hora"] = oEurobonoValmer.Hora_2.ToString();      //UINT
                            ResultTable["TipoValor"] = oEurobonoValmer.TipoValor_6.ToString();            //UINT
                            ResultTable["Emisora"] = oEurobonoValmer.Emisora_11.ToString();          //UINT
                            ResultTable["Serie"] = oEurobonoValmer.Serie_21.ToString();	  //UINT
                            ResultTable["Emisor"] = oEurobonoValmer.Emisor_31.ToString();          //UINT
                            ResultTable["Tipo"] = oEurobonoValmer.Tipo_71.ToString();       //UINT
                            ResultTable["Rendimiento"] = oEurobonoValmer.Rendimiento_91.ToString();           //UINT
                            ResultTable["Sobretasa"] = oEurobonoValmer.Sobretasa_99.ToString();           //UINT
                            ResultTable["TasaCupon"] = oEurobonoValmer.TasaCupon_107.ToString();  //UINT
                            ResultTable["FechadeColocacion"] = oEurobonoValmer.FechadeColocacion_111.ToString();  //UINT
                            ResultTable["FechadeVencimientoJuliana"] = oEurobonoValmer.FechadeVencimientoJuliana_113.ToString();  //UINT
                            ResultTable["TasadeRevision"] = oEurobonoValmer.TasadeRevision_115.ToString();       //UINT
                            ResultTable["FITCH"] = oEurobonoValmer.FITCH_130.ToString();           //UINT
                            ResultTable["Moodys"] = oEurobonoValmer.Moodys_140.ToString();           //UINT
                            ResultTable["SP"] = oEurobonoValmer.SP_150.ToString();           //UINT
                            ResultTable["IniciodeCupon"] = oEurobonoValmer.IniciodeCupon_160.ToString();		//UINT
                            ResultTable["FindeCupon"] = oEurobonoValmer.FindeCupon_162.ToString();  //UINT
                            // From Moneda onward the fields have no type notes. All are written
                            // with plain ToString.
                            ResultTable["Moneda"] = (oEurobonoValmer.Moneda_164.ToString());
                            ResultTable["PrecioenMonedadeOrigen"] = oEurobonoValmer.PrecioenMonedadeOrigen_168.ToString();
                            ResultTable["AnteriorDouble"] = oEurobonoValmer.AnteriorDouble_176.ToString();
                            ResultTable["VariacionunitariaDouble"] = oEurobonoValmer.VariacionunitariaDouble_184.ToString();
                            ResultTable["VariacionporcentualDouble"] = oEurobonoValmer.VariacionporcentualDouble_192.ToString();
                            ResultTable["Duracion"] = oEurobonoValmer.Duracion_200.ToString();
                            ResultTable["Convexidad"] = oEurobonoValmer.Convexidad_208.ToString();
                            ResultTable["ValorNominalOriginal"] = oEurobonoValmer.ValorNominalOriginal_216.ToString();
                            ResultTable["MontoenCirculacionDouble"] = oEurobonoValmer.MontoenCirculacionDouble_224.ToString();
                            ResultTable["FrecuenciadePago"] = oEurobonoValmer.FrecuenciadePago_232.ToString();
                            ResultTable["MetododeCalculo"] = oEurobonoValmer.MetododeCalculo_234.ToString();
                            ResultTable["NombreCorto"] = oEurobonoValmer.NombreCorto_259.ToString();
                            ResultTable["Pais"] = oEurobonoValmer.Pais_271.ToString();
                            ResultTable["Colateral"] = oEurobonoValmer.Colateral_296.ToString();
                            ResultTable["SectorEconomico"] = oEurobonoValmer.SectorEconomico_326.ToString();
                            ResultTable["CUSIP"] = oEurobonoValmer.CUSIP_366.ToString();
                            ResultTable["COMMON"] = oEurobonoValmer.COMMON_386.ToString();
                            ResultTable["ISIN"] = oEurobonoValmer.ISIN_394.ToString();
                            ResultTable["ISINVINCULADO"] = oEurobonoValmer.ISINVINCULADO_409.ToString();
                            break;
                        case DataStructs.StructuredDataType.HechoDeuda:
                            DataStructs.HechoDeuda oHechoDeuda = (DataStructs.HechoDeuda)this.structuredData;

                            ResultTable["TipoPaquete"] = "HechoDeuda";
                            // Same internal key pattern. Every Deuda field below is written raw
                            // with ToString.
                            ResultTable["UniqueKey"] = oHechoDeuda.usTipoMercado.ToString() + "." +
                              oHechoDeuda.usTipoValor.ToString() + "." +
                              oHechoDeuda.usBolsa.ToString() + "." + oHechoDeuda.strSimbolo;

                            ResultTable["Muestra"] = "548";
                            ResultTable["Fecha"] = oHechoDeuda.Fecha_0.ToString();  //UINT

                            ResultTable["Hora"] = oHechoDeuda.Hora_2.ToString();      //UINT
                            ResultTable["DeudaTipoValor"] = oHechoDeuda.DeudaTipoValor_6.ToString();
                            ResultTable["DeudaClaveCotizacion"] = oHechoDeuda.DeudaClaveCotizacion_10.ToString();
                            ResultTable["DeudaSerie"] = oHechoDeuda.DeudaSerie_20.ToString();
                            ResultTable["DeudaFechaEmision"] = oHechoDeuda.DeudaFechaEmision_27.ToString();
                            ResultTable["DeudaFechaVencimiento"] = oHechoDeuda.DeudaFechaVencimiento_29.ToString();
                            ResultTable["DeudaDiasPorVencer"] = oHechoDeuda.DeudaDiasPorVencer_31.ToString();
                            ResultTable["DeudaPrecioApertura"] = oHechoDeuda.DeudaPrecioApertura_39.ToString();
                            ResultTable["DeudaUltimoHecho"] = oHechoDeuda.DeudaUltimoHecho_47.ToString();
                            ResultTable["DeudaFechaUltimoHecho"] = oHechoDeuda.DeudaFechaUltimoHecho_55.ToString();
                            ResultTable["DeudaHoraUltimoHecho"] = oHechoDeuda.DeudaHoraUltimoHecho_57.ToString();
                            ResultTable["DeudaPrecioCompra"] = oHechoDeuda.DeudaPrecioCompra_61.ToString();
                            ResultTable["DeudaPrecioVenta"] = oHechoDeuda.DeudaPrecioVenta_69.ToString();
                            ResultTable["DeudaCierreAnterior"] = oHechoDeuda.DeudaCierreAnterior_77.ToString();
                            ResultTable["DeudaVariacionPorcentual"] = oHechoDeuda.DeudaVariacionPorcentual_85.ToString();
                            ResultTable["DeudaVariacionUnitaria"] = oHechoDeuda.DeudaVariacionUnitaria_93.ToString();
                            ResultTable["DeudaMaxDia"] = oHechoDeuda.DeudaMaxDia_101.ToString();
                            ResultTable["DeudaMinDia"] = oHechoDeuda.DeudaMinDia_109.ToString();
                            ResultTable["DeudaPrecioLimpio"] = oHechoDeuda.DeudaPrecioLimpio_117.ToString();
                            ResultTable["DeudaPrecioSucio"] = oHechoDeuda.DeudaPrecioSucio_125.ToString();
                            ResultTable["DeudaInteres24H"] = oHechoDeuda.DeudaInteres24H_133.ToString();
                            ResultTable["DeudaTasaRendimiento"] = oHechoDeuda.DeudaTasaRendimiento_141.ToString();
                            ResultTable["DeudaCalificacionFitch"] = oHechoDeuda.DeudaCalificacionFitch_149.ToString();
                            ResultTable["DeudaCalificacionMoody"] = oHechoDeuda.DeudaCalificacionMoody_159.ToString();
                            ResultTable["DeudaCalificacionSP"] = oHechoDeuda.DeudaCalificacionSP_169.ToString();
                            ResultTable["DeudaCalificacionHR"] = oHechoDeuda.DeudaCalificacionHR_179.ToString();
                            break;
                        case DataStructs.StructuredDataType.IndicadorInterno:
                            DataStructs.IndicadoresInterno oIndicadorInterno = (DataStructs.IndicadoresInterno)this.structuredData; 

                            ResultTable["TipoPaquete"] = "IndicadorInterno";
                            // Same key pattern, built on one line here.
                            ResultTable["UniqueKey"] = oIndicadorInterno.usTipoMercado.ToString() + "." + oIndicadorInterno.usTipoValor.ToString() + "." + oIndicadorInterno.usBolsa.ToString() + "." + oIndicadorInterno.strSimbolo;

                            ResultTable["Muestra"] = "549";
                            ResultTable["Fecha"] = oIndicadorInterno.Fecha_0.ToString();  //UINT

                            ResultTable["Hora"] = oIndicadorInterno.Hora_2.ToString();      //UINT

                            ResultTable["Actual"] = oIndicadorInterno.Actual_6.ToString();    //UINT
                            ResultTable["Anterior"] = oIndicadorInterno.Anterior_10.ToString();   //UINT
                            ResultTable["Variacion"] = oIndicadorInterno.Variacion_14.ToString(); //UINT
                            ResultTable["Periodicidad"] = oIndicadorInterno.Periodicidad_18.ToString(); //UINT
                            ResultTable["Stringfecha"] = oIndicadorInterno.Stringfecha_24.ToString();    //UINT


                            break;
                        case DataStructs.StructuredDataType.JPMInterno:
                            DataStructs.JPMInterno oJPMInterno = (DataStructs.JPMInterno)this.structuredData;

                            ResultTable["TipoPaquete"] = "JPMInterno";
                            // Same key pattern. Muestra codes from here on are four-digit strings.
                            ResultTable["UniqueKey"] = oJPMInterno.usTipoMercado.ToString() + "." + oJPMInterno.usTipoValor.ToString() + "." + oJPMInterno.usBolsa.ToString() + "." + oJPMInterno.strSimbolo;

                            ResultTable["Muestra"] = "5410";
                            ResultTable["Fecha"] = oJPMInterno.Fecha_0.ToString();  //UINT

                            ResultTable["Hora"] = oJPMInterno.Hora_2.ToString();      //UINT

                            ResultTable["CompraDouble"] = oJPMInterno.CompraDouble_6.ToString();    	                    //Bytes 7 and 8:Double 
                            ResultTable["VentaDouble"] = oJPMInterno.VentaDouble_14.ToString();   	                    //Bytes 15 and 16:Double 
                            ResultTable["VariacionunitariaDouble"] = oJPMInterno.VariacionunitariaDouble_22.ToString(); //Bytes 23 and 24:Double 

                            ResultTable["StrippedSpread"] = oJPMInterno.StrippedSpread_30.ToString(); //UINT
                            ResultTable["StrippedSpreadChangeDouble"] = oJPMInterno.StrippedSpreadChangeDouble_38.ToString();    //FLOAT
                            ResultTable["YTM"] = oJPMInterno.YTM_46.ToString();      //UINT
                            ResultTable["AverageLifeSpreadOverTreasury"] = oJPMInterno.AverageLifeSpreadOverTreasury_50.ToString();
                            ResultTable["SpreadOverTreasury"] = oJPMInterno.SpreadOverTreasury_58.ToString();
                            ResultTable["Pais"] = oJPMInterno.Pais_66.ToString(); //UINT

                            ResultTable["YTMAnterior"] = oJPMInterno.YTMAnterior_91.ToString();    //UINT
                            ResultTable["FechaYTMAnterior"] = oJPMInterno.FechaYTMAnterior_95.ToString();   //UINT
                            ResultTable["FechaMaturity"] = oJPMInterno.FechaMaturity_97.ToString(); //UINT
                            ResultTable["Coupon"] = oJPMInterno.Coupon_99.ToString(); //UINT
                            break;

                        case DataStructs.StructuredDataType.MetalesInterno:
                            DataStructs.MetalesInterno oMetalesInterno = (DataStructs.MetalesInterno)this.structuredData;
                            ResultTable["TipoPaquete"] = "MetalesInterno";
                            ResultTable["UniqueKey"] = oMetalesInterno.usTipoMercado.ToString() + "." + oMetalesInterno.usTipoValor.ToString() + "." + oMetalesInterno.usBolsa.ToString() + "." + oMetalesInterno.strSimbolo;

                            ResultTable["Muestra"] = "5411";
                            ResultTable["Fecha"] = oMetalesInterno.Fecha_0.ToString();  //UINT

                            ResultTable["Hora"] = oMetalesInterno.Hora_2.ToString();      //UINT

                            ResultTable["Compra"] = oMetalesInterno.Compra_6.ToString();
                            ResultTable["Venta"] = oMetalesInterno.Venta_10.ToString();
                            ResultTable["Anterior"] = oMetalesInterno.Anterior_14.ToString();

                            ResultTable["Variacionunitaria"] = oMetalesInterno.Variacionunitaria_18.ToString(); //UINT
                            ResultTable["Variacionporcentual"] = oMetalesInterno.Variacionporcentual_22.ToString();    //FLOAT
                            // Unidad is written only when present, so a null value leaves the key
                            // absent instead of throwing.
                            if (oMetalesInterno.Unidad_26 != null)
                                ResultTable["Unidad"] = oMetalesInterno.Unidad_26.ToString();      //UINT

                            break;

                        case DataStructs.StructuredDataType.PapelBancarioInterno:
                            DataStructs.PapelBancarioInterno oPapelBancarioInterno = (DataStructs.PapelBancarioInterno)this.structuredData;

                            ResultTable["TipoPaquete"] = "PapelBancarioInterno";
                            // Same internal key pattern, followed by the record's price, rate and
                            // curve fields in raw form.
                            ResultTable["UniqueKey"] = oPapelBancarioInterno.usTipoMercado.ToString() + "." +
                              oPapelBancarioInterno.usTipoValor.ToString() + "." +
                              oPapelBancarioInterno.usBolsa.ToString() + "." + oPapelBancarioInterno.strSimbolo;

                            ResultTable["Muestra"] = "5412";
                            ResultTable["Fecha"] = oPapelBancarioInterno.Fecha_0.ToString();  //UINT

                            ResultTable["Hora"] = oPapelBancarioInterno.Hora_2.ToString();      //UINT

                            ResultTable["Apertura"] = oPapelBancarioInterno.Apertura_6.ToString();   //UINT
                            ResultTable["Actual"] = oPapelBancarioInterno.Actual_10.ToString();   //UINT

                            ResultTable["Anterior"] = oPapelBancarioInterno.Anterior_14.ToString(); //UINT
                            ResultTable["Variacionunitaria"] = oPapelBancarioInterno.Variacionunitaria_18.ToString();  //UINT

                            ResultTable["Maximo"] = oPapelBancarioInterno.Maximo_22.ToString();    //UINT
                            ResultTable["Minimo"] = oPapelBancarioInterno.Minimo_26.ToString();    //UINT

                            ResultTable["Compra"] = oPapelBancarioInterno.Compra_30.ToString();
                            ResultTable["Venta"] = oPapelBancarioInterno.Venta_34.ToString();
                            ResultTable["TasaNeta"] = oPapelBancarioInterno.TasaNeta_38.ToString();

                            ResultTable["CurvaTIIE28"] = oPapelBancarioInterno.CurvaTIIE28_42.ToString();
                            ResultTable["Tasarealimplicita"] = oPapelBancarioInterno.Tasarealimplicita_46.ToString();
                            ResultTable["Variacionunitariacurvaprimaria"] = oPapelBancarioInterno.Variacionunitariacurvaprimaria_50.ToString();
                            break;


                        case DataStructs.StructuredDataType.UdibonosInterno:
                            DataStructs.UdiBonosInterno oUdibonosInterno = (DataStructs.UdiBonosInterno)this.structuredData;

                            ResultTable["TipoPaquete"] = "UdibonosInterno";
                            // Same internal key pattern, with only four value fields published.
                            ResultTable["UniqueKey"] = oUdibonosInterno.usTipoMercado.ToString() + "." +
                              oUdibonosInterno.usTipoValor.ToString() + "." +
                              oUdibonosInterno.usBolsa.ToString() + "." + oUdibonosInterno.strSimbolo;

                            ResultTable["Muestra"] = "5414";
                            ResultTable["Fecha"] = oUdibonosInterno.Fecha_0.ToString();  //UINT

                            ResultTable["Hora"] = oUdibonosInterno.Hora_2.ToString();      //UINT

                            ResultTable["Actual"] = oUdibonosInterno.Actual_6.ToString();          //UINT
                            ResultTable["Colocacion"] = oUdibonosInterno.Colocacion_10.ToString();	  //UINT
                            ResultTable["Semana"] = oUdibonosInterno.Semana_17.ToString();          //UINT
                            ResultTable["Anterior"] = oUdibonosInterno.Anterior_19.ToString();       //UINT


                            break;
                        case DataStructs.StructuredDataType.AlarmaSimbolos:
                            DataStructs.AlarmaSimbolos oAlarmaSimbolo = (DataStructs.AlarmaSimbolos)this.structuredData;

                            ResultTable["TipoPaquete"] = "AlarmaSimbolos";
                            // Alarm keys are "AS." plus the user name, so every symbol alarm for
                            // one user shares a single key.
                            ResultTable["UniqueKey"] = "AS." + oAlarmaSimbolo.Alarma.strUsuario;

                            ResultTable["Muestra"] = "533";
                            ResultTable["Usuario"] = oAlarmaSimbolo.Alarma.strUsuario;
                            ResultTable["FechaAlarma"] = oAlarmaSimbolo.Alarma.FechaAlarma_261.ToString();
                            ResultTable["HoraAlarma"] = oAlarmaSimbolo.Alarma.HoraAlarma_263.ToString();
                            ResultTable["IDAlarma"] = oAlarmaSimbolo.Alarma.IDAlarma_266.ToString();
                            ResultTable["IDTipoAlarma"] = oAlarmaSimbolo.Alarma.IDTipoAlarma_270.ToString();
                            ResultTable["VersiontipoAlarma"] = oAlarmaSimbolo.Alarma.VersionTipoAlarma_272.ToString();
                            ResultTable["Delay"] = oAlarmaSimbolo.Alarma.Delay_274.ToString();
                            // Only the first entry of GrupoAlarmas is published.
                            ResultTable["GrupoAlarmas"] = oAlarmaSimbolo.Alarma.GrupoAlarmas_260[0].ToString();
                            ResultTable["usIDCampoAlarmable"] = oAlarmaSimbolo.usIDCampoAlarmable.ToString();
                            ResultTable["usTipoMercado"] = oAlarmaSimbolo.usTipoMercado.ToString();
                            ResultTable["usTipoValor"] = oAlarmaSimbolo.usTipoValor.ToString();
                            ResultTable["usBolsa"] = oAlarmaSimbolo.usBolsa.ToString();
                            // The symbol, special ID and description text use
                            // getStringFromByteArray, not the ASCII helper used by the market
                            // cases.
                            ResultTable["szSimbolo"] = Utils.Util.getStringFromByteArray(oAlarmaSimbolo.szSimbolo);
                            ResultTable["usTipoInstrumento"] = oAlarmaSimbolo.usTipoInstrumento.ToString();
                            ResultTable["szIDEspecial"] = Utils.Util.getStringFromByteArray(oAlarmaSimbolo.szIDEspecial);
                            ResultTable["dLimiteInf"] = oAlarmaSimbolo.dLimiteInf.ToString();
                            ResultTable["dLimiteSup"] = oAlarmaSimbolo.dLimiteSup.ToString();
                            ResultTable["usFecha"] = oAlarmaSimbolo.usFecha.ToString();
                            ResultTable["ulHora_ms"] = oAlarmaSimbolo.ulHora_ms.ToString();
                            ResultTable["fUHA"] = oAlarmaSimbolo.fUHA.ToString();
                            ResultTable["usFechaUHA"] = oAlarmaSimbolo.usFechaUHA.ToString();
                            ResultTable["fUltimoPrecioValor"] = oAlarmaSimbolo.fUltimoPrecioValor.ToString();
                            ResultTable["fCierrePrecioValor"] = oAlarmaSimbolo.fCierrePrecioValor.ToString();
                            ResultTable["dVolumenAc"] = oAlarmaSimbolo.dVolumenAc.ToString();
                            ResultTable["fPrecioCompra"] = oAlarmaSimbolo.fPrecioCompra.ToString();
                            ResultTable["ulVolumenCompra"] = oAlarmaSimbolo.ulVolumenCompra.ToString();
                            ResultTable["fPrecioVenta"] = oAlarmaSimbolo.fPrecioVenta.ToString();
                            ResultTable["ulVolumenVenta"] = oAlarmaSimbolo.ulVolumenVenta.ToString();
                            ResultTable["ulVolumenHecho"] = oAlarmaSimbolo.ulVolumenHecho.ToString();
                            ResultTable["fMax12Meses"] = oAlarmaSimbolo.fMax12Meses.ToString();
                            ResultTable["fMin12Meses"] = oAlarmaSimbolo.fMin12Meses.ToString();
                            ResultTable["fVarUnitaria"] = oAlarmaSimbolo.fVarUnitaria.ToString();
                            ResultTable["fVarPorcentual"] = oAlarmaSimbolo.fVarPorcentual.ToString();
                            ResultTable["fApertura"] = oAlarmaSimbolo.fApertura.ToString();
                            ResultTable["fMaximo"] = oAlarmaSimbolo.fMaximo.ToString();
                            ResultTable["fMinimo"] = oAlarmaSimbolo.fMinimo.ToString();
                            ResultTable["fStrikePrice"] = oAlarmaSimbolo.fStrikePrice.ToString();
                            // This key is "fYTM" followed by a no-break space and a normal space.
                            // Readers must use that exact string to find the value.
                            ResultTable["fYTM\u00A0 "] = oAlarmaSimbolo.fYTM.ToString();
                            ResultTable["usLongitud"] = oAlarmaSimbolo.usLongitud.ToString();
                            ResultTable["szDescripcion"] = Utils.Util.getStringFromByteArray(oAlarmaSimbolo.szDescripcion);

                            break;
                        case DataStructs.StructuredDataType.AlarmaDolar:
                            // Dollar alarms are read through the AlarmaSimbolos type. Their key is
                            // "AD" plus the user name, with no dot between them.
                            DataStructs.AlarmaSimbolos oAlarmaDolar = (DataStructs.AlarmaSimbolos)this.structuredData;

                            ResultTable["TipoPaquete"] = "AlarmaDolar";
                            ResultTable["UniqueKey"] = "AD" + oAlarmaDolar.Alarma.strUsuario;

                            ResultTable["Muestra"] = "534";
                            ResultTable["Usuario"] = oAlarmaDolar.Alarma.strUsuario;
                            ResultTable["FechaAlarma"] = oAlarmaDolar.Alarma.FechaAlarma_261.ToString();
                            ResultTable["HoraAlarma"] = oAlarmaDolar.Alarma.HoraAlarma_263.ToString();
                            ResultTable["IDAlarma"] = oAlarmaDolar.Alarma.IDAlarma_266.ToString();
                            ResultTable["IDTipoAlarma"] = oAlarmaDolar.Alarma.IDTipoAlarma_270.ToString();
                            ResultTable["VersiontipoAlarma"] = oAlarmaDolar.Alarma.VersionTipoAlarma_272.ToString();
                            ResultTable["Delay"] = oAlarmaDolar.Alarma.Delay_274.ToString();
                            ResultTable["GrupoAlarmas"] = oAlarmaDolar.Alarma.GrupoAlarmas_260[0].ToString();
                            ResultTable["usIDCampoAlarmable"] = oAlarmaDolar.usIDCampoAlarmable.ToString();
                            ResultTable["usTipoMercado"] = oAlarmaDolar.usTipoMercado.ToString();
                            ResultTable["usTipoValor"] = oAlarmaDolar.usTipoValor.ToString();
                            ResultTable["usBolsa"] = oAlarmaDolar.usBolsa.ToString();
                            ResultTable["szSimbolo"] = Utils.Util.getStringFromByteArray(oAlarmaDolar.szSimbolo);
                            ResultTable["usTipoInstrumento"] = oAlarmaDolar.usTipoInstrumento.ToString();
                            ResultTable["szIDEspecial"] = Utils.Util.getStringFromByteArray(oAlarmaDolar.szIDEspecial);
                            ResultTable["dLimiteInf"] = oAlarmaDolar.dLimiteInf.ToString();
                            ResultTable["dLimiteSup"] = oAlarmaDolar.dLimiteSup.ToString();
                            ResultTable["usFecha"] = oAlarmaDolar.usFecha.ToString();
                            ResultTable["ulHora_ms"] = oAlarmaDolar.ulHora_ms.ToString();
                            ResultTable["fUHA"] = oAlarmaDolar.fUHA.ToString();
                            ResultTable["usFechaUHA"] = oAlarmaDolar.usFechaUHA.ToString();

                            // In place of the stock price fields, the cash, 24-hour and 48-hour
                            // price, spread and range fields are written.
                            ResultTable["fPrecioCompraCash"] = oAlarmaDolar.fPrecioCompraCash.ToString();
                            ResultTable["fPrecioCompraAnteriorCash"] = oAlarmaDolar.fPrecioCompraAnteriorCash.ToString();
                            ResultTable["fPrecioVentaCash"] = oAlarmaDolar.fPrecioVentaCash.ToString();
                            ResultTable["fPrecioVentaAnteriorCash"] = oAlarmaDolar.fPrecioVentaAnteriorCash.ToString();
                            ResultTable["fSpreadCash"] = oAlarmaDolar.fSpreadCash.ToString();
                            ResultTable["fPrecioCompra24Hrs"] = oAlarmaDolar.fPrecioCompra24Hrs.ToString();
                            ResultTable["fPrecioCompraAnterior24Hrs"] = oAlarmaDolar.fPrecioCompraAnterior24Hrs.ToString();
                            ResultTable["fPrecioVenta24Hrs"] = oAlarmaDolar.fPrecioVenta24Hrs.ToString();
                            ResultTable["fPrecioVentaAnterior24Hrs"] = oAlarmaDolar.fPrecioVentaAnterior24Hrs.ToString();
                            ResultTable["fSpread24Hrs"] = oAlarmaDolar.fSpread24Hrs.ToString();
                            ResultTable["fPrecioCompra48Hrs"] = oAlarmaDolar.fPrecioCompra48Hrs.ToString();
                            ResultTable["fPrecioCompraAnterior48Hrs"] = oAlarmaDolar.fPrecioCompraAnterior48Hrs.ToString();
                            ResultTable["fPrecioVenta48Hrs"] = oAlarmaDolar.fPrecioVenta48Hrs.ToString();
                            ResultTable["fPrecioVentaAnterior48Hrs"] = oAlarmaDolar.fPrecioVentaAnterior48Hrs.ToString();
                            ResultTable["fSpread48Hrs"] = oAlarmaDolar.fSpread48Hrs.ToString();
                            ResultTable["fMaxPrecioVenta48Hrs"] = oAlarmaDolar.fMaxPrecioVenta48Hrs.ToString();
                            ResultTable["fMinPrecioVenta48Hrs"] = oAlarmaDolar.fMinPrecioVenta48Hrs.ToString();

                            break;
                        case DataStructs.StructuredDataType.AlarmaNotas:
                            DataStructs.AlarmaNotas oAlarmaNotas = (DataStructs.AlarmaNotas)this.structuredData;

                            ResultTable["TipoPaquete"] = "AlarmaNotas";
                            // Note alarms are keyed "AN." plus the user name. The common alarm
                            // header fields come first, then the note's search and text fields.
                            ResultTable["UniqueKey"] = "AN." + oAlarmaNotas.Alarma.strUsuario;

                            ResultTable["Muestra"] = "532";
                            ResultTable["Usuario"] = oAlarmaNotas.Alarma.strUsuario;
                            ResultTable["FechaAlarma"] = oAlarmaNotas.Alarma.FechaAlarma_261.ToString();
                            ResultTable["HoraAlarma"] = oAlarmaNotas.Alarma.HoraAlarma_263.ToString();
                            ResultTable["IDAlarma"] = oAlarmaNotas.Alarma.IDAlarma_266.ToString();
                            ResultTable["IDTipoAlarma"] = oAlarmaNotas.Alarma.IDTipoAlarma_270.ToString();
                            ResultTable["VersiontipoAlarma"] = oAlarmaNotas.Alarma.VersionTipoAlarma_272.ToString();
                            ResultTable["Delay"] = oAlarmaNotas.Alarma.Delay_274.ToString();
                            ResultTable["GrupoAlarmas"] = oAlarmaNotas.Alarma.GrupoAlarmas_260[0].ToString();

                            ResultTable["Color"] = Utils.Util.getStringFromByteArray(oAlarmaNotas.Color_1050);
                            ResultTable["Filtro"] = Utils.Util.getStringFromByteArray(oAlarmaNotas.Filtro_792);
                            ResultTable["Fuente"] = Utils.Util.getStringFromByteArray(oAlarmaNotas.Fuente_534);
                            ResultTable["Encabezado"] = Utils.Util.getStringFromByteArray(oAlarmaNotas.Encabezado_276);
                            ResultTable["TextoBusqueda"] = Utils.Util.getStringFromByteArray(oAlarmaNotas.TextoBusqueda_8);
                            ResultTable["Servicio"] = oAlarmaNotas.ServicioNuevo_1306.ToString();
                            ResultTable["FechaNota"] = oAlarmaNotas.Fecha_272.ToString();
                            // The note time goes through GetHourMinute. Example: 1430 gives
                            // "14:30".
                            ResultTable["HoraNota"] = GetHourMinute(oAlarmaNotas.Hora_1048.ToString());
                            ResultTable["IDBusqueda"] = oAlarmaNotas.IDTipoBusqueda_4.ToString();
                            ResultTable["IDNota"] = oAlarmaNotas.NumNota_264.ToString();
                            ResultTable["Producto"] = oAlarmaNotas.Producto_1308.ToString();

                            break;
                        case DataStructs.StructuredDataType.TickReloj:
                            DataStructs.TickReloj tickReloj = (DataStructs.TickReloj)this.structuredData;

                            UInt32 NTimeUL = tickReloj.Hora_8;

                            ResultTable["TipoPaquete"] = "TickReloj";

                            // The day check runs on every clock tick. When the day of the month
                            // differs from the stored one, the stored day moves on and the shared
                            // news counts start again from empty.
                            int day = DateTime.Now.Day;
                            if (day != today)
                            {
                                today = day;
                                newsDict = new Dictionary<string, int>();
                                Console.WriteLine("Day changed");
                            }

                            // The time is packed six bits per part: seconds in bits 0–5, minutes
                            // in bits 6–11 and hours in bits 12–17. Example: 59269 gives 5
                            // seconds, then 30 minutes after one shift, then 14 hours after the
                            // next.
                            int i_segundos = (byte)((NTimeUL) & 0x3F);           // 00111111b AND original  
                            NTimeUL = NTimeUL >> 6;
                            int i_minutos = (byte)((NTimeUL) & 0x3F);       // 00111111b AND original  
                            NTimeUL = NTimeUL >> 6;
                            int i_horas = (byte)((NTimeUL) & 0x3F);       // 00111111b AND original  

                            String str_Segundos = "";
                            String str_Minutos = "";
                            String str_Horas = "";

                            // Each part is padded to two digits, so the example above gives "14",
                            // "30" and "05".
                            if (i_horas < 10)
                                str_Horas = "0" + i_horas;
                            else
                                str_Horas = "" + i_horas;

                            if (i_minutos < 10)
                                str_Minutos = "0" + i_minutos;
                            else
                                str_Minutos = "" + i_minutos;

                            if (i_segundos < 10)
                                str_Segundos = "0" + i_segundos;
                            else
                                str_Segundos = "" + i_segundos;

                            ResultTable["UniqueKey"] = "TickReloj";

                            // Each tick is counted in the daily news file under "TickReloj". A
                            // failed write there stops this case before Muestra and the time
                            // fields are set.
                            logNews(ResultTable["UniqueKey"].ToString());

                            ResultTable["Muestra"] = "17";

                            ResultTable["HoraFormateada"] = str_Horas + ":" + str_Minutos + ":" + str_Segundos;
                            ResultTable["HoraCloud"] = str_Horas + ":" + str_Minutos;
                            // HoraCloud and Hora hold the same hh:mm text, without seconds.
                            // HoraFormateada keeps the seconds.
                            ResultTable["Hora"] = str_Horas + ":" + str_Minutos;

                            // Fecha_12 counts days with 1 meaning the base date built below, so
                            // the offset is the value minus one. Example: 32 lands 31 days after
                            // the base date.
                            int iDias = tickReloj.Fecha_12 - 1;
                            GregorianCalendar gcal = new GregorianCalendar();
                            DateTime startDate = gcal.ToDateTime(1961, 1, 1, 1, 1, 1, 1);

                            DateTime dateAndTime = startDate.AddDays(iDias);

                            // "dd-MMMM-yy" uses the current culture's full month name, while
                            // FechaCloud uses the abbreviated name.
                            String strFecha = dateAndTime.ToString("dd-MMMM-yy");

                            ResultTable["FechaFormateada"] = strFecha;
                            ResultTable["FechaCloud"] = dateAndTime.ToString("dd-MMM-yy");
                            ResultTable["UsoHorario"] = tickReloj.UsoHorario_14.ToString();

                            // The first tick after start-up prints a green "...Emitting..."
                            // notice, then clears the shared flag so later ticks skip it.
                            if (ParserLauncher.isFirstClockTick)
                            {
                                System.Console.ForegroundColor = ConsoleColor.Green;
                                System.Console.WriteLine("...Emitting...");
                                System.Console.ForegroundColor = ConsoleColor.White;
                                ParserLauncher.isFirstClockTick = false;
                            }

                            break;
                        case DataStructs.StructuredDataType.TORRIRIAHechoMercadoCapitales:
                            DataStructs.HechoMercadoTORRIRIA oTORRIRIAHecho = (DataStructs.HechoMercadoTORRIRIA)this.structuredData;

                            ResultTable["TipoPaquete"] = "TORRIRIAHecho";

                            // The TORRIRIA key uses TipoMercadoNuevo first. The description bytes keep
                            // any padding nulls, because removeNullFromString is not applied here.
                            ResultTable["UniqueKey"] = oTORRIRIAHecho.TipoMercadoNuevo_90.ToString()              //USHORT
                                                        + "." + oTORRIRIAHecho.TipoValor_0.ToString()            //USHORT
                                                        + "." + oTORRIRIAHecho.Bolsa_88.ToString()               //USHORT
                                                        + "." + Utils.Util.getASCIIStringFromByteArray(oTORRIRIAHecho.Descripcion_2);     //CHAR[20]

                            ResultTable["Muestra"] = "0";

                            ResultTable["TipoValor"] = oTORRIRIAHecho.TipoValor_0.ToString();                        //USHORT
                            ResultTable["Descripcion"] = Utils.Util.removeNullFromString(Utils.Util.getASCIIStringFromByteArray(oTORRIRIAHecho.Descripcion_2));     //CHAR[20]

                            ResultTable["Comprador"] = oTORRIRIAHecho.Comprador_16.ToString();                       //ULONG
                            ResultTable["Vendedor"] = oTORRIRIAHecho.Vendedor_18.ToString();                         //ULONG 

                            //The USHORT type represents an unsigned 2-byte integer.The value field holds a number ranging between 0 and 65,535.The USHORT type is exactly the same as the WORD type.
                            ushort nFechaTORRIRIA = oTORRIRIAHecho.Fecha_24;

                            ResultTable["Fecha"] = nFechaTORRIRIA.ToString();                                           //USHORT
                            // Hora goes through GetHourMinute, while HoraUltimo and HoraCompleta
                            // come from their own fields through GetHourFull. That gives hh:mm for
                            // Hora and hh:mm:ss for the other two.
                            ResultTable["Hora"] = GetHourMinute(oTORRIRIAHecho.Hora_26.ToString());                  //ULONG

                            ResultTable["HoraUltimo"] = GetHourFull(oTORRIRIAHecho.HoraUltimo_176.ToString());       //ULONG
                            ResultTable["FechaUltimo"] = oTORRIRIAHecho.FechaUltimo_174.ToString();                  //USHORT

                            ResultTable["HoraCompleta"] = GetHourFull(oTORRIRIAHecho.HoraCompleta_145.ToString());   //ULONG

                            ResultTable["Volumen"] = oTORRIRIAHecho.Volumen_30.ToString();                          //ULONG    
                            // TORRIRIA amounts and prices are divided by 1000 before publishing.
                            // Example: a raw price of 25500 gives "25.50".
                            ResultTable["Importe"] = (oTORRIRIAHecho.Importe_34 / 1000).ToString();                    //DOUBLE  
                            
                            

                            float fPrecio;
                            float fPrecioUHA;
                            float fVariacionUnitaria;
                            float fVarPorcentual;

                            // The variations are computed on the raw, unscaled prices. The unit
                            // variation is divided by 1000 when written, while the percentage
                            // needs no scaling because the factor cancels. Example: 25500 against
                            // 25000 gives "0.50" and "2.00".
                            fPrecio = oTORRIRIAHecho.Precio_42;
                            fPrecioUHA = oTORRIRIAHecho.PrecioUHA_46;

                            fVariacionUnitaria = fPrecio - fPrecioUHA;

                            if (fPrecio == fPrecioUHA)
                            {
                                fVarPorcentual = 0;
                            }
                            else
                            {
                                fVarPorcentual = fVariacionUnitaria * 100.0f / fPrecioUHA;
                            }

                            // PPP is read as a double and narrowed to float. When it is 0 or less,
                            // the current price is used instead, as in the Integrado case.
                            double fPPP;
                            float fPrecioPromedioPonderado;

                            fPPP = oTORRIRIAHecho.PPP_133;

                            if (fPPP > 0)          //si el campo PPP llego en 0, quiere decir que el campo no tiene valor y no se edita, así que se da el valor de Precio
                            {
                                fPrecioPromedioPonderado = (float)fPPP;
                            }
                            else
                            {
                                fPrecioPromedioPonderado = fPrecio;
                            }

                            ResultTable["ValorActualPPP"] = (fPrecioPromedioPonderado / 1000).ToString("N2", new CultureInfo("en-US"));                      //FLOAT
                            ResultTable["Precio"] = (fPrecio / 1000).ToString("N2", new CultureInfo("en-US"));                       //FLOAT
                            ResultTable["PrecioAcc"] = (fPrecio / 1000).ToString("N6", new CultureInfo("en-US"));                      //FLOAT
                            ResultTable["PrecioUHA"] = (fPrecioUHA / 1000).ToString("N2", new CultureInfo("en-US"));                   //FLOAT

                            ResultTable["VariacionUnitaria"] = (fVariacionUnitaria / 1000).ToString("N2", new CultureInfo("en-US"));     //FLOAT
                            ResultTable["VariacionPorcentual"] = fVarPorcentual.ToString("N2", new CultureInfo("en-US"));    //FLOAT
                            ResultTable["VariacionPorcentualAcc"] = fVarPorcentual.ToString("N6", new CultureInfo("en-US"));    //FLOAT


                            // Movimiento is stored as a char, as in the BIVA trade case. For
                            // discarded movements the price fields above are already in the table.
                            ResultTable["Movimiento"] = System.Convert.ToChar(oTORRIRIAHecho.Movimiento_60);                          //CHAR

                            if (ResultTable["Movimiento"].ToString() != "A" && ResultTable["Movimiento"].ToString() != "C")
                            {
                                // Non-A/C movements keep the record under a "TORRIRIA.Descartado"
                                // prefix with no dot and skip the totals. The price fields above
                                // are still written for them.
                                ResultTable["UniqueKey"] = "TORRIRIA.Descartado" + ResultTable["UniqueKey"];
                            }
                            else
                            {
                                // The totals and ranges are divided by 1000 and written with plain
                                // ToString, without the en-US number format used for the prices
                                // above.
                                ResultTable["VolumenTotal"] = oTORRIRIAHecho.VolumenTotal_62.ToString();                                //ULONG    

                                ResultTable["ImporteTotal"] = (oTORRIRIAHecho.ImporteTotal_66 / 1000).ToString();                          //DOUBLE   

                                ResultTable["PrecioMaxDia"] = (oTORRIRIAHecho.PrecioMaxDia_74 / 1000).ToString();                      //FLOAT
                                ResultTable["PrecioMinDia"] = (oTORRIRIAHecho.PrecioMinDia_78 / 1000).ToString();                      //FLOAT

                                ResultTable["NumOperaciones"] = oTORRIRIAHecho.NumOperaciones_82.ToString();                            //ULONG

                                ResultTable["PrecioApertura"] = (oTORRIRIAHecho.PrecioApertura_128 / 1000).ToString();                  //FLOAT

                                ResultTable["PrecioMax12m"] = (oTORRIRIAHecho.PrecioMaximo_52/1000).ToString();                      //FLOAT
                                ResultTable["PrecioMin12m"] = (oTORRIRIAHecho.PrecioMinimo_56 / 1000).ToString();                      //FLOAT

                                ResultTable["PicoLote"] = Utils.Util.removeNullFromString(Utils.Util.getASCIIStringFromByteArray(oTORRIRIAHecho.PicoLoteStr_157));      //CHAR

                                ResultTable["PicoLote"] = ResultTable["PicoLote"].ToString().Trim();        //Viene un caracter vailado con ACII 32

                                if (ResultTable["PicoLote"].ToString() == "") ResultTable["PicoLote"] = "L";

                                // "1" or "0", depending on whether the first byte equals 1.
                                if (oTORRIRIAHecho.GraficarStr_180[0] == 1) ResultTable["Graficar"] = "1"; else ResultTable["Graficar"] = "0";

                                if (ResultTable["Movimiento"].ToString() == "C") ResultTable["Graficar"] = "1";  //Para que checa una cancelacion inserte el mismo hecho

                                if (Parser.DataFeed.DataParser.bTrace_TORRIRIA && Parser.DataFeed.DataParser.bTrace_Hechos && Parser.DataFeed.DataParser.strTraceSymbol != null && (Parser.DataFeed.DataParser.strTraceSymbol.Contains("*.*.*.*") || Parser.DataFeed.DataParser.strTraceSymbol.Contains(ResultTable["UniqueKey"].ToString())))
                                {
                                    ResultTable["LogParser"] = "1";
                                    LogDataPacket(ResultTable, ConsoleColor.DarkYellow);
                                }
                            }

                            
                            break;
                        case DataStructs.StructuredDataType.TORRIRIAPosturasMercadoCapitales:
                            DataStructs.PosturasMercadosCapitales oPosturas = (DataStructs.PosturasMercadosCapitales)this.structuredData;

                            ResultTable["TipoPaquete"] = "TORRIRIAPostura";

                            // Exchange is always "0" in TORRIRIA posture keys. Example: "P.1.3.0.ABC".
                            ResultTable["UniqueKey"] = "P." + oPosturas.TipoMercado_26.ToString()              //USHORT
                                                        + "." + oPosturas.TipoValor_0.ToString()                //USHORT
                                                        + ".0."                                                 //USHORT
                                                        + oPosturas.Descripcion;                                //CHAR[20]

                            ResultTable["EmisoraSerie"] = oPosturas.Descripcion;                                //CHAR[20]

                            ResultTable["Muestra"] = "4";
                            // Hora goes through GetHourMinute here, not GetHourFull as in the
                            // other posture cases, so it has no seconds.
                            ResultTable["Hora"] = GetHourMinute(oPosturas.Hora_22.ToString());                  //ULONG
                            ResultTable["Fecha"] = oPosturas.Fecha_4.ToString();                                //USHORT

                            ResultTable["VolVentaPostura"] = oPosturas.VolumenVenta_6.ToString("#,##0");       //ULONG
                            // The displayed prices are divided by 1000, and so is the spread below.
                            ResultTable["VentaPostura"] = (oPosturas.PrecioVenta_10 / 1000).ToString("N2", new CultureInfo("en-US"));        //FLOAT

                            ResultTable["VolCompraPostura"] = oPosturas.VolumenCompra_14.ToString("#,##0");        //ULONG
                            ResultTable["CompraPostura"] = (oPosturas.PrecioCompra_18 / 1000).ToString("N2", new CultureInfo("en-US"));      //FLOAT

                            if (oPosturas.PrecioVenta_10 != 0 && oPosturas.PrecioCompra_18 != 0)
                            {
                                nDifPrecio = (oPosturas.PrecioVenta_10 - oPosturas.PrecioCompra_18) / 1000;

                                // The percentage uses the unscaled prices. The ratio is the same
                                // with or without the factor of 1000.
                                nDifPrecioPorcent = 100 * ((oPosturas.PrecioVenta_10 / oPosturas.PrecioCompra_18) - 1);
                            }
                            ResultTable["Spread"] = nDifPrecio.ToString("N2", new CultureInfo("en-US"));                        //FLOAT
                            ResultTable["SpreadPorcentaje"] = nDifPrecioPorcent.ToString("N4", new CultureInfo("en-US"));       //FLOAT

                            // No wildcard check here. Substring(2) drops "P." before matching.
                            if (Parser.DataFeed.DataParser.bTrace_TORRIRIA && Parser.DataFeed.DataParser.bTrace_Posturas && Parser.DataFeed.DataParser.strTraceSymbol != null && Parser.DataFeed.DataParser.strTraceSymbol.Contains(ResultTable["UniqueKey"].ToString().Substring(2)))
                            {
                                ResultTable["LogParser"] = "1";
                                LogDataPacket(ResultTable, ConsoleColor.Yellow);
                            }
                            break;
                        case DataStructs.StructuredDataType.TORRIRIAIndiceIPC:
                            DataStructs.TORRIRIAIndiceIPC oIPC = (DataStructs.TORRIRIAIndiceIPC)this.structuredData;

                            ResultTable["TipoPaquete"] = "BMVIPC";

                            ResultTable["Muestra"] = "46";
                            // The key comes ready-made from the record's UK field rather than
                            // being built here.
                            ResultTable["UniqueKey"] = oIPC.UK.ToString();
                            ResultTable["Mercado"] = oIPC.Mercado_2.ToString();

                            ResultTable["TipoValor"] = oIPC.TipoValor_46.ToString();                            //USHORT

                            ResultTable["Fecha"] = oIPC.Fecha_6.ToString();                                     //ULONG
                            ResultTable["FechaUltimo"] = oIPC.FechaIndiceAnterior_36.ToString();                //USHORT

                            ResultTable["Hora"] = GetHourMinute(oIPC.Hora_4.ToString());                        //ULONG
                            ResultTable["HoraCompleta"] = GetHourFull(oIPC.HoraCompleta_62.ToString());       //ULONG
                            
                            // Precio keeps six decimals here, the same as PrecioAcc, unlike the
                            // stock cases that round Precio to two.
                            ResultTable["Precio"] = oIPC.Indice_8.ToString("N6", new CultureInfo("en-US"));                         //FLOAT
                            ResultTable["PrecioAcc"] = oIPC.Indice_8.ToString("N6", new CultureInfo("en-US"));                      //FLOAT
                            ResultTable["PrecioUHA"] = oIPC.IndiceAnterior_32.ToString("N2", new CultureInfo("en-US"));               //FLOAT

                            ResultTable["VariacionUnitaria"] = oIPC.VariacionUnitaria_12.ToString("N2", new CultureInfo("en-US"));   //FLOAT
                            // VariacionPorcentual is taken from the record as sent. Only the Acc
                            // value is computed here, from the current and previous index.
                            ResultTable["VariacionPorcentual"] = oIPC.VariacionPorcentual_16.ToString("N2", new CultureInfo("en-US"));     //FLOAT
                            ResultTable["VariacionPorcentualAcc"] = CalculatePercentageChange(oIPC.Indice_8, oIPC.IndiceAnterior_32).ToString("N6", new CultureInfo("en-US"));     //FLOAT

                            // Volume and amount use "#,##0" in the current culture, which rounds
                            // away any decimals.
                            ResultTable["Volumen"] = oIPC.Volumen_20.ToString("#,##0");                                             //ULONG
                            ResultTable["Importe"] = oIPC.Importe_24.ToString("#,##0");                                             //DOUBLE
                            ResultTable["PrecioMaxDia"] = oIPC.IndiceMaximoDia_38.ToString("N2", new CultureInfo("en-US"));          //FLOAT
                            ResultTable["PrecioMinDia"] = oIPC.IndiceMinimoDia_42.ToString("N2", new CultureInfo("en-US"));          //FLOAT

                            if (Parser.DataFeed.DataParser.strTraceSymbol != null && Parser.DataFeed.DataParser.strTraceSymbol.Contains(ResultTable["UniqueKey"].ToString()))
                            {
                                LogDataPacket(ResultTable, ConsoleColor.DarkYellow);
                            }

                            break;
                        case DataStructs.StructuredDataType.AccionesUSA:
                            DataStructs.AccionesUSAItem oAccionesUSA = (DataStructs.AccionesUSAItem)this.structuredData;

                            ResultTable["TipoPaquete"] = "USAHecho";

                            // The key uses the record's market, type and exchange numbers and its
                            // cleaned symbol. Example: "4096.50.25.XYZ" for those numbers and
                            // symbol XYZ.
                            ResultTable["UniqueKey"] = oAccionesUSA.TipoMercado_var.ToString()
                                                        + "." + oAccionesUSA.TipoValor_var.ToString()
                                                        + "." + oAccionesUSA.Bolsa_var.ToString()
                                                        + "." + Utils.Util.removeNullFromString(Utils.Util.getASCIIStringFromByteArray(oAccionesUSA.Simbolo_var));

                            ResultTable["Muestra"] = "52";

                            // Records whose header type is AccionesUSAVersionMD always publish the
                            // three key numbers. Other versions publish them only when
                            // banderaLlaveWS2K is set. Simbolo is written in both branches.
                            if (oAccionesUSA.StructHeaderDatos.usTipo_0 != (ushort)Catalogo.TipoStrucDatos.AccionesUSAVersionMD)
                            {
                                ResultTable["Simbolo"] = Utils.Util.removeNullFromString(Utils.Util.getASCIIStringFromByteArray(oAccionesUSA.Simbolo_var));
                                if (oAccionesUSA.banderaLlaveWS2K)
                                {
                                    ResultTable["Bolsa"] = oAccionesUSA.Bolsa_var.ToString();
                                    ResultTable["TipoMercado"] = oAccionesUSA.TipoMercado_var.ToString();
                                    ResultTable["TipoValor"] = oAccionesUSA.TipoValor_var.ToString();
                                }
                            }
                            else
                            {
                                ResultTable["Simbolo"] = Utils.Util.removeNullFromString(Utils.Util.getASCIIStringFromByteArray(oAccionesUSA.Simbolo_var));
                                ResultTable["TipoMercado"] = oAccionesUSA.TipoMercado_var.ToString();
                                ResultTable["TipoValor"] = oAccionesUSA.TipoValor_var.ToString();
                                ResultTable["Bolsa"] = oAccionesUSA.Bolsa_var.ToString();
                            }

                            // Each optional field is written only when its flag is set, so a
                            // cleared flag leaves the key missing rather than zero.
                            if (oAccionesUSA.banderaTipoMovimiento) ResultTable["TipoMovimiento"] = oAccionesUSA.TipoMovimiento_19.ToString();
                            if (oAccionesUSA.banderaPosturaVenta_Precio) ResultTable["PosturaVenta_Precio"] = oAccionesUSA.PosturaVenta_Precio_20.ToString();
                            if (oAccionesUSA.banderaPosturaVenta_Bolsa) ResultTable["PosturaVenta_Bolsa"] = oAccionesUSA.PosturaVenta_Bolsa_24.ToString();
                            if (oAccionesUSA.banderaPosturaVenta_Fecha) ResultTable["PosturaVenta_Fecha"] = oAccionesUSA.PosturaVenta_Fecha_25.ToString();
                            if (oAccionesUSA.banderaPosturaVenta_Hora) ResultTable["PosturaVenta_Hora"] = oAccionesUSA.PosturaVenta_Hora_27.ToString();
                            if (oAccionesUSA.banderaPosturaVenta_Volumen) ResultTable["PosturaVenta_Volumen"] = oAccionesUSA.PosturaVenta_Volumen_29.ToString();
                            if (oAccionesUSA.banderaPosturaCompra_Precio) ResultTable["PosturaCompra_Precio"] = oAccionesUSA.PosturaCompra_Precio_33.ToString();
                            if (oAccionesUSA.banderaPosturaCompra_Bolsa) ResultTable["PosturaCompra_Bolsa"] = oAccionesUSA.PosturaCompra_Bolsa_37.ToString();
                            if (oAccionesUSA.banderaPosturaCompra_Fecha) ResultTable["PosturaCompra_Fecha"] = oAccionesUSA.PosturaCompra_Fecha_38.ToString();
                            if (oAccionesUSA.banderaPosturaCompra_Hora) ResultTable["PosturaCompra_Hora"] = oAccionesUSA.PosturaCompra_Hora_40.ToString();
                            if (oAccionesUSA.banderaPosturaCompra_Volumen) ResultTable["PosturaCompra_Volumen"] = oAccionesUSA.PosturaCompra_Volumen_42.ToString();

                            if (oAccionesUSA.banderaHecho_Precio)
                            {
                                ResultTable["Precio"] = oAccionesUSA.Hecho_Precio_46.ToString("N2", new CultureInfo("en-US"));
                                ResultTable["PrecioAcc"] = oAccionesUSA.Hecho_Precio_46.ToString("N6", new CultureInfo("en-US"));
                            }
                            if (oAccionesUSA.banderaHecho_Bolsa) ResultTable["Hecho_Bolsa"] = oAccionesUSA.Hecho_Bolsa_50.ToString();
                            if (oAccionesUSA.banderaHecho_Fecha) ResultTable["Hecho_Fecha"] = oAccionesUSA.Hecho_Fecha_51.ToString();
                            // A trade time sets Hora through GetHourMinute. Without the flag, Hora
                            // stays absent.
                            if (oAccionesUSA.banderaHecho_Hora) ResultTable["Hora"] = GetHourMinute(oAccionesUSA.Hecho_Hora_53.ToString());
                            if (oAccionesUSA.banderaHecho_Volumen) ResultTable["Hecho_Volumen"] = oAccionesUSA.Hecho_Volumen_55.ToString();
                            if (oAccionesUSA.banderaPrecioApertura) ResultTable["PrecioApertura"] = oAccionesUSA.PrecioApertura_59.ToString();
                            if (oAccionesUSA.banderaPrecioMaximo)
                            {
                                ResultTable["PrecioMaximo"] = oAccionesUSA.PrecioMaximo_63.ToString();
                                ResultTable["PrecioMaxDia"] = oAccionesUSA.PrecioMaximo_63.ToString();
                            }
                            if (oAccionesUSA.banderaPrecioMinimo)
                            {
                                ResultTable["PrecioMinimo"] = oAccionesUSA.PrecioMinimo_67.ToString();
                                ResultTable["PrecioMinDia"] = oAccionesUSA.PrecioMinimo_67.ToString();
                            }
                            if (oAccionesUSA.banderaConvenio) ResultTable["Convenio"] = oAccionesUSA.Convenio_71.ToString();
                            // The accumulated volume is divided by 1000 before formatting with
                            // "#,##0" in the current culture.
                            if (oAccionesUSA.banderaVolumenAcumulado) ResultTable["VolumenTotal"] = (oAccionesUSA.VolumenAcumulado_75 / 1000).ToString("#,##0");
                            if (oAccionesUSA.banderaNumeroOperaciones) ResultTable["NumeroOperaciones"] = oAccionesUSA.NumeroOperaciones_79.ToString();
                            if (oAccionesUSA.banderaPrecioCierre) ResultTable["PrecioUHA"] = oAccionesUSA.PrecioCierre_81.ToString("N2", new CultureInfo("en-US"));

                            // The variation needs both a trade price and a close. Otherwise no
                            // variation keys are written. Example: 101 against 100 gives "1.00"
                            // and "1.00".
                            if (oAccionesUSA.banderaPrecioCierre && oAccionesUSA.banderaHecho_Precio)
                            {
                                float fPrecioUSA = oAccionesUSA.Hecho_Precio_46;
                                float fPrecioCierreUSA = oAccionesUSA.PrecioCierre_81;
                                float fVariacionUnitariaUSA = fPrecioUSA - fPrecioCierreUSA;
                                float fVarPorcentualUSA;

                                if (fPrecioUSA == fPrecioCierreUSA)
                                {
                                    fVarPorcentualUSA = 0;
                                }
                                else
                                {
                                    fVarPorcentualUSA = fVariacionUnitariaUSA * 100.0f / fPrecioCierreUSA;
                                }

                                ResultTable["VariacionUnitaria"] = fVariacionUnitariaUSA.ToString("N2", new CultureInfo("en-US"));
                                ResultTable["VariacionPorcentual"] = fVarPorcentualUSA.ToString("N2", new CultureInfo("en-US"));
                                ResultTable["VariacionPorcentualAcc"] = fVarPorcentualUSA.ToString("N6", new CultureInfo("en-US"));

                                // For this one combination of market 4096, type 50 and exchange
                                // 25, the unit variation is written again with four decimals.
                                if (oAccionesUSA.TipoMercado_var == 4096 && oAccionesUSA.TipoValor_var == 50 && oAccionesUSA.Bolsa_var == 25)
                                {
                                    ResultTable["VariacionUnitaria"] = fVariacionUnitariaUSA.ToString("N4", new CultureInfo("en-US"));
                                }
                            }

                            if (oAccionesUSA.banderaFechaPrecioCierre)
                            {
                                ResultTable["FechaPrecioCierre"] = oAccionesUSA.FechaPrecioCierre_85.ToString();
                                ResultTable["FechaUltimo"] = oAccionesUSA.FechaPrecioCierre_85.ToString();
                            }
                            if (oAccionesUSA.banderaRaiz) ResultTable["Raiz"] = Utils.Util.removeNullFromString(Utils.Util.getASCIIStringFromByteArray(oAccionesUSA.Raiz_87));
                            if (oAccionesUSA.banderaFechaExpiracion) ResultTable["FechaExpiracion"] = oAccionesUSA.FechaExpiracion_100.ToString();
                            if (oAccionesUSA.banderaPrecioEjercicio) ResultTable["PrecioEjercicio"] = oAccionesUSA.PrecioEjercicio_102.ToString();
                            if (oAccionesUSA.banderaIndicadorPutCall) ResultTable["IndicadorPutCall"] = oAccionesUSA.IndicadorPutCall_106.ToString();
                            if (oAccionesUSA.banderaContratosPorVencer) ResultTable["ContratosPorVencer"] = oAccionesUSA.ContratosPorVencer_107.ToString();
                            if (oAccionesUSA.banderaCodigoPais) ResultTable["CodigoPais"] = oAccionesUSA.CodigoPais_111.ToString();
                            if (oAccionesUSA.banderaProveedor) ResultTable["Proveedor"] = oAccionesUSA.Proveedor_113.ToString();

                            // The spread needs both price flags and two non-zero prices, yet
                            // Spread and SpreadPorcentaje are written in every case, as "0.0000"
                            // when those conditions are not met.
                            if (oAccionesUSA.banderaPosturaVenta_Precio && oAccionesUSA.banderaPosturaCompra_Precio)
                            {
                                if (oAccionesUSA.PosturaVenta_Precio_20 != 0 && oAccionesUSA.PosturaCompra_Precio_33 != 0)
                                {
                                    nDifPrecio = oAccionesUSA.PosturaVenta_Precio_20 - oAccionesUSA.PosturaCompra_Precio_33;

                                    nDifPrecioPorcent = 100 * ((oAccionesUSA.PosturaVenta_Precio_20 / oAccionesUSA.PosturaCompra_Precio_33) - 1);
                                }
                            }
                            ResultTable["Spread"] = nDifPrecio.ToString("N4", new CultureInfo("en-US"));
                            ResultTable["SpreadPorcentaje"] = nDifPrecioPorcent.ToString("N4", new CultureInfo("en-US"));

                            // This trace checks only that the symbol contains the key, with no
                            // feed switch, and adds no LogParser flag.
                            if (Parser.DataFeed.DataParser.strTraceSymbol != null && Parser.DataFeed.DataParser.strTraceSymbol.Contains(ResultTable["UniqueKey"].ToString()))
                            {
                                LogDataPacket(ResultTable, ConsoleColor.DarkYellow);
                            }

                            break;
                        case DataStructs.StructuredDataType.Dolar:
                            DataStructs.DolarItem oDolar = (DataStructs.DolarItem)this.structuredData;

                            ResultTable["TipoPaquete"] = "Dolar";
                            // The key is the fixed "4096.8.0." prefix plus the provider text, so
                            // each provider has one key.
                            ResultTable["UniqueKey"] = "4096.8.0." + Utils.Util.getStringFromByteArray(oDolar.Proveedor);
                            ResultTable["Muestra"] = "43";

                            ResultTable["Proveedor"] = Utils.Util.getStringFromByteArray(oDolar.Proveedor);
                            ResultTable["Hora"] = GetHourMinute(oDolar.usHora_8.ToString());

                            // Each value is published only when its flag is set. The values use
                            // plain ToString in the current culture.
                            if (oDolar.bIndicadorCierre) ResultTable["IndicadorCierre"] = oDolar.btIndicCierre.ToString();
                            if (oDolar.bCompraPrecio) ResultTable["CompraCash"] = oDolar.fComparaPrecio.ToString();
                            if (oDolar.bVentaPrecio) ResultTable["VentaCash"] = oDolar.fVentaPrecio.ToString();
                            if (oDolar.bCompraVarPts) ResultTable["CashCompraVarPTS"] = oDolar.fCompraVarPTS.ToString();
                            if (oDolar.bVentaVarPts) ResultTable["CashVentaVarPTS"] = oDolar.fVentaVarPTS.ToString();
                            if (oDolar.bH24CompraPrecio) ResultTable["Compra24Hr"] = oDolar.fH24CompraPrecio.ToString();
                            if (oDolar.bH24VentaPrecio) ResultTable["Venta24Hr"] = oDolar.fH24VentaPrecio.ToString();
                            if (oDolar.bH24CompraVarPts) ResultTable["Compra24HVarPTS"] = oDolar.fH24CompraVarPTS.ToString();
                            if (oDolar.bH24VentaVarPts) ResultTable["Venta24HVarPTS"] = oDolar.fH24VentaVarPTS.ToString();
                            if (oDolar.bH48CompraPrecio) ResultTable["Compra48Hr"] = oDolar.fH48CompraPrecio.ToString();
                            if (oDolar.bH48VentaPrecio) ResultTable["Venta48Hr"] = oDolar.fH48VentaPrecio.ToString();
                            if (oDolar.bH48VarCompraPts) ResultTable["Compra48HVarPTS"] = oDolar.fH48CompraVarPTS.ToString();
                            if (oDolar.bH48VarVentaPts) ResultTable["Venta48HVarPTS"] = oDolar.fH48VentaVarPTS.ToString();
                            if (oDolar.bDatosCashSpread) ResultTable["SpreadCash"] = oDolar.fDatosSpread.ToString();
                            if (oDolar.bH24Spread) ResultTable["Spread24H"] = oDolar.fH24Spread.ToString();
                            if (oDolar.bH48Spread) ResultTable["Spread48H"] = oDolar.fH48Spread.ToString();
                            if (oDolar.bDolarRepres) ResultTable["DolarRepresentativo"] = oDolar.fDolarRep.ToString();
                            if (oDolar.bDolarBase) ResultTable["DolarBase"] = oDolar.fDolarBase.ToString();
                            if (oDolar.bFechaCaducidad) ResultTable["FechaCaducidad"] = oDolar.usFechaCaduc.ToString();
                            if (oDolar.bH48VentaMax) ResultTable["VentaMax48H"] = oDolar.fH48VentaMax.ToString();
                            if (oDolar.bH48VentaMin) ResultTable["VentaMin48H"] = oDolar.fH48VentaMin.ToString();

                            break;
                        case DataStructs.StructuredDataType.PaginasLAST:
                            DataStructs.PageItemCAMPO_LAST oPaginaLast = (DataStructs.PageItemCAMPO_LAST)this.structuredData;

                            ResultTable["TipoPaquete"] = "PaginasLAST";
                            // Page field keys are "T." plus template folio, page number and field
                            // number. Example: "T.12.3.7".
                            ResultTable["UniqueKey"] = "T." + oPaginaLast.usFolioTemplate.ToString() + "." + oPaginaLast.usNumPagina.ToString() + "." + oPaginaLast.sNumero_Campo_0.ToString();
                            ResultTable["Muestra"] = "48";
                            ResultTable["SubMuestra"] = "0";

                            ResultTable["Fecha"] = oPaginaLast.usFecha.ToString();
                            ResultTable["fgRecord"] = oPaginaLast.bRecord.ToString();
                            ResultTable["fgNoRecord"] = oPaginaLast.bNoRecord.ToString();
                            ResultTable["fgDepOnDay"] = oPaginaLast.bDependsofDate.ToString();
                            ResultTable["fgResOnDayOver"] = oPaginaLast.bResetonDayOver.ToString();
                            ResultTable["Color"] = oPaginaLast.byColor_4.ToString();
                            ResultTable["Font"] = oPaginaLast.byFont_3.ToString();
                            // The field text is trimmed of surrounding spaces. The template case
                            // below keeps its text as received.
                            ResultTable["Texto"] = oPaginaLast.strTexto.ToString().Trim();
                            ResultTable["FolioTemplate"] = oPaginaLast.usFolioTemplate.ToString();
                            ResultTable["NumPagina"] = oPaginaLast.usNumPagina.ToString();
                            ResultTable["NumCampo"] = oPaginaLast.sNumero_Campo_0.ToString();

                            break;
                        case DataStructs.StructuredDataType.PaginasTEMPLATE:
                            DataStructs.PageItemCAMPO_TEM oPaginaTemplate = (DataStructs.PageItemCAMPO_TEM)this.structuredData;

                            ResultTable["TipoPaquete"] = "PaginasTEMPLATE";
                            // Same key pattern as PaginasLAST, so a template field and its last
                            // value share a key. TipoPaquete and SubMuestra tell them apart.
                            ResultTable["UniqueKey"] = "T." + oPaginaTemplate.usFolioTemplate.ToString() + "." + oPaginaTemplate.usNumPagina.ToString() + "." + oPaginaTemplate.usNum_Campo_0.ToString();
                            ResultTable["Muestra"] = "47";
                            ResultTable["SubMuestra"] = "1";

                            ResultTable["Fecha"] = oPaginaTemplate.usFecha.ToString();
                            ResultTable["fgRecord"] = oPaginaTemplate.bRecord.ToString();
                            ResultTable["fgNoRecord"] = oPaginaTemplate.bNoRecord.ToString();
                            ResultTable["fgDepOnDay"] = oPaginaTemplate.bDependsofDate.ToString();
                            ResultTable["fgResOnDayOver"] = oPaginaTemplate.bResetonDayOver.ToString();
                            ResultTable["NumCampo"] = oPaginaTemplate.usNum_Campo_0.ToString();
                            ResultTable["CampoReset"] = oPaginaTemplate.usCampo_en_Reset_2.ToString();
                            ResultTable["Font"] = oPaginaTemplate.byFont_4.ToString();
                            ResultTable["Color"] = oPaginaTemplate.byColor_5.ToString();
                            ResultTable["Renglon"] = oPaginaTemplate.byRenglon_6.ToString();
                            ResultTable["Columna"] = oPaginaTemplate.byColumna_7.ToString();
                            ResultTable["LongMax"] = oPaginaTemplate.bylong_max_8.ToString();
                            ResultTable["LongTexto"] = oPaginaTemplate.bylong_texto_9.ToString();
                            ResultTable["Texto"] = oPaginaTemplate.strTexto;
                            ResultTable["FolioTemplate"] = oPaginaTemplate.usFolioTemplate.ToString();
                            ResultTable["NumPagina"] = oPaginaTemplate.usNumPagina.ToString();

                            break;
                        case DataStructs.StructuredDataType.PaginasBAJA:
                            DataStructs.PageItemBaja oPaginaBaja = (DataStructs.PageItemBaja)this.structuredData;

                            ResultTable["TipoPaquete"] = "PaginasBAJA";
                            // The key names only template and page, with no field number. Example:
                            // "T.12.3".
                            ResultTable["UniqueKey"] = "T." + oPaginaBaja.usFolio_Template_2.ToString() + "." + oPaginaBaja.usNumPagina_0.ToString();
                            ResultTable["Muestra"] = "49";
                            ResultTable["SubMuestra"] = "2";

                            ResultTable["Fecha"] = oPaginaBaja.usFecha.ToString();
                            ResultTable["fgRecord"] = oPaginaBaja.bRecord.ToString();
                            ResultTable["fgNoRecord"] = oPaginaBaja.bNoRecord.ToString();
                            ResultTable["fgDepOnDay"] = oPaginaBaja.bDependsofDate.ToString();
                            ResultTable["fgResOnDayOver"] = oPaginaBaja.bResetonDayOver.ToString();
                            ResultTable["FolioTemplate"] = oPaginaBaja.usFolio_Template_2.ToString();
                            ResultTable["NumPagina"] = oPaginaBaja.usNumPagina_0.ToString();

                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // A failure anywhere in the switch is logged and reported. The method then
                // continues with whatever keys were written before the failure.
                DateTime localDate = DateTime.Now;
                string msgErr = "\n[" + localDate.ToShortDateString() + " " + localDate.ToShortTimeString();
                msgErr += "] Error on MelrovoStructuredDataDecorator.cs:convertStructuredDataToDictionary ";
                Utils.LSAdapterLoggerByDate.Instance.log(msgErr + e.Message, ConsoleColor.DarkYellow);
                Utils.LSAdapterLoggerByDate.Instance.log(msgErr + e.InnerException?.ToString(), ConsoleColor.DarkYellow);
                Utils.LSAdapterLoggerByDate.Instance.log(msgErr + e.StackTrace, ConsoleColor.DarkYellow);
                Sentry.SentrySdk.CaptureException(e);
            }


            // The statistics calls run after the try, even after a caught failure, and read
            // TipoPaquete and RawData directly. Each packet adds its raw length plus 16 to a
            // per-type byte count and to TotalBytes, and adds one to a per-type "-PKG" count and
            // to TotalPackages.
            Parser.DataFeed.Statistics.addStat(ResultTable["TipoPaquete"].ToString(), this.structuredData.RawData.Length + 16, true);
            Parser.DataFeed.Statistics.addStat(ResultTable["TipoPaquete"].ToString()+"-PKG", 1, true);

            Parser.DataFeed.Statistics.addStat("TotalBytes", this.structuredData.RawData.Length + 16, false);
            Parser.DataFeed.Statistics.addStat("TotalPackages", 1, false);

            return ResultTable;
        }

        //DO NOT DELETE THIS INHERIT METHODS !!!!
        public override int getHeaderTotalBytes()
        {
            // The header size comes from the wrapped record, so it follows that record's concrete
            // type.
            return this.structuredData.getHeaderTotalBytes();
        }
        public override DataStructs.StructuredData getStructuredDataType()
        {
            return this.structuredData.getStructuredDataType();
        }

        /// <summary>
        /// The conversion switch depends on this: the enum comes from the wrapped record, which
        /// matches the type each case casts to.
        /// </summary>
        public override DataStructs.StructuredDataType getStructuredDataTypeEnum()
        {
            return this.structuredData.getStructuredDataTypeEnum();
        }

        /// <summary>
        /// Parsing fills the wrapped record. The decorator itself holds no parsed fields, so the
        /// conversion sees exactly what this call wrote.
        /// </summary>
        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            this.structuredData.fillVariables(rawData, isBufferLittleEndian);
        }

        /// <summary>
        /// Splits a digit string into hours and minutes: the last two characters are the minutes,
        /// and everything before them is the hour, padded to two digits. Examples: "1430" gives
        /// "14:30", "930" gives "09:30", "45" gives "00:45" and "5" gives "00:05". A null input
        /// throws on Length, is logged, and returns ":".
        /// </summary>
        public static String GetHourMinute(String strHourMinute)
        {
            String strComplete = "";
            String strMax100 = "";        //Máximo 100 minutos 

            try
            {
                int nLen = strHourMinute.Length;
                // Inputs of one or two characters return early with a "00" hour, padding a single
                // digit to two.
                if (nLen < 2)
                    return "00:0" + strHourMinute;
                if (nLen == 2)
                    return "00:" + strHourMinute;


                strComplete = strHourMinute.Substring(0, nLen - 2);
                // Only a single hour digit is padded. Longer prefixes are kept whole, so "12345"
                // gives "123:45".
                if (strComplete.Length == 1) strComplete = "0" + strComplete;

                strMax100 = strHourMinute.Substring(nLen - 2);

            }
            catch (Exception e)
            {
                DateTime localDate = DateTime.Now;
                string msgErr = "\n[" + localDate.ToShortDateString() + " " + localDate.ToShortTimeString();
                msgErr += "] Error on MelrovoStructuredDataDecorator.cs:GetHourMinute ";
                Utils.LSAdapterLoggerByDate.Instance.log(msgErr + e.Message, ConsoleColor.DarkYellow);
                Utils.LSAdapterLoggerByDate.Instance.log(msgErr + e.InnerException?.ToString(), ConsoleColor.DarkYellow);
                Utils.LSAdapterLoggerByDate.Instance.log(msgErr + e.StackTrace, ConsoleColor.DarkYellow);
                Sentry.SentrySdk.CaptureException(e);
            }

            return strComplete + ":" + strMax100;
        }


        /// <summary>
        /// Turns a time of three or four digits into hh:mm. With fewer than four characters the
        /// first one is the hour and gets a leading zero; otherwise the first two are the hour.
        /// Examples: "930" gives "09:30" and "1430" gives "14:30". An empty string throws in
        /// Substring, the catch logs it, and an empty result is returned.
        /// </summary>
        private String FormatHour(String Hour)
        {
            string formattime = "";
            try
            {
                if (Hour.Length < 4)
                    formattime = string.Format("0{0}:{1}", Hour.Substring(0, 1), Hour.Substring(1));
                else
                    formattime = string.Format("{0}:{1}", Hour.Substring(0, 2), Hour.Substring(2));
            }
            catch (Exception e)
            {
                DateTime localDate = DateTime.Now;
                string msgErr = "\n[" + localDate.ToShortDateString() + " " + localDate.ToShortTimeString();
                msgErr += "] Error on MelrovoStructuredDataDecorator.cs:FormatHour ";
                Utils.LSAdapterLoggerByDate.Instance.log(msgErr + e.Message, ConsoleColor.DarkYellow);
                Utils.LSAdapterLoggerByDate.Instance.log(msgErr + e.InnerException?.ToString(), ConsoleColor.DarkYellow);
                Utils.LSAdapterLoggerByDate.Instance.log(msgErr + e.StackTrace, ConsoleColor.DarkYellow);
                Sentry.SentrySdk.CaptureException(e);
            }

            return formattime;
        }


        /// <summary>
        /// Writes the record as "|key|value|key|value..." on one log line, in Hashtable enumeration
        /// order.
        /// </summary>
        public static void LogDataPacket(IDictionary resultTable, ConsoleColor consColor)
        {
            string strRecord = "";
            string strSeparator = "|";
            foreach (string key in resultTable.Keys)
            {
                // Example: keys TipoPaquete and Muestra give "|TipoPaquete|BIVAHecho|Muestra|129",
                // in whatever order the table enumerates them.
                strRecord += strSeparator + key + strSeparator + resultTable[key];
            }
            Utils.LSAdapterLoggerByDate.Instance.log(strRecord, consColor);
        }


        /// <summary>
        /// Writes the table as one JSON-like line, for example { "Muestra" : "129", "Hora" :
        /// "14:30" }. Each value is placed inside quotes as its ToString text, so numbers also
        /// appear as strings.
        /// </summary>
        public static void LogDataPacketJSON(IDictionary resultTable, ConsoleColor consColor)
        {
            int n = 0;
            string strRecord = "{ ";
            string strSeparator = ", ";
            foreach (string key in resultTable.Keys)
            {
                // The separator goes before every entry except the first, so there is no trailing
                // comma.
                if (n > 0) strRecord += strSeparator;
                strRecord += "\"" + key + "\" : \"" + resultTable[key] + "\"";
                n++;
            }
            strRecord += " }";
            Utils.LSAdapterLoggerByDate.Instance.log(strRecord, consColor);
        }

        /// <summary>
        /// Formats a packed time of up to eight digits as hh:mm:ss, optionally followed by
        /// hundredths. The last two characters are always the hundredths, and the digits before
        /// them are read from the right as seconds, minutes and hours, with missing parts set to
        /// "00". Examples: "14301599" gives "14:30:15", or "14:30:15.99" with hundredths; "93015"
        /// gives "00:09:30". Null, blank or one-character input is treated as "0000" and gives
        /// "00:00:00".
        /// </summary>
        public static String GetHourFull(String strHourFull, bool bCentesimas = false)
        {
            if (strHourFull == null) strHourFull = "0000";
            if (string.IsNullOrEmpty(strHourFull.Trim()) || strHourFull.Length < 2)
                strHourFull = "0000";

            // The hundredths are split off before the switch, so they are dropped from the result
            // even when bCentesimas is false.
            string vstCentesimas = strHourFull.Substring(strHourFull.Length - 2, 2);
            string strMax6digit = strHourFull.Substring(0, strHourFull.Length - 2);

            var v_segundos = "00";
            var v_minutos = "00";
            var v_horas = "00";

            try
            {
                // Seven or more leading digits match no case and leave every part at "00".
                switch (strMax6digit.Length)
                {
                    case 1:
                        v_segundos = "0" + strMax6digit;
                        break;
                    case 2:
                        v_segundos = strMax6digit;
                        break;
                    case 3:
                        v_segundos = strMax6digit.Substring(1, 2);
                        // With three digits the first one is the minute and is padded, so "930"
                        // gives minutes "09" and seconds "30".
                        v_minutos = "0" + strMax6digit.Substring(0, 1);
                        break;
                    case 4:
                        v_segundos = strMax6digit.Substring(2, 2);
                        v_minutos = strMax6digit.Substring(0, 2);
                        break;
                    case 5:
                        v_segundos = strMax6digit.Substring(3, 2);
                        v_minutos = strMax6digit.Substring(1, 2);
                        v_horas = "0" + strMax6digit.Substring(0, 1);
                        break;
                    case 6:
                        v_segundos = strMax6digit.Substring(4, 2);
                        v_minutos = strMax6digit.Substring(2, 2);
                        v_horas = strMax6digit.Substring(0, 2);
                        break;
                }
                strMax6digit = v_horas + ":" + v_minutos + ":" + v_segundos;
                if (bCentesimas) strMax6digit = strMax6digit + "." + vstCentesimas;

            }
            catch (Exception e)
            {
                DateTime localDate = DateTime.Now;
                string msgErr = "\n[" + localDate.ToShortDateString() + " " + localDate.ToShortTimeString();
                msgErr += "] Error on MelrovoStructuredDataDecorator.cs:GetHourMinute ";
                Utils.LSAdapterLoggerByDate.Instance.log(msgErr + e.Message, ConsoleColor.DarkYellow);
                Utils.LSAdapterLoggerByDate.Instance.log(msgErr + e.InnerException?.ToString(), ConsoleColor.DarkYellow);
                Utils.LSAdapterLoggerByDate.Instance.log(msgErr + e.StackTrace, ConsoleColor.DarkYellow);
                Sentry.SentrySdk.CaptureException(e);
            }
            return strMax6digit;
        }

        /// <summary>
        /// Does the same job as GetHourFull by taking fixed two-digit slices from the right end. It
        /// needs at least six digits before the hundredths. With fewer, a Substring call throws,
        /// the catch logs it, and the digits are returned as they stood, without colons. Example:
        /// "14301599" gives "14:30:15", or "14:30:15.99" with hundredths.
        /// </summary>
        public static String GetHourFull2(String strHourFull, bool bCentesimas = false)
        {
            if (strHourFull == null) strHourFull = "00";
            if (string.IsNullOrEmpty(strHourFull.Trim()) || strHourFull.Length < 2)
                strHourFull = "00";

            string vstCentesimas = strHourFull.Substring(strHourFull.Length - 2, 2);
            string strMax6digit = strHourFull.Substring(0, strHourFull.Length - 2);

            String v_segundos = "00";
            String v_minutos = "00";
            String v_horas = "00";

            try
            {
                // Prefixing "00" and then keeping the last two characters leaves a two-character
                // slice as it was.
                v_segundos += strMax6digit.Substring(strMax6digit.Length - 2, 2);
                v_segundos = v_segundos.Substring(v_segundos.Length - 2, 2);

                v_minutos += strMax6digit.Substring(strMax6digit.Length - 4, 2);
                v_minutos = v_minutos.Substring(v_minutos.Length - 2, 2);

                v_horas += strMax6digit.Substring(strMax6digit.Length - 6, 2);
                v_horas = v_horas.Substring(v_horas.Length - 2, 2);

                strMax6digit = v_horas + ":" + v_minutos + ":" + v_segundos;
                if (bCentesimas) strMax6digit = strMax6digit + "." + vstCentesimas;

            }
            catch (Exception e)
            {
                DateTime localDate = DateTime.Now;
                string msgErr = "\n[" + localDate.ToShortDateString() + " " + localDate.ToShortTimeString();
                msgErr += "] Error on MelrovoStructuredDataDecorator.cs:GetHourMinute ";
                Utils.LSAdapterLoggerByDate.Instance.log(msgErr + e.Message, ConsoleColor.DarkYellow);
                Utils.LSAdapterLoggerByDate.Instance.log(msgErr + e.InnerException?.ToString(), ConsoleColor.DarkYellow);
                Utils.LSAdapterLoggerByDate.Instance.log(msgErr + e.StackTrace, ConsoleColor.DarkYellow);
                Sentry.SentrySdk.CaptureException(e);
            }
            return strMax6digit;
        }


        /// <summary>
        /// Returns the change from the previous value in percent, (current − previous) × 100 ÷
        /// previous. Example: 105 against 100 gives 5. Equal values give 0. A previous value of 0
        /// with a different current value divides by zero and gives an infinite float.
        /// </summary>
        public float CalculatePercentageChange(float fCurrentPrice, float fPreviousPrice)
        {
            float fChange = fCurrentPrice - fPreviousPrice;

            float fPercentageChange = 0;
            if (fCurrentPrice != fPreviousPrice)
            {
                fPercentageChange = fChange * 100.0f / fPreviousPrice;
            }

            return fPercentageChange;
        }
    }
}
