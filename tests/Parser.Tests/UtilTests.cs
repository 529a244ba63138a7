/*
 * Unit tests for the parser's helpers: the CRC, the bounded byte copy, the XOR cipher, raw-deflate
 * expansion, and reading bytes into the tick struct and the TickReloj class. Each test uses small
 * known inputs, including edge cases that must give null, empty or error results.
 */
using Parser.DTO.DataStructs;
using Parser.Utils;
using System.Text;
using Xunit;

namespace Parser.Tests
{
    public class UtilTests
    {
        [Fact]
        public void CrcIsCcittFalse()
        {
            byte[] check = Encoding.ASCII.GetBytes("123456789");
            // 0x29B1 is the standard CRC-16/CCITT-FALSE check value for "123456789", and with a
            // length of 0 the initial value 0xFFFF comes back unchanged.
            Assert.Equal(0x29B1, Util.CalculaCRC(ref check, check.Length));
            Assert.Equal(0xFFFF, Util.CalculaCRC(ref check, 0));
        }

        [Fact]
        public void CopyStaysInsideTheSource()
        {
            byte[] source = { 1, 2, 3, 4 };
            // The end index is exclusive, so (1, 3) copies indexes 1 and 2. Start equal to end at
            // the array length gives an empty array, while a range past the end, a negative start,
            // a start after the end, or a null source gives null.
            Assert.Equal(new byte[] { 2, 3 }, Util.copyByteArray(source, 1, 3));
            Assert.Equal(new byte[0], Util.copyByteArray(source, 4, 4));
            Assert.Null(Util.copyByteArray(source, 2, 5));
            Assert.Null(Util.copyByteArray(source, -1, 2));
            Assert.Null(Util.copyByteArray(source, 3, 2));
            Assert.Null(Util.copyByteArray(null, 0, 0));
        }

        [Fact]
        public void CipherUsesTheKeyAndRoundTrips()
        {
            byte[] data = Encoding.Latin1.GetBytes("PRECIO 17.00 AMXL");
            // Only the first 8 bytes are XORed, and bytes 0 and 7 both change by 'M'. Because XOR
            // undoes itself, applying it a second time restores the text.
            Encriptado.Desencripta(ref data, 8);
            Assert.Equal((byte)('P' ^ 'M'), data[0]);
            Assert.Equal((byte)('1' ^ 'M'), data[7]);
            Assert.Equal("7.00 AMXL", Encoding.Latin1.GetString(data, 8, 9));
            Encriptado.Desencripta(ref data, 8);
            Assert.Equal("PRECIO 17.00 AMXL", Encoding.Latin1.GetString(data));
        }

        [Fact]
        public void InflateReadsRawDeflateAndFlagsBadInput()
        {
            byte[] text = Encoding.ASCII.GetBytes("AMXL AMXL AMXL AMXL");
            byte[] compressed = Record.Deflate(text);
            CompressionErrorCodes code = CompressionErrorCodes.SinErrores;
            Assert.Equal(text, Descompresion.Expande(compressed, compressed.Length, out int size, ref code));
            Assert.Equal(text.Length, size);
            Assert.Equal(CompressionErrorCodes.OK_NO_ERROR, code);

            byte[] garbage = { 0xFF, 0xFF, 0xFF, 0xFF };
            // Bad input gives an empty array, a size of 0, and the error code in place of
            // OK_NO_ERROR.
            Assert.Empty(Descompresion.Expande(garbage, garbage.Length, out size, ref code));
            Assert.Equal(0, size);
            Assert.Equal(CompressionErrorCodes.ErrorParametrosDeEntradaOSalida, code);
        }

        [Fact]
        public void ShortRecordIsReadZeroPadded()
        {
            // Six bytes fill only the first two fields, and Hora_8 stays 0 because the missing
            // bytes are read as zeros.
            TickRelojStruct tick = Util.ByteArrayToStructure<TickRelojStruct>(new byte[] { 1, 0, 0, 0, 2, 0 });
            Assert.Equal(1u, tick.NumMensajes_0);
            Assert.Equal(2u, tick.NumEnviosTot_4);
            Assert.Equal(0u, tick.Hora_8);
        }

        [Fact]
        public void TickRelojDecodesFromBytes()
        {
            TickReloj tick = new TickReloj();
            // The values at offsets 0, 8, 12 and 14 land in NumMensajes_0, Hora_8, Fecha_12 and
            // UsoHorario_14, and the negative short keeps its sign.
            tick.fillVariables(Record.Of(16, 0, 3u, 8, (uint)((9 << 12) | (30 << 6) | 15), 12, (ushort)366, 14, (short)-6), true);
            Assert.Equal(3u, tick.NumMensajes_0);
            Assert.Equal((uint)((9 << 12) | (30 << 6) | 15), tick.Hora_8);
            Assert.Equal(366, tick.Fecha_12);
            Assert.Equal(-6, tick.UsoHorario_14);
        }
    }
}
