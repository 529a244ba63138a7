/*
 * Decodes a fixed 19-byte key with the symbol first: 13 symbol bytes at 0, then three 16-bit
 * values at 13, 15 and 17. It overlays the bytes on WS2KLlave2Struct and copies the fields out.
 */
using Parser.Utils;

namespace Parser.DTO.DataStructs
{
    public class WS2KLlave2 : StructuredData
    {
        /// <summary>
        /// 13 + 2 + 2 + 2 = 19; the last field starts at 17 and ends at 19.
        /// </summary>
        public static readonly int HEADER_TOTAL_BYTES = 19;
        public WS2KLlave2Struct ws2kLlave2Struct;

        public byte[] Simbolo_0;/* 0 */
        public ushort TipoMercado_13;/* 13 */
        public ushort TipoValor_15;/* 15 */
        public ushort ClaveBolsa_17;/* 17 */

        public override StructuredData Clone()
        {
            // Shallow copy; Simbolo_0 is shared with the original.
            return (WS2KLlave2)this.MemberwiseClone();
        }

        public override int getHeaderTotalBytes()
        {
            return HEADER_TOTAL_BYTES;
        }

        public override StructuredData getStructuredDataType()
        {
            return new WS2KLlave2();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            return StructuredDataType.AccionesUSA;
        }

        public void fillVariablesWithStruct()
        {
            unsafe
            {
                // Pins the struct inside this object while 13 bytes are copied from the symbol's
                // first byte.
                fixed (byte* pb = &ws2kLlave2Struct.Simbolo_0)
                {
                    Simbolo_0 = Utils.Util.getByteArrayFromPointer(pb, 13);
                }
            }

            this.TipoMercado_13 = ws2kLlave2Struct.TipoMercado_13;
            this.TipoValor_15 = ws2kLlave2Struct.TipoValor_15;
            this.ClaveBolsa_17 = ws2kLlave2Struct.ClaveBolsa_17;
        }

        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            // fillVariablesWithStruct reads only the struct, so the overlay must come first.
            this.ws2kLlave2Struct = Util.ByteArrayToStructure<WS2KLlave2Struct>(rawData);
            fillVariablesWithStruct();
        }
    }
}
