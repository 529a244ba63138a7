/*
 * Turns bytes from a market-data feed into decoded records and broadcasts each record as JSON to
 * socket clients. Start runs initDataParser on a background thread. That loop drains the inbox
 * serverDataListReceive into ParseServerData, a byte-by-byte state machine that finds a start
 * byte, reads the headers and symbol, checks the payload CRC, decrypts the payload and decodes it
 * by type code. Datagrams cut at a buffer's end, and multi-part messages, are held in static
 * fields and completed on later calls. SendData drops stale records through IsDeprecatedData,
 * which keeps per-key times in a JSON file, and broadcasts the rest.
 */
namespace Parser.DataFeed
{
    using Parser.Utils;
    using Parser.Catalogo;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using EasySockets;
    using Parser.DTO;
    using Parser.DTO.DataStructs;
    using System.Reflection;
    using Newtonsoft.Json;
    using Parser.DTO.DatagramStructs;
    using Sentry;

    /// <summary>
    /// Every field is static, so the constructor works as a configuration step for the whole
    /// process. Each Start call launches another thread over the same inbox, carry-over buffers and
    /// counters.
    /// </summary>
    public class DataParser
    {
        public const int AWAITTICKS = 100;

        /// <summary>
        /// Set when the current Datos step has stored the first part or a middle part of a
        /// multi-part message. The end of that loop iteration reads it to skip past the part's
        /// payload and CRC, then clears it.
        /// </summary>
        private static bool m_bPaquetespendientes = false;
        /// <summary>
        /// Holds the decrypted payloads of a multi-part message, joined in arrival order and
        /// without their CRC bytes. Because it is static, it survives across ParseServerData calls,
        /// so parts split over separate reads still join. It is set to null once the last part has
        /// been handled.
        /// </summary>
        private static byte[] pMensaje;
        /// <summary>
        /// Folio of the multi-part message being joined. A later part is appended only when its
        /// folio equals this value, so middle parts of any other folio are not stored. It is reset
        /// to 0 together with pMensaje.
        /// </summary>
        private static uint uiCurrentFolio;
        /// <summary>
        /// Minutes between writes of iBulkDictionary to disk. IsDeprecatedData saves when the
        /// caller's clock is more than this many minutes past lastSavedDateTime. The constructor
        /// replaces it with emittionFrec.
        /// </summary>
        private static int iFrecEmittion = 5;
        /// <summary>
        /// Time of the last save decision in IsDeprecatedData. ParseServerData also compares its
        /// day of the month with startOfDayDateTime to reset the counters, so the daily reset
        /// follows a save that moved this value into a new day.
        /// </summary>
        private static DateTime lastSavedDateTime = DateTime.Now;
        /// <summary>
        /// Compared by day of the month with lastSavedDateTime in ParseServerData, and moved to the
        /// current time when the counters are reset.
        /// </summary>
        private static DateTime startOfDayDateTime = DateTime.Now;
        /// <summary>
        /// Appended to the entry assembly's folder to name the file that persists iBulkDictionary.
        /// IsDeprecatedData creates the Logs folder before it reads or writes the file.
        /// </summary>
        private const string filename = "/Logs/iBulkDictionary.txt";
        /// <summary>
        /// Local path of the entry assembly, taken from its CodeBase URI. Only its folder, held in
        /// path, is used to build the file location.
        /// </summary>
        private static readonly string location = new Uri(Assembly.GetEntryAssembly().CodeBase).LocalPath;
        private static readonly string path = Path.GetDirectoryName(location);
        /// <summary>
        /// Latest accepted time for each UniqueKey, for the Muestra values that IsDeprecatedData
        /// checks. A record older than its key's stored time is dropped. The whole map is written
        /// as JSON to path + filename when a save is due, and read back while the map has no
        /// entries.
        /// </summary>
        private static IDictionary<string, DateTime> iBulkDictionary = new Dictionary<string, DateTime>();
        /// <summary>
        /// A checked record whose own time is more than this many seconds behind the current clock
        /// is counted in est_Delayed_Data, but it is still broadcast and stored.
        /// </summary>
        private const int SecondsOfToleranceDataPacket = 2;
        /// <summary>
        /// Inbox of raw feed bytes, filled outside this class. initDataParser copies and removes
        /// bytes while holding a lock on this list, so a writer has to lock the same list for its
        /// appends to be ordered against that copy and removal.
        /// </summary>
        public static readonly List<byte> serverDataListReceive = new List<byte>();
        /// <summary>
        /// Each constructor call appends its allowed-type array here. The parsing loop passes only
        /// element 0 to ParseServerData, so the first configured array is the one that filters the
        /// types.
        /// </summary>
        public static List<int[]> AllowedDataType = new List<int[]>();
        /// <summary>
        /// Minimum number of minutes between progress summaries. SendData compares it with the time
        /// elapsed since dtFechaDespliegueAvance.
        /// </summary>
        public static int iSummaryReportMinutes = 20;

        /// <summary>
        /// Trade type codes of the three sources. These are the same three codes whose presence in
        /// TraceDataType turns on bTrace_Hechos.
        /// </summary>
        public static int[] iHechos = { (int)StructuredDataType.TORRIRIAHechoMercadoCapitales,
                                (int)StructuredDataType.BIVAHecho,
                                (int)StructuredDataType.IntegradoHechoMercadoCapitales };
        /// <summary>
        /// Quote type codes of the three sources. These match the codes that turn on
        /// bTrace_Posturas in the constructor.
        /// </summary>
        public static int[] iPosturas = { (int)StructuredDataType.TORRIRIAPosturasMercadoCapitales,
                                (int)StructuredDataType.BIVAPostura,
                                (int)StructuredDataType.IntegradoPosturaMercadoCapitales };
        /// <summary>
        /// Depth type codes of the two sources that have them. These match the codes that turn on
        /// bTrace_Prof_Posturas.
        /// </summary>
        public static int[] iProfPosturas = { (int)StructuredDataType.TORRIRIAProfPosturas10,
                                (int)StructuredDataType.IntegradoProfPosturas10 };
        /// <summary>
        /// Exchange codes of the three sources. These match the three per-exchange trace flags set
        /// from TraceExchange.
        /// </summary>
        public static int[] iBolsas = { (int)BolsaEnum.TORRIRIA, (int)BolsaEnum.BIVA, (int)BolsaEnum.INTEG };
        /// <summary>
        /// Set from the constructor's arguments. The constructor reads these arrays to derive the
        /// bTrace_ flags, which group related codes into families.
        /// </summary>
        public static int[] TraceDataType;
        public static int[] TraceExchange;
        public static string[] strTraceSymbol;
        /// <summary>
        /// Each family flag turns on when TraceDataType holds any code of its family. The
        /// constructor only sets these flags to true; it does not turn them off.
        /// </summary>
        public static bool bTrace_Hechos = false;
        public static bool bTrace_Posturas = false;
        public static bool bTrace_Prof_Posturas = false;
        public static bool bTrace_TORRIRIA = false, bTrace_BIVA = false, bTrace_Integ = false;

        /// <summary>
        /// Culture whose number format is passed to ToString in the log messages.
        /// </summary>
        public static CultureInfo gCulture = new CultureInfo("es-MX");
        /// <summary>
        /// pendingDataSize is the byte count of a datagram cut at the end of a buffer. The next
        /// ParseServerData call puts the kept bytes in front of the new data and sets this back to
        /// 0.
        /// </summary>
        private static int pendingDataSize = 0;
        /// <summary>
        /// Index, in the current buffer, of the last 0x1 byte that opened a datagram. Every
        /// carry-over copy starts here, so a kept datagram is parsed again from its start byte.
        /// </summary>
        private static int firstIndexPaquete = 0;
        /// <summary>
        /// The kept bytes themselves, copied from firstIndexPaquete to dataLength, so their length
        /// equals pendingDataSize. It starts empty.
        /// </summary>
        private static byte[] bytePendingData = Array.Empty<byte>();
        /// <summary>
        /// Time of the last progress summary written from SendData.
        /// </summary>
        private static DateTime dtFechaDespliegueAvance = DateTime.Now;
        /// <summary>
        /// Verbose logging switch. The field dumps for dropped records in SendData and
        /// IsDeprecatedData run only when it equals 1.
        /// </summary>
        private static int ConsoleDisplay_UniqueKey = 0;

        /// <summary>
        /// Processed_Instruments counts records that were broadcast. Deprecated_Data counts records
        /// that IsDeprecatedData rejected. initProcessVariables resets both of them each day.
        /// </summary>
        private static long Processed_Instruments = 0,
                            Deprecated_Data = 0,
                            DataSizeTotalBytes = 0;

        /// <summary>
        /// Per-type counters for the progress summary. Each decoding branch in ParseServerData
        /// raises its own counter, while est_Discarded_Data and est_Delayed_Data are raised by
        /// IsDeprecatedData.
        /// </summary>
        private static long   est_TORRIRIAHechoMercadoCapitales = 0,
                                est_TORRIRIAIndiceSectorial = 0,
                                est_TORRIRIAIndiceIPC = 0,
                                est_TORRIRIAPosturasMercadoCapitales = 0,
                                est_Elementos = 0,
                                est_TickReloj = 0,
                                est_USA_Acciones = 0,
                                est_USA_Futuros = 0,
                                est_USA_Indices = 0,
                                est_USA_Divisas = 0,
                                est_EncabezadoNoticias = 0,
                                est_Noticias = 0,
                                est_ValoresConMasCambios = 0,
                                est_TORRIRIAProfPosturas = 0,
                                est_TORRIRIAProfPosturas_20 = 0,
                                est_BIVAHecho = 0,
                                est_BIVAPostura = 0,
                                est_CriptoHecho = 0,
                                est_CriptoLastPostura = 0,
                                est_CriptoProfPosturas = 0,
                                est_Dolar = 0,
                                est_Paginas = 0,
                                est_PaginasTEMPLATE = 0,
                                est_PaginasLAST = 0,
                                est_PaginasBAJA = 0,
                                est_Alarmas = 0,
                                est_AlarmaNotas = 0,
                                est_AlarmaSimbolos = 0,
                                est_BondesInterno2 = 0,
                                est_BonosInterno2 = 0,
                                est_BonosPIPSA = 0,
                                est_CetesInterno = 0,
                                est_DivisasInterno = 0,
                                est_EmbiInterno = 0,
                                est_EurobonoValmer = 0,
                                est_HechoDeuda = 0,
                                est_IndicadorInterno = 0,
                                est_JPMInterno = 0,
                                est_Metales_Interno = 0,
                                est_PapelBancarioInterno = 0,
                                est_UdibonosInterno = 0,
                                est_NONE = 0,
                                est_Discarded_Data = 0,
                                est_Delayed_Data = 0,
                                est_IntegradoHechoMercado = 0,
                                est_IntegradoPosturasMercado = 0,
                                est_IntegradoProfPosturas10 = 0
            ;

        /// <summary>
        /// When true, SendData prefixes each UniqueKey with "C." before broadcasting the record.
        /// </summary>
        private static bool contained;

        /// <summary>
        /// Copies the configuration into the static fields and derives the trace flags. Any
        /// exception is logged and sent to Sentry, for instance a null trace array reaching
        /// Contains. The fields and flags set before the failure stay as they are, and the object
        /// is still created.
        /// </summary>
        public DataParser(bool isContained, int emittionFrec, int[] allowedDataType, int[] traceDataType, int[] traceExchange, string[] traceSymbol, int summaryReportMinutes)
        {
            try
            {
                // Each assignment overwrites a static field, so the last constructed instance's
                // settings apply to the whole class. The exception is AllowedDataType, which
                // appends instead.
                contained = isContained;
                iFrecEmittion = emittionFrec;
                AllowedDataType.Add(allowedDataType);
                iSummaryReportMinutes = summaryReportMinutes;
                TraceDataType = traceDataType;
                TraceExchange = traceExchange;
                strTraceSymbol = traceSymbol;
                // The trace flags group exchange-specific types into families. Tracing any one
                // TORRIRIA, BIVA or integrated trade type turns on trade tracing for all of them.
                if (TraceDataType.Contains((int)StructuredDataType.TORRIRIAHechoMercadoCapitales) ||
                    TraceDataType.Contains((int)StructuredDataType.BIVAHecho) ||
                    TraceDataType.Contains((int)StructuredDataType.IntegradoHechoMercadoCapitales))
                {
                    bTrace_Hechos = true;
                }

                // Quotes follow the same family rule: any one of the three quote codes turns on
                // quote tracing.
                if (TraceDataType.Contains((int)StructuredDataType.TORRIRIAPosturasMercadoCapitales) ||
                    TraceDataType.Contains((int)StructuredDataType.BIVAPostura) ||
                    TraceDataType.Contains((int)StructuredDataType.IntegradoPosturaMercadoCapitales))
                {
                    bTrace_Posturas = true;
                }

                // This check reads the traceDataType argument, which is the same array just stored
                // in TraceDataType.
                if (traceDataType.Contains((int)StructuredDataType.TORRIRIAProfPosturas10) ||
                    traceDataType.Contains((int)StructuredDataType.IntegradoProfPosturas10))
                {
                    bTrace_Prof_Posturas = true;
                }

                // Each exchange flag turns on when its code appears in TraceExchange.
                if (TraceExchange.Contains((int)BolsaEnum.TORRIRIA)) bTrace_TORRIRIA = true;
                if (TraceExchange.Contains((int)BolsaEnum.BIVA)) bTrace_BIVA = true;
                if (TraceExchange.Contains((int)BolsaEnum.INTEG)) bTrace_Integ = true;
            }catch (Exception ex)
            {
                // The error is logged and reported, and the constructor does not rethrow.
                LSAdapterLoggerByDate.Instance.log("DataParser: ", ConsoleColor.Red);
                LSAdapterLoggerByDate.Instance.log(ex.Message + ". " + ex.StackTrace, ConsoleColor.Red);
                SentrySdk.CaptureException(ex);
            }
        }

