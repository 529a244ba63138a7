/*
 * Decodes a bond quote whose present fields are chosen by a mask passed in by the caller rather
 * than read from the buffer. The caller also supplies the market, value type, exchange and symbol
 * bytes, which are stored directly. The buffer holds only the selected fields, packed from offset
 * 0 in bit order across up to three mask bytes. Strings have fixed widths, and the cursor moves
 * only for fields whose bit is set. The two-argument fillVariables instead marshals the buffer
 * into BonosPIPSAStruct and does not run the mask parse.
 */
namespace Parser.DTO.DataStructs {
    public class BonosPIPSA : StructuredData {
		public static readonly int INVALID_RESULT = -1;
		private static readonly byte B1 = 1;
		private static readonly byte B2 = 2;
		private static readonly byte B3 = 4;
		private static readonly byte B4 = 8;
		private static readonly byte B5 = 16;
		private static readonly byte B6 = 32;
		private static readonly byte B7 = 64;
		private static readonly byte B8 = 128;
		private int HeaderTotalBytes_variable = INVALID_RESULT;

		public bool IsRawDataEncrypted = true;
		public bool IsRawDataCompressed = false;

		public BonosPIPSAStruct bonosPIPSAStruct;
        public ushort usTipoMercado;
		public ushort usTipoValor;
		public ushort usBolsa;
		public string strSimbolo;
		public ushort Fecha;
		public uint Hora;
		public ushort Fecha_0;
		public uint Hora_2;
		public string strTipoValor_6;
		public string strEmisoraPIPSA_11;
		public string strSeriePIPSA_24;
		public string strTipo_40;
		public ushort FechaEmision_60;
		public ushort FechaVencimiento_62;
		public string strPlazo_64;
		public float Actual_80;
		public float Anterior_84;
		public float VariacionUnitaria_88;
		public float Apertura_92;
		public float Maximo_96;
		public float Minimo_100;
		public float MaximoAnio_104;
		public float MinimoAnio_108;

		public override StructuredData Clone() {
			return MemberwiseClone() as BonosPIPSA;
		}

		private void fillVariablesWithStruct() {
		}

		public override int getHeaderTotalBytes() {
			return HeaderTotalBytes_variable;
		}

		public override StructuredData getStructuredDataType() {
			return new BonosPIPSA();
		}

		public override StructuredDataType getStructuredDataTypeEnum() {
			return StructuredDataType.BonosPIPSA;
		}

