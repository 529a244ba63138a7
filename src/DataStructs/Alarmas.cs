/*
 * Parses an alarm header with a cursor and then hands the rest of the buffer to a sub-record
 * chosen by a group byte. fillVariables first marshals the whole buffer into AlarmasStruct and
 * then walks the header fields one by one. After that it slices from offset Bytes_0 to the end and
 * builds either an AlarmaNotas or an AlarmaSimbolos. The sub-record gets the parent reference and
 * StructHeaderDatos.
 */
using System;

namespace Parser.DTO.DataStructs {
	public class Alarmas : StructuredData {
		public static readonly int INVALID_RESULT = -1;
		public static readonly int SIMBOLOS_DATATYPE = 1;
		public static readonly int NOTAS_DATATYPE = 2;
		public static readonly int DOLLAR_DATATYPE = 3;

		private int HeaderTotalBytes_variable = INVALID_RESULT;
		private int ContentDataIndex = Dolar.INVALID_RESULT;

		public bool IsRawDataEncrypted = true;
		public bool IsRawDataCompressed = false;

		public AlarmasStruct AlarmasStruct;
		public ushort Bytes_0;
		public ushort LongitudString_2;
		public byte[] usuario_4;
		public string strUsuario;
		public byte[] GrupoAlarmas_260;
		public string strGrupoAlarmas;
		public ushort FechaAlarma_261;
		public uint HoraAlarma_263;
		public uint IDAlarma_266;
		public ushort IDTipoAlarma_270;
		public ushort VersionTipoAlarma_272;
		public ushort Delay_274;
		public string strDelay;

		/// <summary>
		/// Read cursor shared by the header parse. It is never reset, so a second fillVariables on
		/// the same instance starts where the first one ended.
		/// </summary>
		public int iWalkerStruct = 0;

		public AlarmaNotas _AlarmaNotas = null;
		public AlarmaSimbolos _AlarmaSimbolos = null;

		public override StructuredData Clone() {
			return MemberwiseClone() as Alarmas;
		}

		private void fillVariablesWithStruct() {
		}

		/// <summary>
		/// Header is 21 + LongitudString_2 bytes. Example: with a length of 5, the user bytes are
		/// 4..9, the group byte is 9, Delay_274 is 24..26, and the cursor ends at 26.
		/// </summary>
		private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian) {
			Bytes_0 = System.BitConverter.ToUInt16(buffer, iWalkerStruct);
			iWalkerStruct += 2;

			LongitudString_2 = System.BitConverter.ToUInt16(buffer, iWalkerStruct);
			iWalkerStruct += 2;

			usuario_4 = Utils.Util.copyByteArray(buffer, iWalkerStruct, iWalkerStruct + LongitudString_2);
			strUsuario = Utils.Util.getStringFromByteArray(usuario_4);
			iWalkerStruct += LongitudString_2;

			GrupoAlarmas_260 = Utils.Util.copyByteArray(buffer, iWalkerStruct, iWalkerStruct + 1);
			iWalkerStruct += 1;

			FechaAlarma_261 = System.BitConverter.ToUInt16(buffer, iWalkerStruct);
			iWalkerStruct += 2;

			HoraAlarma_263 = System.BitConverter.ToUInt32(buffer, iWalkerStruct);
			iWalkerStruct += 4;

			IDAlarma_266 = System.BitConverter.ToUInt32(buffer, iWalkerStruct);
			iWalkerStruct += 4;

			IDTipoAlarma_270 = System.BitConverter.ToUInt16(buffer, iWalkerStruct);
			iWalkerStruct += 2;

			VersionTipoAlarma_272 = System.BitConverter.ToUInt16(buffer, iWalkerStruct);
			iWalkerStruct += 2;

			Delay_274 = System.BitConverter.ToUInt16(buffer, iWalkerStruct);
			iWalkerStruct += 2;
		}

		public override int getHeaderTotalBytes() {
			return HeaderTotalBytes_variable;
		}

		public override StructuredData getStructuredDataType() {
			return new Alarmas();
		}

		public override StructuredDataType getStructuredDataTypeEnum() {
			return StructuredDataType.Alarmas;
		}

		public override void fillVariables(byte[] rawData, bool isBufferLittleEndian) {
			RawData = rawData;
			this.AlarmasStruct = Utils.Util.ByteArrayToStructure<AlarmasStruct>(rawData);
			setVariablesMatchBufferEndiannes(rawData, isBufferLittleEndian);

			// Bytes_0 is used as the start offset of the sub-record payload, which runs to the end
			// of rawData.
			byte[] dataChunk = Utils.Util.copyByteArray(rawData, Bytes_0, rawData.Length);

			// Group 2 yields notes and group 1 yields symbols. Any other value leaves both
			// sub-records null.
			if (GrupoAlarmas_260[0] == NOTAS_DATATYPE) {
				_AlarmaNotas = new AlarmaNotas();
				_AlarmaNotas.fillVariables(dataChunk, false, this);
				_AlarmaNotas.StructHeaderDatos = this.StructHeaderDatos;
			}
			if (GrupoAlarmas_260[0] == SIMBOLOS_DATATYPE) {
				_AlarmaSimbolos = new AlarmaSimbolos();
				_AlarmaSimbolos.fillVariables(dataChunk, false, this);
				_AlarmaSimbolos.StructHeaderDatos = this.StructHeaderDatos;
				// The group byte is rewritten after parsing to 3 (DOLLAR_DATATYPE) when the symbol
				// record reports isDolar. A value of 1 is left unchanged.
				if (!_AlarmaSimbolos.isDolar)
					this.GrupoAlarmas_260[0] = (byte)SIMBOLOS_DATATYPE;
				else
					this.GrupoAlarmas_260[0] = (byte)DOLLAR_DATATYPE;

			}
		}
	}
}
