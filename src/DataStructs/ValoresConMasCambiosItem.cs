/*
 * Decodes one list entry whose layout has a variable-length symbol in the middle. The long
 * fillVariables overlays the raw bytes on ValoresConMasCambiosItemStruct. The matching
 * fillVariablesWithStruct stores the caller's order, count, market, value type, exchange and
 * symbol, then reads the entry's 7-byte header. It next reads the entry's symbol and 83 bytes of
 * trailing fields through a pointer whose offsets shift with the symbol length. The bytes walked,
 * 90 plus the symbol length, become what getHeaderTotalBytes returns.
 */
using System;
using System.Runtime.InteropServices;
using Parser.Utils;

namespace Parser.DTO.DataStructs
{
    public class ValoresConMasCambiosItem : StructuredData
    {
        /// <summary>
        /// Stays -1 until the parameterized fillVariables has run.
        /// </summary>
        private int HeaderTotalBytes_variable = INVALID_RESULT;
        public static readonly int INVALID_RESULT = -1;

        public bool IsRawDataEncrypted = true;
        public bool IsRawDataCompressed = true;

        public ValoresConMasCambiosItemStruct valoresConMasCambiosItemStruct;

        /// <summary>
        /// These fields and btOrden, btCuantos come from the caller's arguments. The fields ending
        /// in Campo come from the entry's bytes.
        /// </summary>
        public ushort TipoMercado_0;
        public ushort TipoValor_2;
        public ushort ClaveBolsa_4;
        public byte LongitudSimbolo_6;
        public byte[] Simbolo_7_var;
        public byte btOrden;
        public byte btCuantos;

        /// <summary>
        /// Fixed 7-byte header of the entry as overlaid on the struct: three 16-bit values, then
        /// the symbol length byte.
        /// </summary>
        public ushort TipoMercadoNuevoCampo_0;      /* 0 */
        public ushort TipoValorCampo_2;      /* 2 */
        public ushort ClaveBolsaCampo_4;    /* 4 */
        public byte LongitudSimboloCampo_6; /* 6 */
        /// <summary>
        /// The numbers in the names that follow fit a 256-byte symbol (7 + 256 = 263). The actual
        /// positions move with LongitudSimboloCampo_6.
        /// </summary>
        public byte[] SimboloCampo_7_var;     /* 7 */
                                              /* 263 */

        public ushort FechaCampo_263_var;
        public byte HoraCampo_265_var;
        public byte MinutosCampo_266_var;
        public float PrecioCampo_267_var;
        public ushort FechaUHACampo_271_var;
        public float PrecioUHACampo_273_var;
        public float VariacionUnitariaCampo_277_var;
        public float VariacionPorcentualCampo_281_var;
        public uint VolumenAcumuladoCampo_285_var;
        public double ImporteAcumuladoCampo_289_var;
        public uint NumeroOperacionesCampo_297_var;
        public float PrecioAperturaCampo_301_var;
        public float PPPCampo_305_var;
        public float MaximoCampo_309_var;
        public float MinimoCampo_313_var;
        public float Maximo12Campo_317_var;
        public float Minimo12Campo_321_var;
        public ushort FechaPosturaCampo_325_var;
        public byte HoraPosturaCampo_327_var;
        public byte MinutosPosturaCampo_328_var;
        public float PosturaVentaCampo_329_var;
        public uint PosturaVolumenVentaCampo_333_var;
        public float PosturaCompraCampo_337_var;
        public uint PosturaVolumenCompraCampo_341_var;
        public byte IndicadorCierre_345_var;

        public override StructuredData Clone()
        {
            // Shallow copy; the byte arrays are shared with the original, and the struct field is
            // copied by value.
            return (ValoresConMasCambiosItem)this.MemberwiseClone();
        }

        public override int getHeaderTotalBytes()
        {
            return this.HeaderTotalBytes_variable;
        }

        public override StructuredData getStructuredDataType()
        {
            // Returns the containing ValoresConMasCambios type, matching the enum value below.
            return new ValoresConMasCambios();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            return StructuredDataType.ValoresConMasCambios;
        }

        private void fillVariablesWithStruct()
        {
        }

