/*
 * Decodes a fixed 66-byte index record by overlaying the raw bytes on TORRIRIAIndiceIPCStruct via
 * Util.ByteArrayToStructure, then copying each struct field into the public field of the same
 * name. It also turns the 14-byte description into a string and builds the UK key from market,
 * value type and description. The numeric suffixes in the field names follow the field sizes in
 * sequence, for example 24 + 8 = 32 after the double.
 */
using Parser.Utils;

namespace Parser.DTO.DataStructs
{
    public class TORRIRIAIndiceIPC : StructuredData
    {
        /// <summary>
        /// The last field, a 4-byte value at 62, ends the record at 62 + 4 = 66.
        /// </summary>
        public static readonly int HEADER_TOTAL_BYTES = 66;

        public bool IsRawDataEncrypted = true;
        public bool IsRawDataCompressed = false;

        public TORRIRIAIndiceIPCStruct torririaIndiceIPCStruct;

        public ushort Accion_0;
        public ushort Mercado_2;
        public ushort Hora_4;
        public ushort Fecha_6;
        public float Indice_8;
        public float VariacionUnitaria_12;
        public float VariacionPorcentual_16;
        public uint Volumen_20;
        public double Importe_24;
        public float IndiceAnterior_32;
        public ushort FechaIndiceAnterior_36;
        public float IndiceMaximoDia_38;
        public float IndiceMinimoDia_42;
        public ushort TipoValor_46;
        public byte[] Descripcion_48; //14 bytes
        public uint HoraCompleta_62;

        public string UK;
        public string Descripcion;
        

        public override StructuredData Clone()
        {
            // Shallow copy. The struct field is copied by value, as structs always are, while
            // reference fields are shared.
            return (TORRIRIAIndiceIPC)this.MemberwiseClone();
        }

        public override int getHeaderTotalBytes()
        {
            return HEADER_TOTAL_BYTES;
        }

        private void fillVariablesWithStruct()
        {
            this.Accion_0 = this.torririaIndiceIPCStruct.Accion_0;
            this.Mercado_2 = this.torririaIndiceIPCStruct.Mercado_2;
            this.Hora_4 = this.torririaIndiceIPCStruct.Hora_4;
            this.Fecha_6 = this.torririaIndiceIPCStruct.Fecha_6;
            this.Indice_8 = this.torririaIndiceIPCStruct.Indice_8;
            this.VariacionUnitaria_12 = this.torririaIndiceIPCStruct.VariacionUnitaria_12;
            this.VariacionPorcentual_16 = this.torririaIndiceIPCStruct.VariacionPorcentual_16;
            this.Volumen_20 = this.torririaIndiceIPCStruct.Volumen_20;
            this.Importe_24 = this.torririaIndiceIPCStruct.Importe_24;
            this.IndiceAnterior_32 = this.torririaIndiceIPCStruct.IndiceAnterior_32;
            this.FechaIndiceAnterior_36 = this.torririaIndiceIPCStruct.FechaIndiceAnterior_36;
            this.IndiceMaximoDia_38 = this.torririaIndiceIPCStruct.IndiceMaximoDia_38;
            this.IndiceMinimoDia_42 = this.torririaIndiceIPCStruct.IndiceMinimoDia_42;
            this.TipoValor_46 = this.torririaIndiceIPCStruct.TipoValor_46;
            // The struct lives inside this heap object, so fixed pins it while a pointer to the
            // description's first byte is taken and 14 bytes are copied.
            unsafe
            {
                fixed (byte* pb = &torririaIndiceIPCStruct.Descripcion_48)
                {
                    this.Descripcion = Util.getStringFromByteArray(Util.getByteArrayFromPointer(pb, 14));
                }
            }

            // Builds the key as Mercado.TipoValor.0.Descripcion, so market 1, type 3 and
            // description ABC give 1.3.0.ABC. It relies on Descripcion having been set just above.
            this.UK = torririaIndiceIPCStruct.Mercado_2.ToString() + "." + torririaIndiceIPCStruct.TipoValor_46.ToString() + ".0." + Descripcion;

            this.HoraCompleta_62 = torririaIndiceIPCStruct.HoraCompleta_62;
        }

        public override StructuredData getStructuredDataType()
        {
            return new TORRIRIAIndiceIPC();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            return StructuredDataType.TORRIRIAIndiceIPC;
        }

        private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian)
        {
        }

        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            // Stores rawData, overlays it on the struct, then copies the fields out.
            // fillVariablesWithStruct must run after the overlay because it reads only the struct.
            this.RawData = rawData;
            this.torririaIndiceIPCStruct = Util.ByteArrayToStructure<TORRIRIAIndiceIPCStruct>(rawData);
            fillVariablesWithStruct();
        }
    }
}