        /// <summary>
        /// Creates a background thread named ParserThread that runs initDataParser, then returns at
        /// once. As a background thread, it does not keep the process alive on its own.
        /// </summary>
        public void Start()
        {
            LSAdapterLoggerByDate.Instance.log("Data Parser Initialization", ConsoleColor.DarkYellow);
            Thread oParserThread = new Thread(new ThreadStart(initDataParser))
            {
                IsBackground = true,
                Name = "ParserThread"
            };
            // These lines change the culture of the thread that calls Start. They do not set the
            // culture of oParserThread.
            CultureInfo culture = new CultureInfo("es-MX");
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
            // The thread starts only after the culture lines have run. Start does not wait for it.
            oParserThread.Start();
        }

        /// <summary>
        /// Zeroes the throughput and per-type counters. ParseServerData calls it when the day of
        /// the month of lastSavedDateTime differs from that of startOfDayDateTime, so the summaries
        /// count from the start of each day.
        /// </summary>
        public static void initProcessVariables()
        {
            Processed_Instruments = 0;
            Deprecated_Data = 0;
            DataSizeTotalBytes = 0;
            est_TORRIRIAHechoMercadoCapitales = 0;
            est_TORRIRIAIndiceSectorial = 0;
            est_TORRIRIAIndiceIPC = 0;
            est_TORRIRIAPosturasMercadoCapitales = 0;
            est_Elementos = 0;
            est_TickReloj = 0;
            est_USA_Acciones = 0;
            est_USA_Futuros = 0;
            est_USA_Indices = 0;
            est_USA_Divisas = 0;
            est_EncabezadoNoticias = 0;
            est_Noticias = 0;
            est_ValoresConMasCambios = 0;
            est_TORRIRIAProfPosturas = 0;
            est_TORRIRIAProfPosturas_20 = 0;
            est_BIVAHecho = 0;
            est_BIVAPostura = 0;
            est_CriptoHecho = 0;
            est_CriptoLastPostura = 0;
            est_CriptoProfPosturas = 0;
            est_Dolar = 0;
            est_Paginas = 0;
            est_PaginasTEMPLATE = 0;
            est_PaginasLAST = 0;
            est_PaginasBAJA = 0;
            est_Alarmas = 0;
            est_AlarmaNotas = 0;
            est_AlarmaSimbolos = 0;
            est_BondesInterno2 = 0;
            est_BonosInterno2 = 0;
            est_BonosPIPSA = 0;
            est_CetesInterno = 0;
            est_DivisasInterno = 0;
            est_EmbiInterno = 0;
            est_EurobonoValmer = 0;
            est_HechoDeuda = 0;
            est_IndicadorInterno = 0;
            est_JPMInterno = 0;
            est_Metales_Interno = 0;
            est_PapelBancarioInterno = 0;
            est_UdibonosInterno = 0;
            est_NONE = 0;
            est_Discarded_Data = 0;
            est_Delayed_Data = 0;
            est_IntegradoHechoMercado = 0;
            est_IntegradoPosturasMercado = 0;
            est_IntegradoProfPosturas10 = 0;
        }

        /// <summary>
        /// This loop does not return. Each pass copies every byte currently in
        /// serverDataListReceive, parses the copy, and then removes just that many bytes from the
        /// front, so bytes appended during parsing wait for the next pass. An empty inbox makes it
        /// sleep 50 ms.
        /// </summary>
        public static void initDataParser()
        {
            string strlocMessage = "";
            while (true)
            {
                // A fresh list is made for each pass, so the catch below reports both counts for
                // the pass that failed.
                List<byte> serverDataListProcess = new List<byte>();
                try
                {
                    // Count is read here without the lock. The count used for copying and removal
                    // is the one taken inside the lock.
                    if (serverDataListReceive.Count > 0)
                    {
                        int iProcessDataLength = 0;
                        int iReceiveCount = 0;
                        // Copying under the lock and parsing outside it lets writers keep
                        // appending while a buffer is parsed.
                        lock (serverDataListReceive)
                        {
                            // iReceiveCount fixes how many bytes this pass owns. Bytes appended
                            // after this point stay in the inbox.
                            iReceiveCount = serverDataListReceive.Count;
                            // GetRange copies the bytes into a new list, so parsing does not read
                            // the inbox while writers change it.
                            serverDataListProcess.InsertRange(0, serverDataListReceive.GetRange(0, iReceiveCount));
                        }
                        // This list is local to the pass, so the lock does not wait on any other
                        // thread.
                        lock (serverDataListProcess)
                        {
                            iProcessDataLength = serverDataListProcess.Count;
                            // ToArray hands the parser its own array. ParseServerData may swap its
                            // local reference for a joined buffer without touching this list.
                            ParseServerData(iProcessDataLength, serverDataListProcess.ToArray(), AllowedDataType[0]);
                        }

                        lock (serverDataListReceive)
                        {
                            // Removing exactly iProcessDataLength bytes drops what was parsed,
                            // including any tail that ParseServerData copied into bytePendingData,
                            // and keeps bytes that arrived during parsing. If an exception leaves
                            // ParseServerData before this line, nothing is removed and the same
                            // bytes are parsed again on the next pass.
                            serverDataListReceive.RemoveRange(0, iProcessDataLength);
                        }
                    }
                    else
                    {
                        // The 50 ms pause bounds how long new bytes wait before a pass picks them
                        // up.
                        Thread.Sleep(50);
                    }
                }
                catch (Exception ex)
                {
                    // The loop keeps running after any exception, starting the next pass with a
                    // new list.
                    strlocMessage = "serverDataListReceive.Count: " + serverDataListReceive.Count.ToString(gCulture.NumberFormat) +
                        ", serverDataListProcess.Count: " + serverDataListProcess.Count.ToString(gCulture.NumberFormat);
                    LSAdapterLoggerByDate.Instance.log(strlocMessage, ConsoleColor.Red);
                    LSAdapterLoggerByDate.Instance.log(ex.Message + ". " + ex.StackTrace, ConsoleColor.Red);
                    SentrySdk.CaptureException(ex);
                }
            }
        }