        private void fillVariablesWithStruct(int iorden, Byte btcuantos, ushort usTipoMercado, ushort usTipoValor, ushort usBolsa, byte[] Simbolo, int longsimbolo)
        {
            int auxLongHeaderBytes = 0;
            int j = 0;

            this.TipoMercado_0 = usTipoMercado;
            this.TipoValor_2 = usTipoValor;
            this.ClaveBolsa_4 = usBolsa;
            // The cast keeps only the low 8 bits of iorden, so 300 becomes 44.
            this.btOrden = (byte)iorden;
            this.btCuantos = btcuantos;
            this.LongitudSimbolo_6 = (byte)longsimbolo;
            // Copies the first longsimbolo bytes of the caller's symbol.
            this.Simbolo_7_var = Util.copyByteArray(Simbolo, 0, longsimbolo);
            
            this.TipoMercadoNuevoCampo_0 = this.valoresConMasCambiosItemStruct.TipoMercadoNuevoCampo_0;
            // auxLongHeaderBytes totals the bytes consumed, while j is the offset from the
            // symbol's first byte. After the 7-byte header the two always differ by 7.
            auxLongHeaderBytes = auxLongHeaderBytes + 2;
            this.TipoValorCampo_2 = this.valoresConMasCambiosItemStruct.TipoValorCampo_2;
            auxLongHeaderBytes = auxLongHeaderBytes + 2;
            this.ClaveBolsaCampo_4 = this.valoresConMasCambiosItemStruct.ClaveBolsaCampo_4;
            auxLongHeaderBytes = auxLongHeaderBytes + 2;
            this.LongitudSimboloCampo_6 = this.valoresConMasCambiosItemStruct.LongitudSimboloCampo_6;
            auxLongHeaderBytes = auxLongHeaderBytes + 1;

            // 83 is the size of the fields read after the symbol: sixteen 4-byte values, one
            // 8-byte, three 2-byte and five 1-byte fields, 64 + 8 + 6 + 5 = 83.
            int bytesCamposPosteriores = 83;
            // This is the space from the symbol's start to the end of the struct. The check
            // rejects, with ArgumentException, any symbol length whose trailing fields would run
            // past it, so every pointer read stays inside the struct.
            int bytesDisponibles = Marshal.SizeOf(typeof(ValoresConMasCambiosItemStruct)) - (int)Marshal.OffsetOf(typeof(ValoresConMasCambiosItemStruct), "SimboloCampo_7_var");
            if (this.valoresConMasCambiosItemStruct.LongitudSimboloCampo_6 + bytesCamposPosteriores > bytesDisponibles)
            {
                throw new ArgumentException("Longitud de simbolo invalida: " + this.valoresConMasCambiosItemStruct.LongitudSimboloCampo_6);
            }

            unsafe
            {
                // Pins the struct inside this heap object so pb stays valid; all reads are
                // relative to the symbol's first byte.
                fixed (byte* pb = &this.valoresConMasCambiosItemStruct.SimboloCampo_7_var)
                {
                    this.SimboloCampo_7_var = Utils.Util.getByteArrayFromPointer(pb, this.valoresConMasCambiosItemStruct.LongitudSimboloCampo_6);

                    auxLongHeaderBytes = auxLongHeaderBytes + this.valoresConMasCambiosItemStruct.LongitudSimboloCampo_6;
                    j = j + this.valoresConMasCambiosItemStruct.LongitudSimboloCampo_6;

                    // Trailing fields start right after the symbol. With a 4-byte symbol,
                    // FechaCampo is at pb + 4 and IndicadorCierre at pb + 86.
                    this.FechaCampo_263_var = *(ushort*)(pb + j);
                    auxLongHeaderBytes = auxLongHeaderBytes + 2;
                    j = j + 2;
                    this.HoraCampo_265_var = *(byte*)(pb + j);
                    auxLongHeaderBytes = auxLongHeaderBytes + 1;
                    j = j + 1;
                    this.MinutosCampo_266_var = *(byte*)(pb + j);
                    auxLongHeaderBytes = auxLongHeaderBytes + 1;
                    j = j + 1;
                    this.PrecioCampo_267_var = *(float*)(pb + j);
                    auxLongHeaderBytes = auxLongHeaderBytes + 4;
                    j = j + 4;
                    this.FechaUHACampo_271_var = *(ushort*)(pb + j);
                    auxLongHeaderBytes = auxLongHeaderBytes + 2;
                    j = j + 2;
                    this.PrecioUHACampo_273_var = *(float*)(pb + j);
                    auxLongHeaderBytes = auxLongHeaderBytes + 4;
                    j = j + 4;
                    this.VariacionUnitariaCampo_277_var = *(float*)(pb + j);
                    auxLongHeaderBytes = auxLongHeaderBytes + 4;
                    j = j + 4;
                    this.VariacionPorcentualCampo_281_var = *(float*)(pb + j);
                    auxLongHeaderBytes = auxLongHeaderBytes + 4;
                    j = j + 4;
                    this.VolumenAcumuladoCampo_285_var = *(uint*)(pb + j);
                    auxLongHeaderBytes = auxLongHeaderBytes + 4;
                    j = j + 4;
                    this.ImporteAcumuladoCampo_289_var = *(double*)(pb + j);
                    auxLongHeaderBytes = auxLongHeaderBytes + 8;
                    j = j + 8;
                    this.NumeroOperacionesCampo_297_var = *(uint*)(pb + j);
                    auxLongHeaderBytes = auxLongHeaderBytes + 4;
                    j = j + 4;
                    this.PrecioAperturaCampo_301_var = *(float*)(pb + j);
                    auxLongHeaderBytes = auxLongHeaderBytes + 4;
                    j = j + 4;
                    this.PPPCampo_305_var = *(float*)(pb + j);
                    auxLongHeaderBytes = auxLongHeaderBytes + 4;
                    j = j + 4;
                    this.MaximoCampo_309_var = *(float*)(pb + j);
                    auxLongHeaderBytes = auxLongHeaderBytes + 4;
                    j = j + 4;
                    this.MinimoCampo_313_var = *(float*)(pb + j);
                    auxLongHeaderBytes = auxLongHeaderBytes + 4;
                    j = j + 4;
                    this.Maximo12Campo_317_var = *(float*)(pb + j);
                    auxLongHeaderBytes = auxLongHeaderBytes + 4;
                    j = j + 4;
                    this.Minimo12Campo_321_var = *(float*)(pb + j);
                    auxLongHeaderBytes = auxLongHeaderBytes + 4;
                    j = j + 4;
                    this.FechaPosturaCampo_325_var = *(ushort*)(pb + j);
                    auxLongHeaderBytes = auxLongHeaderBytes + 2;
                    j = j + 2;
                    this.HoraPosturaCampo_327_var = *(byte*)(pb + j);
                    auxLongHeaderBytes = auxLongHeaderBytes + 1;
                    j = j + 1;
                    this.MinutosPosturaCampo_328_var = *(byte*)(pb + j);
                    auxLongHeaderBytes = auxLongHeaderBytes + 1;
                    j = j + 1;
                    this.PosturaVentaCampo_329_var = *(float*)(pb + j);
                    auxLongHeaderBytes = auxLongHeaderBytes + 4;
                    j = j + 4;
                    this.PosturaVolumenVentaCampo_333_var = *(uint*)(pb + j);
                    auxLongHeaderBytes = auxLongHeaderBytes + 4;
                    j = j + 4;
                    this.PosturaCompraCampo_337_var = *(float*)(pb + j);
                    auxLongHeaderBytes = auxLongHeaderBytes + 4;
                    j = j + 4;
                    this.PosturaVolumenCompraCampo_341_var = *(uint*)(pb + j);
                    auxLongHeaderBytes = auxLongHeaderBytes + 4;
                    j = j + 4;
                    this.IndicadorCierre_345_var = *(byte*)(pb + j);
                    auxLongHeaderBytes = auxLongHeaderBytes + 1;
                    j = j + 1;
                }
            }

            // Example: a symbol length of 4 gives 7 + 4 + 83 = 94.
            this.HeaderTotalBytes_variable = auxLongHeaderBytes;
        }

        /// <summary>
        /// The caller supplies list-level values that are not in the entry's bytes. This overload
        /// fills both the fields and the byte count.
        /// </summary>
        public void fillVariables(byte[] rawData, bool isBufferLittleEndian, int iorden, Byte btcuantos, ushort usTipoMercado, ushort usTipoValor, ushort usBolsa, byte[] Simbolo, int longsimbolo)
        {
            this.valoresConMasCambiosItemStruct = Util.ByteArrayToStructure<ValoresConMasCambiosItemStruct>(rawData);
            fillVariablesWithStruct(iorden, btcuantos, usTipoMercado, usTipoValor, usBolsa, Simbolo, longsimbolo);
        }

        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            this.valoresConMasCambiosItemStruct = Util.ByteArrayToStructure<ValoresConMasCambiosItemStruct>(rawData);
            fillVariablesWithStruct();
        }
    }
}
