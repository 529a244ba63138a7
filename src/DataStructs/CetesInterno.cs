/*
 * Decodes a rate quote whose present fields are selected by a caller-supplied mask of up to two
 * bytes. The caller's market, value type, exchange and symbol are stored as given. The buffer is
 * read from offset 0 with one cursor that advances only for set bits. Apart from the leading date
 * (2 bytes) and time (4 bytes), every field is a 4-byte float. The two-argument fillVariables
 * marshals the buffer into CetesInternoStruct instead and skips this parse.
 */
namespace Parser.DTO.DataStructs {
    public class CetesInterno : StructuredData {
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

		public CetesInternoStruct cetesInternoStruct;
        public ushort usTipoMercado;
		public ushort usTipoValor;
		public ushort usBolsa;
		public string strSimbolo;
		public ushort Fecha_0;
		public uint Hora_2;
		public float Compra_6;
		public float Venta_10;
		public float CurvaPrimaria_14;
		public float Actual_18;
		public float VariacionUnitaria_22;
		public float Apertura_26;
		public float Maximo_30;
		public float Minimo_34;
		public float Anterior_38;
		public float TasaRealImplicita_42;
		public float VariacionUnitariaCurvaPrimaria_46;

		public override StructuredData Clone() {
			return MemberwiseClone() as CetesInterno;
		}

		private void fillVariablesWithStruct() {
		}

		public override int getHeaderTotalBytes() {
			return HeaderTotalBytes_variable;
		}

		public override StructuredData getStructuredDataType() {
			return new CetesInterno();
		}

		public override StructuredDataType getStructuredDataTypeEnum() {
			return StructuredDataType.CetesInterno;
		}

		/// <summary>
		/// Example: the mask {0x05} reads Fecha_0 at 0..2, skips Hora_2, and reads Compra_6 at
		/// 2..6. With all 13 bits set, 50 bytes are consumed.
		/// </summary>
		private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian, ushort _usTipoMercado, ushort _usTipoValor, ushort _usBolsa, byte[] _bSimbolo, byte[] _bMascara) {
			usTipoMercado = _usTipoMercado;
			usTipoValor = _usTipoValor;
			usBolsa = _usBolsa;
			strSimbolo = Utils.Util.getStringFromByteArray(_bSimbolo);

			int index = 0;
			// First mask byte: date, time, then six floats for bits B3..B8.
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
					Compra_6 = System.BitConverter.ToSingle(buffer, index);
					index += 4;
				}
				if ((_bMascara[0] & B4) != 0) {
					Venta_10 = System.BitConverter.ToSingle(buffer, index);
					index += 4;
				}
				if ((_bMascara[0] & B5) != 0) {
					CurvaPrimaria_14 = System.BitConverter.ToSingle(buffer, index);
					index += 4;
				}
				if ((_bMascara[0] & B6) != 0) {
					Actual_18 = System.BitConverter.ToSingle(buffer, index);
					index += 4;
				}
				if ((_bMascara[0] & B7) != 0) {
					VariacionUnitaria_22 = System.BitConverter.ToSingle(buffer, index);
					index += 4;
				}
				if ((_bMascara[0] & B8) != 0) {
					Apertura_26 = System.BitConverter.ToSingle(buffer, index);
					index += 4;
				}
			}
			// Only bits B1..B5 of the second byte are read. Higher bits and extra mask bytes have
			// no effect.
			if (_bMascara.Length > 1) {
				if ((_bMascara[1] & B1) != 0) {
					Maximo_30 = System.BitConverter.ToSingle(buffer, index);
					index += 4;
				}
				if ((_bMascara[1] & B2) != 0) {
					Minimo_34 = System.BitConverter.ToSingle(buffer, index);
					index += 4;
				}
				if ((_bMascara[1] & B3) != 0) {
					Anterior_38 = System.BitConverter.ToSingle(buffer, index);
					index += 4;
				}
				if ((_bMascara[1] & B4) != 0) {
					TasaRealImplicita_42 = System.BitConverter.ToSingle(buffer, index);
					index += 4;
				}
				if ((_bMascara[1] & B5) != 0) {
					VariacionUnitariaCurvaPrimaria_46 = System.BitConverter.ToSingle(buffer, index);
					index += 4;
				}
			}
		}
		private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian) {
		}

		/// <summary>
		/// Marshals the buffer into the struct only. The public fields keep their defaults.
		/// </summary>
		public override void fillVariables(byte[] rawData, bool isBufferLittleEndian) {
			RawData = rawData;
			cetesInternoStruct = Utils.Util.ByteArrayToStructure<CetesInternoStruct>(rawData);
			fillVariablesWithStruct();
		}
		/// <summary>
		/// Mask-driven entry point. A shorter mask leaves the unselected fields at 0.
		/// </summary>
		public void fillVariables(byte[] rawData, bool isBufferLittleEndian, ushort usTipoMercado, ushort usTipoValor, ushort usBolsa, byte[] bSimbolo, byte[] bMascara) {
			RawData = rawData;
			setVariablesMatchBufferEndiannes(RawData, isBufferLittleEndian, usTipoMercado, usTipoValor, usBolsa, bSimbolo, bMascara);
		}
	}
}