		/// <summary>
		/// Example: the mask {0x03} reads Fecha_0 at 0..2 and Hora_2 at 2..6. The mask {0x00, 0x02}
		/// reads Actual_80 at 0..4. With all 17 bits set, 112 bytes are consumed.
		/// </summary>
		private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian, ushort _usTipoMercado, ushort _usTipoValor, ushort _usBolsa, byte[] _bSimbolo, byte[] _bMascara) {
			usTipoMercado = _usTipoMercado;
			usTipoValor = _usTipoValor;
			usBolsa = _usBolsa;
			strSimbolo = Utils.Util.getStringFromByteArray(_bSimbolo);

			int index = 0;
			// An empty mask sets only the four caller-supplied fields.
			if (_bMascara.Length > 0) {
				if ((_bMascara[0] & B1) != 0) {
					Fecha_0 = System.BitConverter.ToUInt16(buffer, index);
					index += 2;
				}
				if ((_bMascara[0] & B2) != 0) {
					Hora_2 = System.BitConverter.ToUInt32(buffer, index);
					index += 4;
				}
				if ((_bMascara[0] & B3) != 0) {
					// Fixed-width text: exactly 5 bytes are taken and converted, whatever the
					// string's content length.
					byte[] byteArray = Utils.Util.copyByteArray(buffer, index, index + 5);
					strTipoValor_6 = Utils.Util.getStringFromByteArray(byteArray);
					index += 5;
				}
				if ((_bMascara[0] & B4) != 0) {
					// Fixed width of 13 bytes.
					byte[] byteArray = Utils.Util.copyByteArray(buffer, index, index + 13);
					strEmisoraPIPSA_11 = Utils.Util.getStringFromByteArray(byteArray);
					index += 13;
				}
				if ((_bMascara[0] & B5) != 0) {
					// Fixed width of 16 bytes.
					byte[] byteArray = Utils.Util.copyByteArray(buffer, index, index + 16);
					strSeriePIPSA_24 = Utils.Util.getStringFromByteArray(byteArray);
					index += 16;
				}
				if ((_bMascara[0] & B6) != 0) {
					// Fixed width of 20 bytes.
					byte[] byteArray = Utils.Util.copyByteArray(buffer, index, index + 20);
					strTipo_40 = Utils.Util.getStringFromByteArray(byteArray);
					index += 20;
				}
				if ((_bMascara[0] & B7) != 0) {
					FechaEmision_60 = System.BitConverter.ToUInt16(buffer, index);
					index += 2;
				}
				if ((_bMascara[0] & B8) != 0) {
					FechaVencimiento_62 = System.BitConverter.ToUInt16(buffer, index);
					index += 2;
				}
			}
			// The second mask byte starts with a 16-byte string, followed by seven 4-byte floats
			// for bits B2..B8.
			if (_bMascara.Length > 1) {
				if ((_bMascara[1] & B1) != 0) {
					byte[] byteArray = Utils.Util.copyByteArray(buffer, index, index + 16);
					strPlazo_64 = Utils.Util.getStringFromByteArray(byteArray);
					index += 16;
				}
				if ((_bMascara[1] & B2) != 0) {
					Actual_80 = System.BitConverter.ToSingle(buffer, index);
					index += 4;
				}
				if ((_bMascara[1] & B3) != 0) {
					Anterior_84 = System.BitConverter.ToSingle(buffer, index);
					index += 4;
				}
				if ((_bMascara[1] & B4) != 0) {
					VariacionUnitaria_88 = System.BitConverter.ToSingle(buffer, index);
					index += 4;
				}
				if ((_bMascara[1] & B5) != 0) {
					Apertura_92 = System.BitConverter.ToSingle(buffer, index);
					index += 4;
				}
				if ((_bMascara[1] & B6) != 0) {
					Maximo_96 = System.BitConverter.ToSingle(buffer, index);
					index += 4;
				}
				if ((_bMascara[1] & B7) != 0) {
					Minimo_100 = System.BitConverter.ToSingle(buffer, index);
					index += 4;
				}
				if ((_bMascara[1] & B8) != 0) {
					MaximoAnio_104 = System.BitConverter.ToSingle(buffer, index);
					index += 4;
				}
			}
			// Only bit B1 of the third mask byte is used. Later mask bytes are ignored.
			if (_bMascara.Length > 2) {
				if ((_bMascara[2] & B1) != 0) {
					MinimoAnio_108 = System.BitConverter.ToSingle(buffer, index);
					index += 4;
				}
			}
		}
		private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian) {
		}

		/// <summary>
		/// This path marshals the buffer into the struct only. None of the public fields above are
		/// set.
		/// </summary>
		public override void fillVariables(byte[] rawData, bool isBufferLittleEndian) {
			RawData = rawData;
			bonosPIPSAStruct = Utils.Util.ByteArrayToStructure<BonosPIPSAStruct>(rawData);
			fillVariablesWithStruct();
		}
		/// <summary>
		/// Mask-driven entry point. bMascara must be non-null, and the buffer must hold every field
		/// its bits select.
		/// </summary>
		public void fillVariables(byte[] rawData, bool isBufferLittleEndian, ushort usTipoMercado, ushort usTipoValor, ushort usBolsa, byte[] bSimbolo, byte[] bMascara) {
			RawData = rawData;
			setVariablesMatchBufferEndiannes(RawData, isBufferLittleEndian, usTipoMercado, usTipoValor, usBolsa, bSimbolo, bMascara);
		}
	}
}
