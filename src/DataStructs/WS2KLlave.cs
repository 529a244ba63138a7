/*
 * Decodes a fixed 19-byte key: three 16-bit values followed by a 13-byte symbol. It overlays the
 * bytes on WS2KLlaveStruct and copies the fields out.
 */
using Parser.Utils;

namespace Parser.DTO.DataStructs
{
    public class WS2KLlave : StructuredData
    {
        /// <summary>
        /// 2 + 2 + 2 + 13 = 19: the 16-bit fields sit at 0, 2 and 4, and the symbol at 6.
        /// </summary>
        public static readonly int HEADER_TOTAL_BYTES = 19;
        public WS2KLlaveStruct ws2kLlaveStructTipo1;

        public ushort TipoMercado_0;/* 0 */
        public ushort TipoValor_2;/* 2 */
        public ushort ClaveBolsa_4;/* 4 */
        public byte[] Simbolo_6 = null;/* 6 */

        public override StructuredData Clone()
        {
            // Shallow copy; Simbolo_6 is shared with the original.
            return (WS2KLlave)this.MemberwiseClone();
        }

        public override int getHeaderTotalBytes()
        {
            return HEADER_TOTAL_BYTES;
        }

        public override StructuredData getStructuredDataType()
        {
            return new WS2KLlave();
        }

        public override StructuredDataType getStructuredDataTypeEnum()
        {
            return StructuredDataType.AccionesUSA;
        }

        public void fillVariablesWithStruct()
        {
            this.TipoMercado_0 = ws2kLlaveStructTipo1.TipoMercado_0;
            this.TipoValor_2 = ws2kLlaveStructTipo1.TipoValor_2;
            this.ClaveBolsa_4 = ws2kLlaveStructTipo1.ClaveBolsa_4;
            unsafe
            {
                // Pins the struct inside this object while 13 bytes are copied from the symbol's
                // first byte.
                fixed (byte* pb = &ws2kLlaveStructTipo1.Simbolo_6)
                {
                    Simbolo_6 = Utils.Util.getByteArrayFromPointer(pb, 13);
                }
            }
        }

        public override void fillVariables(byte[] rawData, bool isBufferLittleEndian)
        {
            // fillVariablesWithStruct reads only the struct, so the overlay must come first.
            this.ws2kLlaveStructTipo1 = Util.ByteArrayToStructure<WS2KLlaveStruct>(rawData);
            fillVariablesWithStruct();
        }
    }
}