        /// <summary>
        /// Scans serverData byte by byte, stepping through DatagramHeaders states and assembling
        /// one Datagram at a time. A datagram whose headers or payload run past dataLength is
        /// copied into bytePendingData, and the method returns; the next call finishes it. The
        /// AllowedDataType parameter hides the static list of the same name, so inside this method
        /// the name means the array of permitted type codes.
        /// </summary>
        public static void ParseServerData(int dataLength, byte[] serverData, int[] AllowedDataType)
        {
            string strlocMessage;
            // The loop bound; it grows with dataLength when pending bytes are prepended.
            int iDataLength = dataLength;
            try
            {
                // Carry-over from the previous call goes in front of the new bytes, so offsets in
                // this call start at the kept datagram's start byte. Example: 30 kept bytes and a
                // new 100-byte buffer give a 130-byte array with dataLength 130.
                if (pendingDataSize > 0)
                {
                    List<byte> serverDataConcatenatedList = new List<byte>();
                    // dataLength and iDataLength both grow, so the loop bound and the fit checks
                    // below use the joined length.
                    dataLength = pendingDataSize + dataLength;
                    iDataLength = dataLength;

                    serverDataConcatenatedList.AddRange(bytePendingData);
                    serverDataConcatenatedList.AddRange(serverData);
                    serverData = serverDataConcatenatedList.ToArray();
                    // The carry-over is cleared before parsing, so a datagram cut again in this
                    // call replaces it rather than adding to it.
                    bytePendingData = new byte[0];
                    pendingDataSize = 0;
                }
            }
            catch (Exception ex)
            {
                // If joining fails, the kept bytes are discarded and the exception is reported;
                // they are not tried again.
                pendingDataSize = 0;
                bytePendingData = Array.Empty<byte>();
                SentrySdk.CaptureException(ex);
            }
            
            // Only the day of the month is compared. The counters reset once lastSavedDateTime,
            // which IsDeprecatedData moves forward at each save, lands on another day;
            // startOfDayDateTime then takes the current time.
            if (startOfDayDateTime.Day != lastSavedDateTime.Day)
            {                
                startOfDayDateTime = DateTime.Now;
                initProcessVariables();

            }

            // Envía a los Clientes
            if ((dataLength > 0) && (serverData != null))
            {
                // Set when the last part of a multi-part message has been joined. The end of the
                // iteration then clears pMensaje and uiCurrentFolio.
                bool bIntegrarDatos = false;
                // This Datagram is replaced with a new one at each recognised version byte, so
                // header fields from a previous datagram do not carry into the next.
                Datagram datagram = new Datagram();
                // Each call starts by hunting for a start byte, because parser state is not kept
                // across calls. This is why cut datagrams are parsed again from firstIndexPaquete.
                DatagramHeaders datagramParserState = DatagramHeaders.StartOfHeader;
                
                // Counts the bytes of the current datagram consumed before i. The header steps
                // subtract it from i to find the datagram's first byte.
                int currentDatagramIndex = 0;

                try
                {
                    // Each state handles a whole header in one step: it copies the header's bytes
                    // and moves i to the header's last byte, so the loop's i++ lands on the next
                    // field. Some steps decrement i instead, so the same byte is examined again in
                    // the new state.
                    for (int i = 0; i < iDataLength; i++)
                    {
                        // Reset on every iteration. Only the Datos step and the multi-part join
                        // set it.
                        int dgDatagramSize = 0;
                        // Guards against a loop bound larger than the array. The method returns
                        // here without keeping any bytes.
                        if (i > (serverData.Length - 1))
                        {
                            strlocMessage = "DataParser.parseServerData(): Revisar caso ===>>> if (i > (serverData.Length - 1)): \n" +
                                " serverData.Length: " + serverData.Length.ToString(gCulture.NumberFormat) + 
                                ", dataLength: " + dataLength.ToString(gCulture.NumberFormat) +
                                ", pendingDataSize: " + pendingDataSize.ToString(gCulture.NumberFormat) + ", i: " + i.ToString(gCulture.NumberFormat) +
                                ", StructuredData.CRC_HEADER_TOTAL_BYTES: " + StructuredData.CRC_HEADER_TOTAL_BYTES.ToString(gCulture.NumberFormat);
                            LSAdapterLoggerByDate.Instance.log(strlocMessage, ConsoleColor.DarkCyan);
                            return;
                        }

                        switch (datagramParserState)
                        {
                            // Any byte other than 0x1 is skipped and the index reset. Only 0x1
                            // opens a datagram and records firstIndexPaquete for a possible
                            // carry-over.
                            case DatagramHeaders.StartOfHeader:
                                try
                                {
                                    switch (serverData[i])
                                    {
                                        case 0x1:
                                            firstIndexPaquete = i;
                                            datagramParserState = DatagramHeaders.Version;
                                            currentDatagramIndex++;
                                            break;
                                        case 0x0:
                                            currentDatagramIndex = 0;
                                            break;
                                        case 0x4:
                                            currentDatagramIndex = 0;
                                            break;
                                        case 0xaa:
                                            currentDatagramIndex = 0;
                                            break;
                                        default:
                                            currentDatagramIndex = 0;
                                            break;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    LSAdapterLoggerByDate.Instance.log(ex.Message + ". " + ex.StackTrace, ConsoleColor.Red);
                                    SentrySdk.CaptureException(ex);
                                }
                                break;
                            // Versions 6 and 7 get a header object with start byte 1 and the
                            // version pre-filled; fillVariables later reads the full header from
                            // the datagram's first byte. Version 8 gets a Datagram without a
                            // header object. Any other value drops back to hunting, and that byte
                            // is not checked again as a start byte.
                            case DatagramHeaders.Version:
                                try
                                {
                                    switch (serverData[i])
                                    {
                                        case 0x06:
                                            datagram = new Datagram();
                                            datagramParserState = DatagramHeaders.HeaderVersion6;
                                            StructHeaderVersion6 sh6 = new StructHeaderVersion6
                                            {
                                                ucStartOfHeader_0 = 1,
                                                ucVersion_1 = 6
                                            };
                                            datagram.StructHeader = sh6;
                                            currentDatagramIndex++;
                                            break;
                                        case 0x07:
                                            datagram = new Datagram();
                                            datagramParserState = DatagramHeaders.HeaderVersion7;
                                            StructHeaderVersion7 sh7= new StructHeaderVersion7
                                            {
                                                ucStartOfHeader_0 = 1,
                                                ucVersion_1 = 7
                                            };
                                            datagram.StructHeader = sh7;
                                            currentDatagramIndex++;
                                            break;
                                        case 0x08:
                                            datagram = new Datagram();
                                            datagramParserState = DatagramHeaders.HeaderVersion8;
                                            currentDatagramIndex++;
                                            break;
                                        default:
                                            datagramParserState = DatagramHeaders.StartOfHeader;
                                            currentDatagramIndex = 0;
                                            break;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    LSAdapterLoggerByDate.Instance.log(ex.Message + ". " + ex.StackTrace, ConsoleColor.Red);
                                    SentrySdk.CaptureException(ex);
                                }
                                break;
                            // Here i is on the byte after the version, so i - currentDatagramIndex
                            // is the start byte. Example with header size H and the start byte at
                            // 10: i is 12, the copy runs from 10 to 10+H, and i becomes 12 + H - 2
                            // - 1. The loop's i++ then turns that into 10 + H, the first byte of
                            // the routing header.
                            case DatagramHeaders.HeaderVersion6:
                                // Termina el Header

                                try
                                {

                                    datagramParserState = DatagramHeaders.HeaderRuteo;
                                    // The copy begins at the start byte, so the header object also
                                    // reads the start and version bytes.
                                    byte[] hv6RawData = Util.copyByteArray(serverData, i - currentDatagramIndex, i - currentDatagramIndex + StructHeaderVersion6.HEADER_TOTAL_BYTES);
                                    datagram.StructHeader.fillVariables(hv6RawData, isBufferLittleEndian: Util.isBufferLittleEndian);
                                    i += (StructHeaderVersion6.HEADER_TOTAL_BYTES - currentDatagramIndex) - 1;
                                    currentDatagramIndex = StructHeaderVersion6.HEADER_TOTAL_BYTES;

                                }
                                catch (Exception ex)
                                {
                                    LSAdapterLoggerByDate.Instance.log(ex.Message + ". " + ex.StackTrace, ConsoleColor.Red);
                                    SentrySdk.CaptureException(ex);
                                }
                                break;
                            // Version 7 headers carry their own CRC, and this step checks that the
                            // whole header is present before reading it.
                            case DatagramHeaders.HeaderVersion7:
                                // Termina Header
                                try
                                {

                                    // The state is set to HeaderRuteo before the checks below. The
                                    // CRC mismatch branch sets it back to StartOfHeader.
                                    datagramParserState = DatagramHeaders.HeaderRuteo;

                                    // if de StructHeaderVersion7
                                    if ((i - currentDatagramIndex + StructHeaderVersion7.HEADER_TOTAL_BYTES) > (dataLength))
                                    {

                                        pendingDataSize = dataLength - firstIndexPaquete;

                                        // Both branches keep the same bytes. Only the oversize
                                        // case also logs the sizes.
                                        if (serverData.Length > DistributorClient.RECEPTIONBUFFERSIZE)
                                        {
                                            bytePendingData = Util.copyByteArray(serverData, firstIndexPaquete, dataLength);

                                            string logMsg = "DataParser.parseServerData(): serverData.Length: " + serverData.Length +
                                            ", dataLength: " + dataLength +
                                            ", pendingDataSize: " + pendingDataSize +
                                            ", New dataLength: " + (pendingDataSize + dataLength) +
                                            ", StructuredData.CRC_HEADER_TOTAL_BYTES: " + StructuredData.CRC_HEADER_TOTAL_BYTES
                                            ;
                                            LSAdapterLoggerByDate.Instance.log(logMsg, ConsoleColor.DarkCyan);
                                        }
                                        else
                                        {
                                            bytePendingData = Util.copyByteArray(serverData, firstIndexPaquete, dataLength);

                                        }
                                        if (bytePendingData == null) System.Console.WriteLine("Error: bytePendingData == null");
                                        // Returning leaves the rest of the buffer unparsed, since
                                        // all of it is part of the kept bytes.
                                        return;
                                    }

                                    // The same header copy fills the fields and feeds the CRC
                                    // check.
                                    byte[] hv7RawData = Util.copyByteArray(serverData, i - currentDatagramIndex, i - currentDatagramIndex + StructHeaderVersion7.HEADER_TOTAL_BYTES);

                                    datagram.StructHeader.fillVariables(hv7RawData, isBufferLittleEndian: Util.isBufferLittleEndian);

                                    // The header's own CRC is in its last two bytes, and
                                    // CalculaCRC runs over the H - 2 bytes before them.
                                    ushort usCRCRcv = ((StructHeaderVersion7)datagram.StructHeader).usCRC_4;
                                    ushort usCalcCRC = Util.CalculaCRC(ref hv7RawData, ((StructHeaderVersion7.HEADER_TOTAL_BYTES) - 2));
                                    // On a match, i jumps to the header's last byte in the same
                                    // way as for version 6.
                                    if (usCalcCRC == usCRCRcv)
                                    {
                                        i += (StructHeaderVersion7.HEADER_TOTAL_BYTES - currentDatagramIndex) - 1;
                                        currentDatagramIndex = StructHeaderVersion7.HEADER_TOTAL_BYTES;
                                    }
                                    else
                                    {
                                        // On a mismatch, i-- makes the loop look at the current
                                        // byte again, the one after the version byte, as a
                                        // possible start byte. A real datagram that starts inside
                                        // the rejected header can therefore still be found.
                                        datagramParserState = DatagramHeaders.StartOfHeader;
                                        i--;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    LSAdapterLoggerByDate.Instance.log(ex.Message + ". " + ex.StackTrace, ConsoleColor.Red);
                                    SentrySdk.CaptureException(ex);
                                }
                                break;
                            // Version 8 datagrams are not decoded. The byte after the version byte
                            // is consumed, and hunting starts again at the next byte.
                            case DatagramHeaders.HeaderVersion8:
                                datagramParserState = DatagramHeaders.StartOfHeader;
                                currentDatagramIndex = 0;
                                break;
                            // Here i is on the routing header's first byte, so the copy starts at
                            // i. currentDatagramIndex grows by the header length, which keeps i -
                            // currentDatagramIndex pointing at the start byte.
                            case DatagramHeaders.HeaderRuteo:
                                // Termina Ruteo
                                try
                                {
                                    datagramParserState = DatagramHeaders.Simbolo;
                                    // The routing header carries ucLongSimbolo_11, which sets the
                                    // length of the field read in the next step.
                                    byte[] hrRawData = Util.copyByteArray(serverData, i, i + StructHeaderRuteoVersion7.HEADER_TOTAL_BYTES);

                                    datagram.StructHeaderRuteo.setVariablesMatchBufferEndiannes(hrRawData, Util.isBufferLittleEndian);
                                    // Example: a routing header of R bytes starting at 30 moves i
                                    // to 30 + R - 1, and the loop's i++ lands on the first symbol
                                    // byte at 30 + R.
                                    i += StructHeaderRuteoVersion7.HEADER_TOTAL_BYTES - 1;
                                    currentDatagramIndex += StructHeaderRuteoVersion7.HEADER_TOTAL_BYTES;
                                }
                                catch (Exception ex)
                                {
                                    LSAdapterLoggerByDate.Instance.log(ex.Message + ". " + ex.StackTrace, ConsoleColor.Red);
                                    SentrySdk.CaptureException(ex);
                                }
                                break;
                            // The symbol length comes from ucLongSimbolo_11, a byte, so it ranges
                            // from 0 to 255. A zero length makes i drop back by one, so the loop's
                            // i++ returns to the same byte, which the next state then reads as the
                            // information header.
                            case DatagramHeaders.Simbolo:
                                // Termina Simbolos
                                try
                                {
                                    datagramParserState = DatagramHeaders.HeaderInformacion;
                                    byte ucSimboloActual_09 = datagram.StructHeaderRuteo.ucLongSimbolo_11;
                                    byte[] simboloRawData = Util.copyByteArray(serverData, i, i + ucSimboloActual_09);

                                    // The symbol bytes are stored raw on the datagram. They are
                                    // not turned into text here.
                                    datagram.Simbolo = simboloRawData;
                                    i += (ucSimboloActual_09 - 1);
                                    currentDatagramIndex += ucSimboloActual_09;
                                }
                                catch (Exception ex)
                                {
                                    LSAdapterLoggerByDate.Instance.log(ex.Message + ". " + ex.StackTrace, ConsoleColor.Red);
                                    SentrySdk.CaptureException(ex);
                                }
                                break;
                            // The information header has a fixed size. Its fields include the part
                            // number, the part count and the folio that the multi-part join below
                            // relies on.
                            case DatagramHeaders.HeaderInformacion:
                                // Termina Informacion Paquete
                                try
                                {
                                    datagramParserState = DatagramHeaders.Datos;
                                    byte[] vRawData = Util.copyByteArray(serverData, i, i + StructHeaderInformacion.HEADER_TOTAL_BYTES);

                                    datagram.StructHeaderInfo.setVariablesMatchBufferEndiannes(vRawData, Util.isBufferLittleEndian);
                                    i = i + StructHeaderInformacion.HEADER_TOTAL_BYTES - 1;
                                    currentDatagramIndex = currentDatagramIndex + StructHeaderInformacion.HEADER_TOTAL_BYTES;
                                }
                                catch (Exception ex)
                                {
                                    LSAdapterLoggerByDate.Instance.log(ex.Message + ". " + ex.StackTrace, ConsoleColor.Red);
                                    SentrySdk.CaptureException(ex);
                                }
                                break;
                            // The state goes back to StartOfHeader first, so any path through this
                            // step that does not return resumes hunting afterwards. getDataSize
                            // works from the headers just read.
                            case DatagramHeaders.Datos:
                                {
                                    datagramParserState = DatagramHeaders.StartOfHeader;
                                    byte[] bRawData = Array.Empty<byte>();
                                    byte[] vRawData = Array.Empty<byte>();
                                    ushort usCRC = 0;

                                    try
                                    {
                                        // dgDatagramSize is this datagram's payload length. The
                                        // multi-part join may later replace it with the joined
                                        // length.
                                        dgDatagramSize = datagram.getDataSize();

                                        // SumDataSize is the index just past the payload. The CRC
                                        // bytes follow it.
                                        int SumDataSize = i + dgDatagramSize;

                                        // if de StructuredData 
                                        if ((SumDataSize + StructuredData.CRC_HEADER_TOTAL_BYTES) > (dataLength))
                                        {
                                            string logMsg = "DataParser.parseServerData(): if ((SumDataSize + StructuredData.CRC_HEADER_TOTAL_BYTES) > dataLength):  serverData.Length: " + serverData.Length.ToString(gCulture.NumberFormat) +
                                                ", SumDataSize: " + SumDataSize.ToString(gCulture.NumberFormat) +
                                                ", i: " + i.ToString(gCulture.NumberFormat) +
                                                ", StructuredData.CRC_HEADER_TOTAL_BYTES: " + StructuredData.CRC_HEADER_TOTAL_BYTES.ToString(gCulture.NumberFormat) +
                                                ", dataLength: " + dataLength.ToString(gCulture.NumberFormat) + ", dgDatagramSize: " + dgDatagramSize.ToString(gCulture.NumberFormat) +
                                                ", pendingDataSize: " + pendingDataSize.ToString(gCulture.NumberFormat) + ", pendingDataSize = dataLength - firstIndexPaquete: " + (dataLength - firstIndexPaquete).ToString(gCulture.NumberFormat) + " cambia a " + (SumDataSize - dataLength).ToString(gCulture.NumberFormat)
                                                ;
                                            // The incomplete datagram is kept from
                                            // firstIndexPaquete and joined with the next read; the
                                            // rest of this buffer is that datagram, so parsing stops.
                                            pendingDataSize = dataLength - firstIndexPaquete;

                                            // As in the header case, both branches keep the same
                                            // bytes, and only an oversize buffer logs the message
                                            // built above.
                                            if (serverData.Length > DistributorClient.RECEPTIONBUFFERSIZE)
                                            {
                                                bytePendingData = Util.copyByteArray(serverData, firstIndexPaquete, dataLength);

                                                logMsg = logMsg + "\n\t DataParser.parseServerData(): if (serverData.Length > DistributorClient.RECEPTIONBUFFERSIZE):              serverData.Length: " + serverData.Length.ToString(gCulture.NumberFormat) +
                                                 ", dataLength: " + dataLength.ToString(gCulture.NumberFormat) +
                                                 ", pendingDataSize: " + pendingDataSize.ToString(gCulture.NumberFormat) +
                                                 ", New dataLength: " + (pendingDataSize + dataLength).ToString(gCulture.NumberFormat) +
                                                 ", StructuredData.CRC_HEADER_TOTAL_BYTES: " + StructuredData.CRC_HEADER_TOTAL_BYTES.ToString(gCulture.NumberFormat);

                                                LSAdapterLoggerByDate.Instance.log(logMsg, ConsoleColor.Gray);
                                            }
                                            else
                                            {
                                                bytePendingData = Util.copyByteArray(serverData, firstIndexPaquete, dataLength);
                                            }
                                            // Parsing stops here, because everything after
                                            // firstIndexPaquete is now in the carry-over.
                                            return;
                                        }

                                        // DatagramRawData spans the whole datagram, from the start
                                        // byte through the CRC, and is the input to the payload
                                        // CRC.
                                        datagram.DatagramRawData = Util.copyByteArray(serverData, i - currentDatagramIndex, i + dgDatagramSize + StructuredData.CRC_HEADER_TOTAL_BYTES);

                                        // A null copy ends the call without keeping any bytes.
                                        if (datagram.DatagramRawData == null)
                                        {
                                            string logMsg = "DataParser.parseServerData(): Revisar caso ====> -E Async data From Broadcast: DatagramRawData == null, serverData.Length: " + serverData.Length.ToString(gCulture.NumberFormat) +
                                                ", dgDatagramSize: " + dgDatagramSize.ToString(gCulture.NumberFormat) + ", pendingDataSize: " + pendingDataSize.ToString(gCulture.NumberFormat) +
                                                ", i: " + i.ToString(gCulture.NumberFormat) + ", currentDatagramIndex: " + currentDatagramIndex.ToString(gCulture.NumberFormat) +
                                                ", StructuredData.CRC_HEADER_TOTAL_BYTES: " + StructuredData.CRC_HEADER_TOTAL_BYTES.ToString(gCulture.NumberFormat);
                                            LSAdapterLoggerByDate.Instance.log(logMsg, ConsoleColor.DarkMagenta);
                                            return;
                                        }
                                        // vRawData is a separate copy of the raw, undecrypted
                                        // datagram. It is used for the CRC calculation after
                                        // bRawData has been decrypted.
                                        vRawData = Util.copyByteArray(datagram.DatagramRawData, 0, datagram.DatagramRawData.Length);
                                        // The received CRC is the datagram's last two bytes, read
                                        // in the buffer's byte order.
                                        byte[] CRCBytes = { datagram.DatagramRawData[datagram.DatagramRawData.Length - 2], datagram.DatagramRawData[datagram.DatagramRawData.Length - 1] };
                                        usCRC = Util.getUnsignedShortFromByteArray(ref CRCBytes, Util.isBufferLittleEndian);


                                        // bRawData is the payload plus the CRC, starting at i.
                                        // Desencripta receives it by ref along with the payload
                                        // length.
                                        bRawData = Util.copyByteArray(serverData, i, i + dgDatagramSize + StructuredData.CRC_HEADER_TOTAL_BYTES);

                                        Encriptado.Desencripta(ref bRawData, dgDatagramSize);

                                    }
                                    catch (Exception ex)
                                    {
                                        // A failure here leaves bRawData, vRawData and usCRC at
                                        // their empty or zero starting values, and the steps below
                                        // still run on them.
                                        LSAdapterLoggerByDate.Instance.log(ex.Message + ". " + ex.StackTrace, ConsoleColor.Red);
                                        SentrySdk.CaptureException(ex);
                                    }

                                    // Multi-part messages are built here. Part 1 starts a new
                                    // buffer keyed by its folio, later parts with the same folio
                                    // are appended in arrival order, and the last part replaces
                                    // bRawData with the joined payloads so they are decoded as one
                                    // message.
                                    if (datagram.StructHeaderInfo.usTotPaquetes_7 != 1)
                                    {
                                        try
                                        {
                                            // Part 1 always starts a new message and replaces any
                                            // join already in progress, whatever that join's
                                            // folio.
                                            if (datagram.StructHeaderInfo.usNumPaquete_5 == 1)
                                            {
                                                m_bPaquetespendientes = true;
                                                // Only the payload is kept, the first dgDatagramSize
                                                // bytes, without the CRC.
                                                pMensaje = Util.copyByteArray(bRawData, 0, dgDatagramSize);
                                                uiCurrentFolio = datagram.StructHeaderInfo.ulFolioMensaje_1;
                                                string msgPend = "DataParser.parseServerData(): -I\"Paquetes pendientes de llegar 1.\"\n" +
                                                    "-I numeroPaquete = " + datagram.StructHeaderInfo.usNumPaquete_5 + " de " + datagram.StructHeaderInfo.usTotPaquetes_7;
                                                LSAdapterLoggerByDate.Instance.log(msgPend, ConsoleColor.DarkGreen);

                                            }
                                            else
                                            {
                                                // Example: for a three-part message with folio 77,
                                                // part 1 is stored, part 2 is appended, and part 3
                                                // completes the join with all three payloads. A part
                                                // 2 from folio 78 arriving in between is not
                                                // appended.
                                                if (uiCurrentFolio == datagram.StructHeaderInfo.ulFolioMensaje_1)
                                                {
                                                    m_bPaquetespendientes = true;
                                                    // The stored bytes are copied, and this part's
                                                    // payload is appended after them.
                                                    byte[] cBuffer = Util.copyByteArray(pMensaje, 0, pMensaje.GetLength(0));

                                                    pMensaje = Util.copyByteArray(bRawData, 0, dgDatagramSize);
                                                    pMensaje = Util.ConcatenateByteArrays(cBuffer, pMensaje);


                                                    // On the last part, dgDatagramSize becomes the
                                                    // joined length, and the data header and body below
                                                    // are read from the joined buffer.
                                                    if (datagram.StructHeaderInfo.usTotPaquetes_7 == datagram.StructHeaderInfo.usNumPaquete_5)
                                                    {
                                                        bIntegrarDatos = true;
                                                        m_bPaquetespendientes = false;
                                                        // bRawData now holds only the joined payloads,
                                                        // without CRC bytes. The data header is read from
                                                        // the start of the first part's payload.
                                                        bRawData = Util.copyByteArray(pMensaje, 0, pMensaje.GetLength(0));
                                                        dgDatagramSize = bRawData.GetLength(0);
                                                        if (datagram.StructHeaderInfo.usNumPaquete_5 < datagram.StructHeaderInfo.usTotPaquetes_7)
                                                        {
                                                            string msgPend = "DataParser.parseServerData(): Espera segundo paquete.\n" +
                                                                "-I numeroPaquete = " + datagram.StructHeaderInfo.usNumPaquete_5 + " de " + datagram.StructHeaderInfo.usTotPaquetes_7;
                                                            LSAdapterLoggerByDate.Instance.log(msgPend, ConsoleColor.DarkGreen);
                                                        }
                                                        else
                                                        {
                                                            string msgPend = "DataParser.parseServerData(): Paquete Completo.\n" +
                                                                "-I numeroPaquete = " + datagram.StructHeaderInfo.usNumPaquete_5 + " de " + datagram.StructHeaderInfo.usTotPaquetes_7;
                                                            LSAdapterLoggerByDate.Instance.log(msgPend, ConsoleColor.DarkGreen);
                                                        }
                                                    }

                                                }

                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            LSAdapterLoggerByDate.Instance.log(ex.Message + ". " + ex.StackTrace, ConsoleColor.Red);
                                            SentrySdk.CaptureException(ex);
                                        }
                                    }
                                    // Single-part datagrams and last parts are decoded here. Part
                                    // 1 and middle parts skip decoding, and the
                                    // m_bPaquetespendientes step further down moves i past them.
                                    if (datagram.StructHeaderInfo.usTotPaquetes_7 == 1 || datagram.StructHeaderInfo.usTotPaquetes_7 == datagram.StructHeaderInfo.usNumPaquete_5)
                                    {
                                        byte[] checkedData = Array.Empty<byte>();
                                        ushort calculatedCRC = 0;
                                        // A fresh header object is made for each datagram. If
                                        // filling it fails, its fields keep their defaults, and
                                        // the type check below uses those defaults.
                                        StructHeaderDatos structHeader = new StructHeaderDatos();
                                        try
                                        {
                                            // The data header sits at the front of the decrypted
                                            // payload. checkedData is the body after it, up to the
                                            // payload length, so the CRC bytes are left out.
                                            byte[] sRawData = Util.copyByteArray(bRawData, 0, StructHeaderDatos.HEADER_TOTAL_BYTES);

                                            structHeader.fillVariables(sRawData, isBufferLittleEndian: Util.isBufferLittleEndian);
                                            checkedData = Util.copyByteArray(bRawData, StructHeaderDatos.HEADER_TOTAL_BYTES, dgDatagramSize);
                                            // The payload CRC covers every byte of the raw,
                                            // undecrypted datagram before its last two bytes,
                                            // headers included. For a joined message, it covers
                                            // the last part's datagram only.
                                            calculatedCRC = Util.CalculaCRC(ref vRawData, (datagram.DatagramRawData.Length - 2));
                                        }
                                        catch (Exception ex)
                                        {
                                            LSAdapterLoggerByDate.Instance.log(ex.Message + ". " + ex.StackTrace, ConsoleColor.Red);
                                            SentrySdk.CaptureException(ex);
                                        }

                                        if (calculatedCRC == usCRC)
                                        {
                                            // checkedData starts as an empty array, so this check
                                            // passes unless copyByteArray returned null.
                                            if (checkedData != null)
                                            {
                                                // CRC holds the bytes just after the payload in
                                                // bRawData, and it is attached to each decoded
                                                // record.
                                                byte[] CRC = Util.copyByteArray(bRawData, dgDatagramSize, dgDatagramSize + StructuredData.CRC_HEADER_TOTAL_BYTES);
                                                StructuredData structuredData = null;
                                                // A type not in the permitted array is neither
                                                // decoded nor sent, but i still skips its payload
                                                // further down.
                                                if (AllowedDataType.Contains(structHeader.usTipo_0))
                                                {
                                                    // Each case builds a record holding the data header
                                                    // and the CRC, with IsRawDataEncrypted false because
                                                    // bRawData was decrypted above. It fills the record
                                                    // from checkedData, stores it in structuredData and
                                                    // raises the case's counter. An exception inside a
                                                    // case leaves structuredData null, so nothing is
                                                    // sent for that datagram.
                                                    switch (StructuredData.getStructuredDataTypeEnum(structHeader.usTipo_0))
                                                    {
                                                        case StructuredDataType.TickReloj:
                                                            {

                                                                var tickReloj = new TickReloj()
                                                                {
                                                                    StructHeaderDatos = structHeader,
                                                                    CRC = CRC,
                                                                    IsRawDataEncrypted = false
                                                                };
                                                                tickReloj.fillVariables(rawData: checkedData, isBufferLittleEndian: Util.isBufferLittleEndian);
                                                                structuredData = tickReloj;
                                                                est_TickReloj++;
                                                                break;
                                                            }
                                                        // NONE records are counted and dropped, and nothing
                                                        // is sent for them.
                                                        case StructuredDataType.NONE:
                                                            {
                                                                Console.WriteLine("Desechado Datos None");
                                                                est_NONE++;
                                                                break;
                                                            }
                                                        case StructuredDataType.TORRIRIAHechoMercadoCapitales:
                                                            {
                                                                try
                                                                {
                                                                    HechoMercadoTORRIRIA hechoMercado = new HechoMercadoTORRIRIA()
                                                                    {
                                                                        StructHeaderDatos = structHeader,
                                                                        CRC = CRC,
                                                                        IsRawDataEncrypted = false
                                                                    };
                                                                    hechoMercado.fillVariables(rawData: checkedData, isBufferLittleEndian: Util.isBufferLittleEndian);
                                                                    // Some TORRIRIA trade payloads are sector-index records,
                                                                    // as marked by TipoMercadoNuevo_90. Those are
                                                                    // decoded again with the index layout and counted
                                                                    // separately.
                                                                    StructuredDataType TipoMercadoNuevo_90_Enum = StructuredData.getStructuredDataTypeEnum(hechoMercado.TipoMercadoNuevo_90);
                                                                    switch (TipoMercadoNuevo_90_Enum)
                                                                    {
                                                                        case StructuredDataType.TORRIRIAIndiceSectorial:
                                                                            TORRIRIAIndiceSectorial hechoMercadoCapIndSect = new TORRIRIAIndiceSectorial()
                                                                            {
                                                                                CRC = CRC,
                                                                                StructHeaderDatos = structHeader,
                                                                                IsRawDataEncrypted = false
                                                                            };
                                                                            hechoMercadoCapIndSect.fillVariables(rawData: checkedData, isBufferLittleEndian: Util.isBufferLittleEndian);
                                                                            structuredData = hechoMercadoCapIndSect;
                                                                            est_TORRIRIAIndiceSectorial++;
                                                                            break;
                                                                        default:
                                                                            structuredData = hechoMercado;
                                                                            est_TORRIRIAHechoMercadoCapitales++;
                                                                            break;
                                                                    }
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    LSAdapterLoggerByDate.Instance.log(ex.Message + ". " + ex.StackTrace, ConsoleColor.Red);
                                                                    SentrySdk.CaptureException(ex);
                                                                }
                                                                break;
                                                            }
                                                        // Unlike the TORRIRIA trade case, these trades are
                                                        // not decoded a second time by market type.
                                                        case StructuredDataType.IntegradoHechoMercadoCapitales:
                                                            {
                                                                try
                                                                {
                                                                    HechoMercadoIntegrado hechoMercado = new HechoMercadoIntegrado()
                                                                    {
                                                                        StructHeaderDatos = structHeader,
                                                                        CRC = CRC,
                                                                        IsRawDataEncrypted = false
                                                                    };
                                                                    hechoMercado.fillVariables(rawData: checkedData, isBufferLittleEndian: Util.isBufferLittleEndian);
                                                                    structuredData = hechoMercado;
                                                                    est_IntegradoHechoMercado++;
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    LSAdapterLoggerByDate.Instance.log(ex.Message + ". " + ex.StackTrace, ConsoleColor.Red);
                                                                    SentrySdk.CaptureException(ex);
                                                                }
                                                                break;
                                                            }
                                                        case StructuredDataType.BIVAHecho:
                                                            {
                                                                try
                                                                {
                                                                    HechoMercadoBIVA hechoBIVA = new HechoMercadoBIVA()
                                                                    {
                                                                        StructHeaderDatos = structHeader,
                                                                        CRC = CRC,
                                                                        IsRawDataEncrypted = false
                                                                    };
                                                                    hechoBIVA.fillVariables(rawData: checkedData, isBufferLittleEndian: Util.isBufferLittleEndian);
                                                                    structuredData = hechoBIVA;
                                                                    est_BIVAHecho++;
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    LSAdapterLoggerByDate.Instance.log(ex.Message + ". " + ex.StackTrace, ConsoleColor.Red);
                                                                    SentrySdk.CaptureException(ex);
                                                                }
                                                                break;
                                                            }
                                                        case StructuredDataType.TORRIRIAPosturasMercadoCapitales:
                                                            {
                                                                try
                                                                {
                                                                    PosturasMercadosCapitales posturasMercadosCapitales = new PosturasMercadosCapitales()
                                                                    {
                                                                        StructHeaderDatos = structHeader,
                                                                        CRC = CRC,
                                                                        IsRawDataEncrypted = false
                                                                    };
                                                                    posturasMercadosCapitales.fillVariables(rawData: checkedData, isBufferLittleEndian: Util.isBufferLittleEndian);
                                                                    structuredData = posturasMercadosCapitales;
                                                                    est_TORRIRIAPosturasMercadoCapitales++;
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    LSAdapterLoggerByDate.Instance.log(ex.Message + ". " + ex.StackTrace, ConsoleColor.Red);
                                                                    SentrySdk.CaptureException(ex);
                                                                }
                                                                break;
                                                            }
                                                        case StructuredDataType.IntegradoPosturaMercadoCapitales:
                                                            {
                                                                try
                                                                {
                                                                    PosturasMercadosIntegrado posturasMercadosCapitales = new PosturasMercadosIntegrado()
                                                                    {
                                                                        StructHeaderDatos = structHeader,
                                                                        CRC = CRC,
                                                                        IsRawDataEncrypted = false
                                                                    };
                                                                    posturasMercadosCapitales.fillVariables(rawData: checkedData, isBufferLittleEndian: Util.isBufferLittleEndian);
                                                                    structuredData = posturasMercadosCapitales;
                                                                    est_IntegradoPosturasMercado++;
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    LSAdapterLoggerByDate.Instance.log(ex.Message + ". " + ex.StackTrace, ConsoleColor.Red);
                                                                    SentrySdk.CaptureException(ex);
                                                                }
                                                                break;
                                                            }
                                                        case StructuredDataType.BIVAPostura:
                                                            {
                                                                try
                                                                {
                                                                    PosturasMercadosBIVA posturasMercadosBIVA = new PosturasMercadosBIVA()
                                                                    {
                                                                        StructHeaderDatos = structHeader,
                                                                        CRC = CRC,
                                                                        IsRawDataEncrypted = false
                                                                    };
                                                                    posturasMercadosBIVA.fillVariables(rawData: checkedData, isBufferLittleEndian: Util.isBufferLittleEndian);
                                                                    structuredData = posturasMercadosBIVA;
                                                                    est_BIVAPostura++;
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    LSAdapterLoggerByDate.Instance.log(ex.Message + ". " + ex.StackTrace, ConsoleColor.Red);
                                                                    SentrySdk.CaptureException(ex);
                                                                }
                                                                break;
                                                            }
                                                        case StructuredDataType.CriptoHecho:
                                                            {
                                                                try
                                                                {
                                                                    CriptoHecho criptoHecho = new CriptoHecho()
                                                                    {
                                                                        StructHeaderDatos = structHeader,
                                                                        CRC = CRC,
                                                                        IsRawDataEncrypted = false
                                                                    };

                                                                    criptoHecho.fillVariables(rawData: checkedData, isBufferLittleEndian: Util.isBufferLittleEndian);
                                                                    structuredData = criptoHecho;
                                                                    est_CriptoHecho++;

                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    LSAdapterLoggerByDate.Instance.log(ex.Message + ". " + ex.StackTrace, ConsoleColor.Red);
                                                                    SentrySdk.CaptureException(ex);
                                                                }
                                                                break;
                                                            }

                                                        case StructuredDataType.CriptoLastPostura:
                                                            {
                                                                try
                                                                {
                                                                    CriptoLastPostura criptoLastPostura = new CriptoLastPostura()
                                                                    {
                                                                        StructHeaderDatos = structHeader,
                                                                        CRC = CRC,
                                                                        IsRawDataEncrypted = false
                                                                    };
                                                                    criptoLastPostura.fillVariables(rawData: checkedData, isBufferLittleEndian: Util.isBufferLittleEndian);
                                                                    structuredData = criptoLastPostura;
                                                                    est_CriptoLastPostura++;
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    LSAdapterLoggerByDate.Instance.log(ex.Message + ". " + ex.StackTrace, ConsoleColor.Red);
                                                                    SentrySdk.CaptureException(ex);
                                                                }
                                                                break;
                                                            }
                                                        // An alarm can carry a notes record, a symbols
                                                        // record, or both. When both are present, the
                                                        // symbols record is sent because it is assigned
                                                        // last. est_Alarmas counts every decoded alarm.
                                                        case StructuredDataType.Alarmas:
                                                            {
                                                                try
                                                                {
                                                                    Alarmas alarmas = new Alarmas()
                                                                    {
                                                                        StructHeaderDatos = structHeader,
                                                                        CRC = CRC,
                                                                        IsRawDataEncrypted = false
                                                                    };
                                                                    alarmas.fillVariables(rawData: checkedData, isBufferLittleEndian: Util.isBufferLittleEndian);
                                                                    if (alarmas._AlarmaNotas != null)
                                                                    {
                                                                        structuredData = alarmas._AlarmaNotas;
                                                                        est_AlarmaNotas++;
                                                                    }

                                                                    if (alarmas._AlarmaSimbolos != null)
                                                                    {
                                                                        structuredData = alarmas._AlarmaSimbolos;
                                                                        est_AlarmaSimbolos++;
                                                                    }
                                                                    est_Alarmas++;
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    LSAdapterLoggerByDate.Instance.log(ex.Message + ". " + ex.StackTrace, ConsoleColor.Red);
                                                                    SentrySdk.CaptureException(ex);
                                                                }
                                                                break;
                                                            }
                                                        // Only the inner record is sent, and nothing is sent
                                                        // when that record is null.
                                                        case StructuredDataType.IntegradoProfPosturas10:
                                                            {
                                                                try
                                                                {
                                                                    ProfPosturas10Integrado profPosturasInt = new ProfPosturas10Integrado()
                                                                    {
                                                                        StructHeaderDatos = structHeader,
                                                                        CRC = CRC,
                                                                        IsRawDataEncrypted = false
                                                                    };
                                                                    profPosturasInt.fillVariables(rawData: checkedData, isBufferLittleEndian: Util.isBufferLittleEndian);

                                                                    if (profPosturasInt._profPosturas10Integrado != null)
                                                                    {
                                                                        structuredData = profPosturasInt._profPosturas10Integrado;
                                                                        est_IntegradoProfPosturas10++;
                                                                    }
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    LSAdapterLoggerByDate.Instance.log(ex.Message + ". " + ex.StackTrace, ConsoleColor.Red);
                                                                    SentrySdk.CaptureException(ex);
                                                                }
                                                                break;
                                                            }
                                                        // Three type codes share the Elementos decoder,
                                                        // which fills whichever inner records apply. Each
                                                        // non-null record raises its own counter, but
                                                        // structuredData keeps only the last non-null one in
                                                        // the order below, so one datagram sends at most one
                                                        // record.
                                                        case StructuredDataType.Elementos:
                                                        case StructuredDataType.TORRIRIAProfPosturas10:
                                                        case StructuredDataType.TORRIRIAProfPosturas20:
                                                            {
                                                                try
                                                                {
                                                                    Elementos elementos = new Elementos()
                                                                    {
                                                                        StructHeaderDatos = structHeader,
                                                                        CRC = CRC,
                                                                        IsRawDataEncrypted = false
                                                                    };
                                                                    elementos.fillVariables(rawData: checkedData, isBufferLittleEndian: Util.isBufferLittleEndian);


                                                                    if (elementos._profPosturas != null)
                                                                    {
                                                                        structuredData = elementos._profPosturas;
                                                                        est_TORRIRIAProfPosturas++;
                                                                    }

                                                                    if (elementos._criptoProfPosturas != null)
                                                                    {
                                                                        structuredData = elementos._criptoProfPosturas;
                                                                        est_CriptoProfPosturas++;
                                                                    }

                                                                    if (elementos._profPosturas20 != null)
                                                                    {
                                                                        structuredData = elementos._profPosturas20;
                                                                        est_TORRIRIAProfPosturas_20++;
                                                                    }

                                                                    if (elementos._profPosturas10Integrado != null)
                                                                    {
                                                                        structuredData = elementos._profPosturas10Integrado;
                                                                        est_IntegradoProfPosturas10++;
                                                                    }

                                                                    if (elementos._EmbiInterno != null)
                                                                    {
                                                                        structuredData = elementos._EmbiInterno;
                                                                        est_EmbiInterno++;
                                                                    }

                                                                    if (elementos._CetesInterno != null)
                                                                    {
                                                                        structuredData = elementos._CetesInterno;
                                                                        est_CetesInterno++;
                                                                    }

                                                                    if (elementos._DivsasInterno != null)
                                                                    {
                                                                        structuredData = elementos._DivsasInterno;
                                                                        est_DivisasInterno++;
                                                                    }

                                                                    if (elementos._PapelBancarioInterno != null)
                                                                    {
                                                                        structuredData = elementos._PapelBancarioInterno;
                                                                        est_PapelBancarioInterno++;
                                                                    }

                                                                    if (elementos._BonosPIPSA != null)
                                                                    {
                                                                        structuredData = elementos._BonosPIPSA;
                                                                        est_BonosPIPSA++;
                                                                    }

                                                                    if (elementos._BondesInterno2 != null)
                                                                    {
                                                                        structuredData = elementos._BondesInterno2;
                                                                        est_BondesInterno2++;
                                                                    }

                                                                    if (elementos._BonosInterno2 != null)
                                                                    {
                                                                        structuredData = elementos._BonosInterno2;
                                                                        est_BonosInterno2++;
                                                                    }

                                                                    if (elementos._EurobonoValmer != null)
                                                                    {
                                                                        structuredData = elementos._EurobonoValmer;
                                                                        est_EurobonoValmer++;
                                                                    }

                                                                    if (elementos._HechoDeuda != null)
                                                                    {
                                                                        structuredData = elementos._HechoDeuda;
                                                                        est_HechoDeuda++;
                                                                    }

                                                                    if (elementos._JPMInterno != null)
                                                                    {
                                                                        structuredData = elementos._JPMInterno;
                                                                        est_JPMInterno++;
                                                                    }

                                                                    if (elementos._MetalesInterno != null)
                                                                    {
                                                                        structuredData = elementos._MetalesInterno;
                                                                        est_Metales_Interno++;
                                                                    }

                                                                    if (elementos._UdiBonosInterno != null)
                                                                    {
                                                                        structuredData = elementos._UdiBonosInterno;
                                                                        est_UdibonosInterno++;
                                                                    }

                                                                    if (elementos._IndicadoresInterno != null)
                                                                    {
                                                                        structuredData = elementos._IndicadoresInterno;
                                                                        est_IndicadorInterno++;
                                                                    }
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    LSAdapterLoggerByDate.Instance.log(ex.Message + ". " + ex.StackTrace, ConsoleColor.Red);
                                                                    SentrySdk.CaptureException(ex);
                                                                }
                                                                break;
                                                            }
                                                        case StructuredDataType.TORRIRIAIndiceIPC:
                                                            {
                                                                try
                                                                {
                                                                    TORRIRIAIndiceIPC torririaIndiceIPC = new TORRIRIAIndiceIPC()
                                                                    {
                                                                        StructHeaderDatos = structHeader,
                                                                        CRC = CRC,
                                                                        IsRawDataEncrypted = false
                                                                    };
                                                                    torririaIndiceIPC.fillVariables(rawData: checkedData, isBufferLittleEndian: Util.isBufferLittleEndian);
                                                                    structuredData = torririaIndiceIPC;
                                                                    est_TORRIRIAIndiceIPC++;
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    LSAdapterLoggerByDate.Instance.log(ex.Message + ". " + ex.StackTrace, ConsoleColor.Red);
                                                                    SentrySdk.CaptureException(ex);
                                                                }
                                                                break;
                                                            }
                                                        case StructuredDataType.EncabezadoNoticias:
                                                            {
                                                                try
                                                                {
                                                                    EncabezadoNoticias encabezadoNoticias = new EncabezadoNoticias()
                                                                    {
                                                                        StructHeaderDatos = structHeader,
                                                                        CRC = CRC,
                                                                        IsRawDataEncrypted = false
                                                                    };
                                                                    encabezadoNoticias.fillVariables(rawData: checkedData, isBufferLittleEndian: Util.isBufferLittleEndian);
                                                                    structuredData = encabezadoNoticias;
                                                                    est_EncabezadoNoticias++;
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    LSAdapterLoggerByDate.Instance.log(ex.Message + ". " + ex.StackTrace, ConsoleColor.Red);
                                                                    SentrySdk.CaptureException(ex);
                                                                }
                                                                break;
                                                            }
                                                        case StructuredDataType.Noticias:
                                                            {
                                                                try
                                                                {
                                                                    Noticias noticias = new Noticias()
                                                                    {
                                                                        StructHeaderDatos = structHeader,
                                                                        CRC = CRC,
                                                                        IsRawDataEncrypted = false
                                                                    };
                                                                    noticias.fillVariables(rawData: checkedData, isBufferLittleEndian: Util.isBufferLittleEndian);
                                                                    // NumNota_2 is turned into text and parsed as an
                                                                    // int. If parsing fails, noticiaId is 0, and 0 is
                                                                    // still added to NewsPuller.newsIds.
                                                                    _ = int.TryParse(noticias.NumNota_2.ToString(), out int noticiaId);
                                                                    NewsPuller.newsIds.Add(noticiaId);
                                                                    structuredData = noticias;
                                                                    est_Noticias++;
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    LSAdapterLoggerByDate.Instance.log(ex.Message + ". " + ex.StackTrace, ConsoleColor.Red);
                                                                    SentrySdk.CaptureException(ex);
                                                                }
                                                                break;
                                                            }
                                                        case StructuredDataType.ValoresConMasCambios:
                                                            {
                                                                try
                                                                {
                                                                    ValoresConMasCambios valoresConMasCambios = new ValoresConMasCambios()
                                                                    {
                                                                        IsRawDataEncrypted = false,
                                                                        StructHeaderDatos = structHeader,
                                                                        CRC = CRC
                                                                    };
                                                                    valoresConMasCambios.fillVariables(rawData: checkedData, isBufferLittleEndian: Util.isBufferLittleEndian);
                                                                    structuredData = valoresConMasCambios;
                                                                    est_ValoresConMasCambios++;
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    LSAdapterLoggerByDate.Instance.log(ex.Message + ". " + ex.StackTrace, ConsoleColor.Red);
                                                                    SentrySdk.CaptureException(ex);
                                                                }
                                                                break;
                                                            }
                                                        // Each item is sent on its own clone of the
                                                        // datagram, so items do not overwrite each other's
                                                        // StructuredData. structuredData is then cleared,
                                                        // which skips the single send after the switch.
                                                        case StructuredDataType.AccionesUSA:
                                                            {
                                                                try
                                                                {
                                                                    AccionesUSA datosAccionesUSA = new AccionesUSA
                                                                    {
                                                                        IsRawDataEncrypted = false,
                                                                        StructHeaderDatos = structHeader,
                                                                        CRC = CRC
                                                                    };
                                                                    datosAccionesUSA.fillVariables(rawData: checkedData, isBufferLittleEndian: Util.isBufferLittleEndian);

                                                                    List<AccionesUSAItem> itemsPrecio = datosAccionesUSA.accionesUSAItems;

                                                                    foreach (AccionesUSAItem precio in itemsPrecio)
                                                                    {
                                                                        Datagram clonedDatagram = datagram.Clone();
                                                                        clonedDatagram.StructuredData = precio;
                                                                        SendData(clonedDatagram);
                                                                    }
                                                                    structuredData = null;

                                                                    // The counter is chosen by the first item's market
                                                                    // type alone: 32, 1024, 2048 and 4096 raise
                                                                    // est_USA_Acciones, est_USA_Futuros, est_USA_Indices
                                                                    // and est_USA_Divisas, and any other value raises
                                                                    // none. An empty item list throws here after nothing
                                                                    // was sent, and the catch logs it.
                                                                    switch (datosAccionesUSA.accionesUSAItems[0].TipoMercado_var.ToString())
                                                                    {
                                                                        case "32":
                                                                            est_USA_Acciones++;
                                                                            break;
                                                                        case "1024":
                                                                            est_USA_Futuros++;
                                                                            break;
                                                                        case "2048":
                                                                            est_USA_Indices++;
                                                                            break;
                                                                        case "4096":
                                                                            est_USA_Divisas++;
                                                                            break;
                                                                    }


                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    LSAdapterLoggerByDate.Instance.log(ex.Message + ". " + ex.StackTrace, ConsoleColor.Red);
                                                                    SentrySdk.CaptureException(ex);
                                                                }
                                                                break;
                                                            }
                                                        // Dolar items are sent one per clone, as with
                                                        // AccionesUSA. est_Dolar counts datagrams, not
                                                        // items.
                                                        case StructuredDataType.Dolar:
                                                            {
                                                                try
                                                                {
                                                                    Dolar dolar = new Dolar
                                                                    {
                                                                        IsRawDataEncrypted = false,
                                                                        StructHeaderDatos = structHeader,
                                                                        CRC = CRC
                                                                    };
                                                                    dolar.fillVariables(rawData: checkedData, isBufferLittleEndian: Util.isBufferLittleEndian);

                                                                    List<DolarItem> itemsDolar = dolar.DolarItems_4_var;

                                                                    foreach (DolarItem itemDolar in itemsDolar)
                                                                    {
                                                                        Datagram clonedDatagram = datagram.Clone();
                                                                        clonedDatagram.StructuredData = itemDolar;
                                                                        SendData(clonedDatagram);
                                                                    }
                                                                    structuredData = null;

                                                                    est_Dolar++;
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    LSAdapterLoggerByDate.Instance.log(ex.Message + ". " + ex.StackTrace, ConsoleColor.Red);
                                                                    SentrySdk.CaptureException(ex);
                                                                }
                                                                break;
                                                            }
                                                        // Template entries send their TEM fields and then
                                                        // their LAST fields, updates send their LAST fields,
                                                        // and removals send each item. Every one goes on its
                                                        // own cloned datagram, and est_Paginas counts
                                                        // datagrams.
                                                        case StructuredDataType.Paginas:
                                                            {
                                                                try
                                                                {
                                                                    Paginas paginas = new Paginas
                                                                    {
                                                                        IsRawDataEncrypted = false,
                                                                        StructHeaderDatos = structHeader,
                                                                        CRC = CRC
                                                                    };
                                                                    paginas.fillVariables(rawData: checkedData, isBufferLittleEndian: Util.isBufferLittleEndian);

                                                                    List<PageItemTemplate> itemsTemplate = paginas.PageItemTemplate_var;
                                                                    List<PageItemUpdate> itemsUpdate = paginas.PageItemUpdate_var;
                                                                    List<PageItemBaja> itemsBaja = paginas.PageItemBaja_var;

                                                                    foreach (PageItemTemplate itemTemplate in itemsTemplate)
                                                                    {
                                                                        foreach (PageItemCAMPO_TEM itemTEM in itemTemplate._PageItemTEM_var)
                                                                        {
                                                                            Datagram clonedDatagram = datagram.Clone();
                                                                            clonedDatagram.StructuredData = itemTEM;
                                                                            SendData(clonedDatagram);
                                                                        }
                                                                        foreach (PageItemCAMPO_LAST itemLast in itemTemplate._PageItemLAST_var)
                                                                        {
                                                                            Datagram clonedDatagram = datagram.Clone();
                                                                            clonedDatagram.StructuredData = itemLast;
                                                                            SendData(clonedDatagram);
                                                                        }

                                                                    }

                                                                    foreach (PageItemUpdate itemU in itemsUpdate)
                                                                    {
                                                                        foreach (PageItemCAMPO_LAST itemLast in itemU._PageItemLAST_var)
                                                                        {
                                                                            Datagram clonedDatagram = datagram.Clone();
                                                                            clonedDatagram.StructuredData = itemLast;
                                                                            SendData(clonedDatagram);
                                                                        }

                                                                    }
                                                                    foreach (PageItemBaja itemB in itemsBaja)
                                                                    {
                                                                        Datagram clonedDatagram = datagram.Clone();
                                                                        clonedDatagram.StructuredData = itemB;
                                                                        SendData(clonedDatagram);
                                                                    }

                                                                    structuredData = null;

                                                                    est_Paginas++;
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    LSAdapterLoggerByDate.Instance.log(ex.Message + ". " + ex.StackTrace, ConsoleColor.Red);
                                                                    SentrySdk.CaptureException(ex);
                                                                }
                                                                break;
                                                            }
                                                        // Permitted types with no case here are written to
                                                        // the console and dropped.
                                                        default:
                                                            Console.WriteLine("Desechado Datos Default");
                                                            break;
                                                    }
                                                }

                                                // structuredData is null for dropped types, for
                                                // failed decodes, and for the fan-out cases, which
                                                // have already sent their items.
                                                if (structuredData != null)
                                                {
                                                    // The record is attached to the original datagram
                                                    // and sent once.
                                                    datagram.StructuredData = structuredData;

                                                    SendData(datagram);
                                                }
                                            }

                                            // This jumps over this datagram's own payload and its
                                            // CRC to the byte after the datagram, whether or not the
                                            // type was allowed or decoded.
                                            i = i + datagram.getDataSize() + StructuredData.CRC_HEADER_TOTAL_BYTES - 1;
                                            // The jump above uses getDataSize, which is this
                                            // datagram's own payload size. dgDatagramSize is not
                                            // used there because after a multi-part join it holds
                                            // the joined length.
                                            currentDatagramIndex = 0;
                                        }
                                        else
                                        {
                                            // On a payload CRC mismatch, i-- makes the loop look
                                            // at the payload's first byte again as a possible
                                            // start byte, so hunting resumes inside the rejected
                                            // datagram.
                                            datagramParserState = DatagramHeaders.StartOfHeader;
                                            i--;
                                            currentDatagramIndex = 0;
                                            // Only CRC failures for news (type 123) are logged; others
                                            // are dropped silently.
                                            if (structHeader.usTipo_0 == (int)StructuredDataType.Noticias) LSAdapterLoggerByDate.Instance.log("Desechado mal crc.\nFolio: " + datagram.StructHeaderInfo.ulFolioMensaje_1 + "\nTipo: " + structHeader.usTipo_0, ConsoleColor.Red);
                                        }
                                    }
                                }

                                break;
                        }
                        // After the last part has been handled, the join state is cleared, so the
                        // next part 1 starts a new message.
                        if (bIntegrarDatos)
                        {
                            pMensaje = null; uiCurrentFolio = 0;
                            bIntegrarDatos = false;
                        }
                        // This runs after part 1 or a middle part has been stored. i moves by this
                        // part's own payload plus the CRC.
                        if (m_bPaquetespendientes)
                        {
                            // Example: part 1 with a 40-byte payload starting at i = 50 moves i to
                            // 50 + 40 + CRC bytes - 1. The loop's i++ then lands on the byte after
                            // its CRC.
                            i += datagram.getDataSize() + StructuredData.CRC_HEADER_TOTAL_BYTES - 1;
                            datagramParserState = DatagramHeaders.StartOfHeader;
                            currentDatagramIndex = 0;
                            m_bPaquetespendientes = false;
                        }
                    }
                    // A datagram cut inside its headers leaves the loop mid-datagram: keep it.
                    if (datagramParserState != DatagramHeaders.StartOfHeader)
                    {
                        // Example: a 100-byte buffer that ends with a start byte at 99 leaves the
                        // state at Version, so 1 byte is kept and parsed again in front of the
                        // next buffer.
                        pendingDataSize = dataLength - firstIndexPaquete;
                        bytePendingData = Util.copyByteArray(serverData, firstIndexPaquete, dataLength);
                    }
                }
                catch (Exception ex)
                {
                    LSAdapterLoggerByDate.Instance.log(ex.Message + ". " + ex.StackTrace, ConsoleColor.Red);
                    SentrySdk.CaptureException(ex);
                }
            }

            string msgAvance;
            // The trade total is logged on every call that reaches this point with any trade
            // counted since the last daily reset, not only when a summary period has passed.
            if ((est_TORRIRIAHechoMercadoCapitales + est_BIVAHecho + est_IntegradoHechoMercado) > 0)
            {
                msgAvance = "Avance de Hecho: " + (est_TORRIRIAHechoMercadoCapitales+est_BIVAHecho+est_IntegradoHechoMercado);
                LSAdapterLoggerByDate.Instance.log(msgAvance, ConsoleColor.DarkCyan);
            }
        }

        /// <summary>
        /// Flattens the record into a dictionary and asks IsDeprecatedData whether to drop it. If
        /// the record is kept, it is broadcast as JSON to all EasySocket clients. Exceptions are
        /// logged and reported, so one bad record does not stop the parse loop.
        /// </summary>
        private static void SendData(Datagram datagram)
        {
            try
            {
                lock (datagram)
                {
                    // Keys such as UniqueKey, Muestra, Lado, Hora and FechaUltimo are read by name
                    // below and in IsDeprecatedData. A missing UniqueKey ends in an exception
                    // wherever it is read, and this method's catch logs it.
                    IDictionary trace_dictionary = new MelrovoStructuredDataDecorator(datagram.StructuredData).convertStructuredDataToDictionary();

                    lock (trace_dictionary)
                    {
                        // DateTime.Now serves two purposes: it is the clock for the save schedule,
                        // and it supplies the date for records timed only by Hora.
                        if (!IsDeprecatedData(trace_dictionary, DateTime.Now))
                        {
                            Processed_Instruments++;
                            // Example: with contained set, the key "ABC" is sent as "C.ABC".
                            if (contained)
                            {
                                trace_dictionary["UniqueKey"] = "C." + trace_dictionary["UniqueKey"].ToString();
                            }
                            string json = JsonConvert.SerializeObject(trace_dictionary);
                            lock (json)
                            {
                                // The record goes to every client in EasySocket.clients.
                                EasySocket.Broadcast(json, EasySocket.clients);
                                // For Muestra 127 or 137, a second copy is sent with Lado inserted
                                // after every "PP." in the key. Example: key "PP.XYZ" with Lado 1
                                // is sent first as "PP.XYZ", then as "PP.1.XYZ". Muestra is known
                                // to be present here, because IsDeprecatedData returns true when
                                // reading it fails.
                                if (trace_dictionary["Muestra"].ToString() == "127" || trace_dictionary["Muestra"].ToString() == "137")
                                {
                                    trace_dictionary["UniqueKey"] = trace_dictionary["UniqueKey"].ToString().Replace("PP.", "PP." + trace_dictionary["Lado"].ToString() + ".");
                                    string json2 = JsonConvert.SerializeObject(trace_dictionary);
                                    EasySocket.Broadcast(json2, EasySocket.clients);
                                }
                            }
                            // The summary is checked only when a record is sent, so a quiet feed
                            // delays it past iSummaryReportMinutes. It receives the dictionary
                            // after any key rewriting above.
                            DateTime now = DateTime.Now;
                            if ((now - dtFechaDespliegueAvance).TotalMinutes >= iSummaryReportMinutes)
                            {
                                dtFechaDespliegueAvance = DateTime.Now;
                                LogGeneralProgress(trace_dictionary);
                            }
                        }
                        else
                        {
                            // Dropped records are only counted, unless ConsoleDisplay_UniqueKey is
                            // 1, in which case every field is also logged.
                            Deprecated_Data++;
                            if (ConsoleDisplay_UniqueKey == 1)
                            {
                                LSAdapterLoggerByDate.Instance.log("Deprecated_Data: " + Deprecated_Data.ToString(gCulture.NumberFormat), ConsoleColor.DarkYellow);
                                if (trace_dictionary["Muestra"] != null) LSAdapterLoggerByDate.Instance.log("dictionaryData[Muestra]: " + trace_dictionary["Muestra"], ConsoleColor.DarkYellow);
                                foreach (string childKey in trace_dictionary.Keys)
                                {
                                    LSAdapterLoggerByDate.Instance.log("DictionaryData[" + childKey + "]: " + trace_dictionary[childKey].ToString(), ConsoleColor.DarkYellow);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LSAdapterLoggerByDate.Instance.log("DataParser.cs: SendData: " + ex.Message + ". " + ex.StackTrace, ConsoleColor.Red);
                SentrySdk.CaptureException(ex);
            }
        }

        /// <summary>
        /// Writes the processed total, the byte total and the key of the last sent record. It then
        /// writes one line for each per-type counter above zero, followed by the rejection,
        /// carry-over and timing counters.
        /// </summary>
        private static void LogGeneralProgress(IDictionary DictionaryData)
        {
            LSAdapterLoggerByDate.Instance.log("--------------------------", ConsoleColor.DarkGreen);
            LSAdapterLoggerByDate.Instance.log("Procesados: " + Processed_Instruments.ToString(gCulture.NumberFormat) +
                                ", Total Bytes: " + DataSizeTotalBytes.ToString(gCulture.NumberFormat) +
                                ", Ultimo Instrumento: " + DictionaryData["UniqueKey"].ToString(), ConsoleColor.DarkGreen);


            if (est_TickReloj > 0) LSAdapterLoggerByDate.Instance.log("TickReloj: " + est_TickReloj.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_TORRIRIAHechoMercadoCapitales > 0) LSAdapterLoggerByDate.Instance.log("TORRIRIAHechoMercadoCapitales: " + est_TORRIRIAHechoMercadoCapitales.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_TORRIRIAPosturasMercadoCapitales > 0) LSAdapterLoggerByDate.Instance.log("TORRIRIAPosturasMercadoCapitales: " + est_TORRIRIAPosturasMercadoCapitales.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_TORRIRIAProfPosturas > 0) LSAdapterLoggerByDate.Instance.log("TORRIRIAProfPosturas: " + est_TORRIRIAProfPosturas.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_TORRIRIAProfPosturas_20 > 0) LSAdapterLoggerByDate.Instance.log("TORRIRIAProfPosturas_20: " + est_TORRIRIAProfPosturas_20.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_BIVAHecho > 0) LSAdapterLoggerByDate.Instance.log("BIVAHecho: " + est_BIVAHecho.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_BIVAPostura > 0) LSAdapterLoggerByDate.Instance.log("BIVAPostura: " + est_BIVAPostura.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_IntegradoHechoMercado > 0) LSAdapterLoggerByDate.Instance.log("IntegradoHechoMercado: " + est_IntegradoHechoMercado.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_IntegradoPosturasMercado > 0) LSAdapterLoggerByDate.Instance.log("IntegradoPosturasMercado: " + est_IntegradoPosturasMercado.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_IntegradoProfPosturas10 > 0) LSAdapterLoggerByDate.Instance.log("IntegradoProfPosturas10: " + est_IntegradoProfPosturas10.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_TORRIRIAIndiceSectorial > 0) LSAdapterLoggerByDate.Instance.log("TORRIRIA_IndiceSectorial: " + est_TORRIRIAIndiceSectorial.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_TORRIRIAIndiceIPC > 0) LSAdapterLoggerByDate.Instance.log("TORRIRIA_IndiceIPC: " + est_TORRIRIAIndiceIPC.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_ValoresConMasCambios > 0) LSAdapterLoggerByDate.Instance.log("ValoresConMasCambios: " + est_ValoresConMasCambios.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_USA_Acciones > 0) LSAdapterLoggerByDate.Instance.log("USA_Acciones: " + est_USA_Acciones.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_USA_Indices > 0) LSAdapterLoggerByDate.Instance.log("USA_Indices: " + est_USA_Indices.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_USA_Divisas > 0) LSAdapterLoggerByDate.Instance.log("USA_Divisas: " + est_USA_Divisas.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_USA_Futuros > 0) LSAdapterLoggerByDate.Instance.log("USA_Futuros: " + est_USA_Futuros.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_EncabezadoNoticias > 0) LSAdapterLoggerByDate.Instance.log("EncabezadoNoticias: " + est_EncabezadoNoticias.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_Noticias > 0) LSAdapterLoggerByDate.Instance.log("Noticias: " + est_Noticias.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_CriptoHecho > 0) LSAdapterLoggerByDate.Instance.log("Cripto_Hecho: " + est_CriptoHecho.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_CriptoLastPostura > 0) LSAdapterLoggerByDate.Instance.log("Cripto_LastPostura: " + est_CriptoLastPostura.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_CriptoProfPosturas > 0) LSAdapterLoggerByDate.Instance.log("Cripto_ProfPosturas: " + est_CriptoProfPosturas.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_Dolar > 0) LSAdapterLoggerByDate.Instance.log("Dolar: " + est_Dolar.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_Paginas > 0) LSAdapterLoggerByDate.Instance.log("Paginas: " + est_Paginas.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_PaginasTEMPLATE > 0) LSAdapterLoggerByDate.Instance.log("PaginasTEMPLATE: " + est_PaginasTEMPLATE.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_PaginasLAST > 0) LSAdapterLoggerByDate.Instance.log("PaginasLAST: " + est_PaginasLAST.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_PaginasBAJA > 0) LSAdapterLoggerByDate.Instance.log("PaginasBAJA: " + est_PaginasBAJA.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_Alarmas > 0) LSAdapterLoggerByDate.Instance.log("Alarmas: " + est_Alarmas.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_AlarmaNotas > 0) LSAdapterLoggerByDate.Instance.log("AlarmaNotas: " + est_AlarmaNotas.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_AlarmaSimbolos > 0) LSAdapterLoggerByDate.Instance.log("AlarmaSimbolos: " + est_AlarmaSimbolos.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_Elementos > 0) LSAdapterLoggerByDate.Instance.log("Elementos: " + est_Elementos.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_BondesInterno2 > 0) LSAdapterLoggerByDate.Instance.log("BondesInterno2: " + est_BondesInterno2.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_BonosInterno2 > 0) LSAdapterLoggerByDate.Instance.log("BonosInterno2: " + est_BonosInterno2.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_BonosPIPSA > 0) LSAdapterLoggerByDate.Instance.log("BonosPIPSA: " + est_BonosPIPSA.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_CetesInterno > 0) LSAdapterLoggerByDate.Instance.log("CetesInterno: " + est_CetesInterno.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_DivisasInterno > 0) LSAdapterLoggerByDate.Instance.log("DivisasInterno: " + est_DivisasInterno.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_EmbiInterno > 0) LSAdapterLoggerByDate.Instance.log("EmbiInterno: " + est_EmbiInterno.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_EurobonoValmer > 0) LSAdapterLoggerByDate.Instance.log("EurobonoValmer: " + est_EurobonoValmer.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_HechoDeuda > 0) LSAdapterLoggerByDate.Instance.log("HechoDeuda: " + est_HechoDeuda.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_IndicadorInterno > 0) LSAdapterLoggerByDate.Instance.log("IndicadorInterno: " + est_IndicadorInterno.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_JPMInterno > 0) LSAdapterLoggerByDate.Instance.log("JPMInterno: " + est_JPMInterno.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_Metales_Interno > 0) LSAdapterLoggerByDate.Instance.log("Metales_Interno: " + est_Metales_Interno.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_PapelBancarioInterno > 0) LSAdapterLoggerByDate.Instance.log("PapelBancarioInterno: " + est_PapelBancarioInterno.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_UdibonosInterno > 0) LSAdapterLoggerByDate.Instance.log("UdibonosInterno: " + est_UdibonosInterno.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);
            if (est_NONE > 0) LSAdapterLoggerByDate.Instance.log("NONE: " + est_NONE.ToString(gCulture.NumberFormat), ConsoleColor.DarkGreen);

            // Rejections, carry-over and timing counters are logged in other colours, apart from
            // the per-type lines.
            if (Deprecated_Data > 0) LSAdapterLoggerByDate.Instance.log("Deprecated_Data: " + Deprecated_Data.ToString(gCulture.NumberFormat), ConsoleColor.DarkYellow);

            if (pendingDataSize > 0) LSAdapterLoggerByDate.Instance.log("PendingDataSize: " + pendingDataSize.ToString(gCulture.NumberFormat), ConsoleColor.White);

            if (est_Discarded_Data > 0) LSAdapterLoggerByDate.Instance.log("Discarded_Data: " + est_Discarded_Data.ToString(gCulture.NumberFormat), ConsoleColor.White);
            if (est_Delayed_Data > 0) LSAdapterLoggerByDate.Instance.log("Delayed_Data: " + est_Delayed_Data.ToString(gCulture.NumberFormat), ConsoleColor.White);

        }

        /// <summary>
        /// Returns true to drop a record. A record without a readable Muestra is dropped. Only
        /// Muestra "0", "64" and "1" go through the time checks; every other value is kept. For
        /// those three, the record's time is built from HoraUltimo with FechaUltimo, or from Hora
        /// with Chron's date, and compared with the time stored for its UniqueKey.
        /// </summary>
        private static bool IsDeprecatedData(IDictionary dictionaryData, DateTime Chron)
        {
            int liHoraActual, liMinutoActual, liSegundoActual;

            DateTime tiempoAlmacenado, tiempoRecibido;
            string[] horaMensaje = new string[4];
            int iOffset;
            bool boGuardarArchivo = false;
            string muestra;
            try
            {
                // When reading Muestra throws, for instance because it is null, the catch logs
                // every field and drops the record.
                muestra = dictionaryData["Muestra"].ToString();
            }
            catch (Exception ex)
            {
                SentrySdk.CaptureException(ex);
                LSAdapterLoggerByDate.Instance.log("IsDeprecatedData: El campo [Muestra] no existe en el diccionario de datos, revisar el caso:", ConsoleColor.White);
                foreach (string childKey in dictionaryData.Keys)
                {
                    LSAdapterLoggerByDate.Instance.log("DictionaryData[" + childKey + "]: " + dictionaryData[childKey].ToString(), ConsoleColor.Cyan);
                }
                return true;
            }
            // Any other Muestra skips this block and returns false at the end without touching
            // iBulkDictionary.
            if (muestra == "0" || muestra == "64" || muestra == "1")
            {
                // The map is loaded from disk while it has no entries. If reading or parsing
                // fails, as on a first run without the file, a "Create File" entry stamped now is
                // added and the file is written, so later calls do not try to load it again.
                if (iBulkDictionary.Count < 1)
                {
                    // The Logs folder is created when missing, so the file can be written inside
                    // it.
                    if (!Directory.Exists(path + "/Logs"))
                    {
                        Directory.CreateDirectory(path + "/Logs");
                    }
                    try
                    {
                        using (StreamReader sr = new StreamReader(path + filename))
                        {
                            string allLines = sr.ReadToEnd();
                            // A file whose JSON yields null becomes a new empty map, which keeps
                            // the reload condition true for the next call.
                            iBulkDictionary = JsonConvert.DeserializeObject<Dictionary<string, DateTime>>(allLines) ?? new Dictionary<string, DateTime>();
                        }
                    }
                    catch (Exception ex)
                    {
                        LSAdapterLoggerByDate.Instance.log(ex.Message + ". " + ex.StackTrace, ConsoleColor.DarkGreen);
                        iBulkDictionary.Add("Create File", DateTime.Now);
                        string json = JsonConvert.SerializeObject(iBulkDictionary);
                        using (StreamWriter sw = new StreamWriter(path + filename))
                        {
                            sw.Write(json + "\n");
                        }
                        SentrySdk.CaptureException(ex);
                    }
                }
                // The save schedule runs on the caller's clock, before Chron is replaced by the
                // record's time. Example: with iFrecEmittion 5 and the last save at 10:00:00, a
                // call at 10:05:01 sets the flag and moves lastSavedDateTime to 10:05:01. The file
                // is written only if the call reaches the end.
                if (Chron.AddMinutes(-iFrecEmittion) > lastSavedDateTime)
                {
                    boGuardarArchivo = true;
                    lastSavedDateTime = Chron;
                }

                // Without HoraUltimo, the record's time is Hora's hours and minutes on the
                // caller's date, with seconds 0; for example, "09:30" gives 09:30:00 that day. A
                // Hora of "09:30:15" leaves "30:15" as the minute text, which fails to parse and
                // drops the record. A Hora with no colon, or an hour above 23, throws, and the
                // exception reaches SendData's catch.
                if (dictionaryData["HoraUltimo"] == null)
                {//Si no existe el campo hora ultima utilizar el campo hora
                    if (dictionaryData["Hora"] != null)
                    {
                        //Descomponer la fecha del campo "Hora" en horas y minutos
                        horaMensaje[0] = dictionaryData["Hora"].ToString();
                        iOffset = horaMensaje[0].IndexOf(":");
                        horaMensaje[1] = horaMensaje[0].Substring(0, iOffset);
                        horaMensaje[2] = horaMensaje[0].Substring(iOffset + 1);
                        if (!int.TryParse(horaMensaje[1], out liHoraActual))
                        {
                            if (ConsoleDisplay_UniqueKey ==1) LSAdapterLoggerByDate.Instance.log("IsDeprecatedData: invalid Hour: " + horaMensaje[1], ConsoleColor.DarkYellow);
                            return true;
                        }
                        if (!int.TryParse(horaMensaje[2], out liMinutoActual))
                        {
                            if (ConsoleDisplay_UniqueKey == 1) LSAdapterLoggerByDate.Instance.log("IsDeprecatedData: invalid Minute: " + horaMensaje[2], ConsoleColor.DarkYellow);
                            return true;
                        }
                        Chron = new DateTime (Chron.Year, Chron.Month, Chron.Day, liHoraActual, liMinutoActual, 0);
                    }
                    else
                    {
                        // A record with neither HoraUltimo nor Hora is dropped.
                        if (ConsoleDisplay_UniqueKey == 1) LSAdapterLoggerByDate.Instance.log("IsDeprecatedData: dictionaryData[Hora] == null", ConsoleColor.DarkYellow);
                        return true;
                    }
                }
                else
                {
                    //Descomponer la fecha del campo "HoraUltimo" en horas y minutos
                    horaMensaje[0] = dictionaryData["HoraUltimo"].ToString().Replace(":", "") + "00";
                    // FechaUltimo counts days after the base date dt31Dic1960, so 0 is that date
                    // itself and 1 is the day after. A value that is not an integer makes
                    // Convert.ToInt32 throw, and the exception reaches SendData's catch.
                    int FechaUltimoInt = System.Convert.ToInt32(dictionaryData["FechaUltimo"].ToString());
                    DateTime dt31Dic1960 = new DateTime(1960, 12, 31);
                    DateTime fechaHoraUltimoMovimiento = dt31Dic1960.AddDays(FechaUltimoInt);
                    // HoraUltimo comes as "HH:MM:SS"; without its colons and with "00" hundredths
                    // added it is read from the right, and its last two characters are skipped.
                    // For "09304500" the result is seconds "45", minutes "30" and hour "09". Strings
                    // shorter than four characters are dropped by the check below.
                    iOffset = horaMensaje[0].Length - 2;
                    if (iOffset< 2)
                    {
                        if (ConsoleDisplay_UniqueKey == 1) LSAdapterLoggerByDate.Instance.log("IsDeprecatedData: if (iOffset < 2)", ConsoleColor.DarkYellow);
                        return true;
                    }
                    horaMensaje[3] = horaMensaje[0].Substring(iOffset - 2, 2);
                    iOffset = iOffset - 2;
                    horaMensaje[2] = horaMensaje[0].Substring(iOffset - 2, 2);
                    iOffset = iOffset - 2;
                    horaMensaje[1] = horaMensaje[0].Substring(0, iOffset);

                    // Unlike the Hora path, an unparsable HoraUltimo keeps the record, returning
                    // false before the map is updated or saved. Out-of-range parts are set to 0
                    // rather than rejected; for example, "25:70:10" becomes 00:00:10.
                    if (!int.TryParse(horaMensaje[1], out liHoraActual))
                        return false;
                    if (!int.TryParse(horaMensaje[2], out liMinutoActual))
                        return false;
                    if (!int.TryParse(horaMensaje[3], out liSegundoActual))
                        return false;
                    liHoraActual = (liHoraActual >= 0 && liHoraActual <= 23) ? liHoraActual : 0;
                    liMinutoActual = (liMinutoActual >= 0 && liMinutoActual <= 59) ? liMinutoActual : 0;
                    liSegundoActual = (liSegundoActual >= 0 && liSegundoActual <= 59) ? liSegundoActual : 0;
                    // The date comes from FechaUltimo, not from the caller's clock.
                    Chron = new DateTime(fechaHoraUltimoMovimiento.Year, fechaHoraUltimoMovimiento.Month, fechaHoraUltimoMovimiento.Day, liHoraActual, liMinutoActual, liSegundoActual);
                }
                // tiempoRecibido is the record's own time, not the time it arrived.
                tiempoRecibido = Chron;

                // A key seen for the first time skips both checks and is simply stored.
                if (iBulkDictionary.TryGetValue(dictionaryData["UniqueKey"].ToString(), out tiempoAlmacenado))
                {
                    var segDiferencia = (tiempoAlmacenado - tiempoRecibido).TotalSeconds;
                    // Only a time strictly older than the stored one is dropped; an equal time
                    // passes. Example: a stored 10:00:05 and a received 10:00:04 drop the record.
                    // Only every 100th drop is logged, with all its fields.
                    if (tiempoRecibido < tiempoAlmacenado)
                    {
                        est_Discarded_Data++;
                        if ((est_Discarded_Data % 100) == 0)
                        {
                            LSAdapterLoggerByDate.Instance.log("ALERT! DISCARDED Data # " + est_Discarded_Data +
                                ", Out Of Time: [" + dictionaryData["UniqueKey"] +
                                "] \n Seconds of Difference: " + segDiferencia +
                                "\n    Last Saved / Received Time: " + tiempoAlmacenado.ToShortDateString() + " " + tiempoAlmacenado.ToString("hh:mm:ss.fff tt") +
                                ", Received DateTime: " + tiempoRecibido.ToShortDateString() + " " + tiempoRecibido.ToString("hh:mm:ss.fff tt")
                                , ConsoleColor.DarkCyan);

                            foreach (string childKey in dictionaryData.Keys)
                            {
                                LSAdapterLoggerByDate.Instance.log("DictionaryData[" + childKey + "]: " + dictionaryData[childKey].ToString(), ConsoleColor.DarkCyan);
                            }
                        }

                        return true;
                    }

                    // segDiferencia is reused here for the lag behind the current clock, and it
                    // appears only in the log line.
                    segDiferencia = (DateTime.Now - tiempoRecibido).TotalSeconds;
                    // A record counts as delayed when its time plus SecondsOfToleranceDataPacket
                    // is before now. Such a record is counted, every 1000th is logged, and the
                    // record is still kept and stored. A record timed from Hora has seconds 0, so
                    // one stamped 09:30 and checked at 09:30:03 already counts as delayed.
                    if (tiempoRecibido.AddSeconds(SecondsOfToleranceDataPacket) < DateTime.Now)
                    {
                        est_Delayed_Data++;
                        if (((est_Delayed_Data % 1000) == 0))
                        {
                            LSAdapterLoggerByDate.Instance.log("ALERT! DELAYED Data # " + est_Delayed_Data +
                                ", Delayed: [" + dictionaryData["UniqueKey"] +
                                "] \n Seconds of Difference: " + segDiferencia +
                                ", Seconds Of Tolerance: " + SecondsOfToleranceDataPacket +
                                "\n   DateTime Now: " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToString("hh:mm:ss.fff tt") +
                                ", Received DateTime: " + tiempoRecibido.ToShortDateString() + " " + tiempoRecibido.ToString("hh:mm:ss.fff tt")
                                , ConsoleColor.Cyan);

                            foreach (string childKey in dictionaryData.Keys)
                            {
                                LSAdapterLoggerByDate.Instance.log("DictionaryData[" + childKey + "]: " + dictionaryData[childKey].ToString(), ConsoleColor.Cyan);
                            }
                        }
                    }
                }
                // The key's stored time moves to this record's time, whether or not the record was
                // delayed, so later records for the key are compared with it. No method in this
                // class removes keys from the map.
                iBulkDictionary[dictionaryData["UniqueKey"].ToString()] = Chron;

                // The whole map is rewritten as JSON, replacing the file's previous contents.
                if (boGuardarArchivo)
                {
                    string json = JsonConvert.SerializeObject(iBulkDictionary);
                    using (StreamWriter sw = new StreamWriter(path + filename))
                    {
                        sw.Write(json);
                    }
                }
            }
            // Every record that gets here is kept: Muestra values outside the three checked ones
            // skip straight here, and checked records that were not older than their key's stored
            // time get here after the checks.
            return false;
        }
    }
}
