/*
 * Decodes a variable-layout notes record into public fields, where a mask inside the buffer
 * decides which fields are present. After a two-byte value and a one-byte mask length, the mask
 * bytes are read, and each set bit pulls in its field in bit order. A single cursor advances only
 * for fields that are present, so every field's offset depends on all earlier bits. Only the
 * three-argument fillVariables runs this parse, and it also stores the parent Alarmas record.
 */
using System;

namespace Parser.DTO.DataStructs {
	public class AlarmaNotas : StructuredData {
		public static readonly int INVALID_RESULT = -1;
		/// <summary>
		/// B1..B8 select bits 0 through 7 of a mask byte, and within each byte the fields are
		/// tested in that order.
		/// </summary>
		private static readonly byte B1 = 1;
		private static readonly byte B2 = 2;
		private static readonly byte B3 = 4;
		private static readonly byte B4 = 8;
		private static readonly byte B5 = 16;
		private static readonly byte B6 = 32;
		private static readonly byte B7 = 64;
		private static readonly byte B8 = 128;
		/// <summary>
		/// Never assigned in this class, so getHeaderTotalBytes always returns INVALID_RESULT (-1).
		/// </summary>
		private int HeaderTotalBytes_variable = INVALID_RESULT;

		public bool IsRawDataEncrypted = true;
		public bool IsRawDataCompressed = false;

		public Alarmas Alarma;
		public ushort Bytes_0;
		public byte[] TamMaskNotas_2;
		public byte[] MaskNotas_3;
		public ushort IDTipoBusqueda_4;
		public ushort LongitudStringBusqueda_6;
		public byte[] TextoBusqueda_8;
		public uint NumNota_264;
		public ushort Folio_268;
		public ushort Servicio_270;
		public ushort Fecha_272;
		public ushort LongitudStringEncabezado_274;
		public byte[] Encabezado_276;
		public ushort LongitudStringFuente_532;
		public byte[] Fuente_534;
		public ushort LongitudStringFiltro_790;
		public byte[] Filtro_792;
		public ushort Hora_1048;
		public byte[] Color_1050;
		public ushort ServicioNuevo_1306;
		public ushort Producto_1308;


		public override StructuredData Clone() {
			return MemberwiseClone() as AlarmaNotas;
		}

		private void fillVariablesWithStruct() {
		}

		public override int getHeaderTotalBytes() {
			return HeaderTotalBytes_variable;
		}

		public override StructuredData getStructuredDataType() {
			return new AlarmaNotas();
		}

		public override StructuredDataType getStructuredDataTypeEnum() {
			return StructuredDataType.AlarmaNotas;
		}

		private void setVariablesMatchBufferEndiannes(byte[] buffer, bool isBufferLittleEndian) {
			int index = 0;
			Bytes_0 = System.BitConverter.ToUInt16(buffer, index);
			index += 2;
			// A one-byte array whose only element is the number of mask bytes that follow.
			TamMaskNotas_2 = Utils.Util.copyByteArray(buffer, index, index + 1);
			index += 1;
			// Example: if TamMaskNotas_2[0] is 1 and the mask is 0x05, the mask sits at 3..4,
			// IDTipoBusqueda_4 is read at 4..6 and NumNota_264 at 6..10.
			MaskNotas_3 = Utils.Util.copyByteArray(buffer, index, index + TamMaskNotas_2[0]);
			index += TamMaskNotas_2[0];
			// A mask length of 0 leaves every optional field at its default (0 or null on a fresh
			// instance).
			if (MaskNotas_3.Length > 0) {
				if ((MaskNotas_3[0] & B1) != 0) {
					IDTipoBusqueda_4 = System.BitConverter.ToUInt16(buffer, index);
					index += 2;
				}
				if ((MaskNotas_3[0] & B2) != 0) {
					// Length-prefixed field: a ushort count, then that many raw bytes. The cursor
					// moves 2 plus the count.
					LongitudStringBusqueda_6 = System.BitConverter.ToUInt16(buffer, index);
					index += 2;
					TextoBusqueda_8 = Utils.Util.copyByteArray(buffer, index, index + LongitudStringBusqueda_6);
					index += LongitudStringBusqueda_6;
				}
				if ((MaskNotas_3[0] & B3) != 0) {
					NumNota_264 = System.BitConverter.ToUInt32(buffer, index);
					index += 4;
				}
				if ((MaskNotas_3[0] & B4) != 0) {
					Folio_268 = System.BitConverter.ToUInt16(buffer, index);
					index += 2;
				}
				if ((MaskNotas_3[0] & B5) != 0) {
					Servicio_270 = System.BitConverter.ToUInt16(buffer, index);
					index += 2;
				}
				if ((MaskNotas_3[0] & B6) != 0) {
					Fecha_272 = System.BitConverter.ToUInt16(buffer, index);
					index += 2;
				}
				if ((MaskNotas_3[0] & B7) != 0) {
					LongitudStringEncabezado_274 = System.BitConverter.ToUInt16(buffer, index);
					index += 2;
					Encabezado_276 = Utils.Util.copyByteArray(buffer, index, index + LongitudStringEncabezado_274);
					index += LongitudStringEncabezado_274;
				}
				if ((MaskNotas_3[0] & B8) != 0) {
					LongitudStringFuente_532 = System.BitConverter.ToUInt16(buffer, index);
					index += 2;
					Fuente_534 = Utils.Util.copyByteArray(buffer, index, index + LongitudStringFuente_532);
					index += LongitudStringFuente_532;
				}
			}
			// Only bits B1..B5 of the second mask byte are read. Mask bytes past the second are
			// skipped by the cursor but never examined.
			if (MaskNotas_3.Length > 1) {
				if ((MaskNotas_3[1] & B1) != 0) {
					LongitudStringFiltro_790 = System.BitConverter.ToUInt16(buffer, index);
					index += 2;
					Filtro_792 = Utils.Util.copyByteArray(buffer, index, index + LongitudStringFiltro_790);
					index += LongitudStringFiltro_790;
				}
				if ((MaskNotas_3[1] & B2) != 0) {
					Hora_1048 = System.BitConverter.ToUInt16(buffer, index);
					index += 2;
				}
				if ((MaskNotas_3[1] & B3) != 0) {
					// A single raw byte, kept as a one-element array.
					Color_1050 = Utils.Util.copyByteArray(buffer, index, index + 1);
					index += 1;
				}
				if ((MaskNotas_3[1] & B4) != 0) {
					ServicioNuevo_1306 = System.BitConverter.ToUInt16(buffer, index);
					index += 2;
				}
				if ((MaskNotas_3[1] & B5) != 0) {
					Producto_1308 = System.BitConverter.ToUInt16(buffer, index);
					index += 2;
				}
			}
		}
		/// <summary>
		/// Stores the buffer only and parses nothing, so the fields stay at their defaults.
		/// </summary>
		public override void fillVariables(byte[] rawData, bool isBufferLittleEndian) {
			RawData = rawData;
		}
		/// <summary>
		/// Parses before assigning Alarma. If the parse throws, Alarma is not set.
		/// </summary>
		public void fillVariables(byte[] rawData, bool isBufferLittleEndian, Alarmas alarma) {
			RawData = rawData;
			setVariablesMatchBufferEndiannes(RawData, isBufferLittleEndian);
			this.Alarma = alarma;
		}
	}
}
