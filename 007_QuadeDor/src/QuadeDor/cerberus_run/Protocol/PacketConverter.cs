/*
 * Converts between Packet objects and the byte frames exchanged over the serial link. A frame
 * starts and ends with 0xEB and holds a 4-byte header, any number of 19-byte application units and
 * a 2-byte CRC. Bytes between the delimiters are escaped so 0xEB cannot appear inside. Build
 * writes the raw frame, appends the CRC and then escapes. Parse reverses this on a receive buffer:
 * it unescapes, checks CRC and length, and trims consumed or rejected bytes from the buffer it is
 * given.
 */
using System;
using System.Collections.Generic;
using CSharpRunUtils;

namespace QuadeDor.cerberus_run.Protocol
{
	internal class PacketConverter : Base.Connections.IPacketConverter<Packet, Packet>
	{
		#region Constants

		private const int  SIZE_BEGIN_PACKET                    = 1;
		private const int  SIZE_END_PACKET                      = 1;
		private const int  SIZE_BEGIN_END_PACKET                = 2;
		private const int  APPLICATION_UNIT_SIZE                = 19;
		private const byte BEGIN_AND_END_PACKET                 = 0xEB;
		/// <summary>
		/// Header (delimiter, direction, type, length) plus footer (CRC and closing delimiter)
		/// makes 4 + 3 bytes; a frame with no units is therefore 7 bytes, the same as
		/// MINIMUM_SIZE_PACKET.
		/// </summary>
		private const int  SIZE_WITHOUT_APPLICATION_UNITS       = 7;
		private const int  SIZE_HEADER                          = 4;
		private const int  SIZE_FOOTER                          = 3;
		private const int  MINIMUM_SIZE_PACKET                  = 7;
		/// <summary>
		/// Masks for byte 2: bit 0x01 holds the frame type and bits 0x0C the supervision type;
		/// Build ORs both back into that one byte.
		/// </summary>
		private const int  CONST_FOR_GET_FRAME_TYPE             = 0x01;
		private const int  CONST_FOR_GET_SUPERVISION_FRAME_TYPE = 0x0C;

		#endregion

		#region Build

		public List<byte> Build(Packet packet)
		{
			if (packet == null) { throw new Exception("Packet is null"); }

			var output = new List<byte>();

			// 0 and 8
			output.Add(BEGIN_AND_END_PACKET);

			// 1
			output.Add((byte)packet.FrameDirection);

			// 2
			output.Add((byte)((int)packet.FrameType | (int)packet.SupervisionFrameType));

			// 3
			output.Add(0); // Длина подкадра, без учета CRC

			foreach (var au in packet.ApplicationUnits)
			{
				// 4

				output.AddUShort(au.SerialNumber); // ApplicationUnit.SerialNumber (2 byte)

				output.Add((byte)au.SubFrameType); // ApplicationUnit.SubFrameType (1 byte)

				output.Add(au.StationAddress);     // ApplicationUnit.StationAddress (1 byte)

				output.AddUShort(au.LineAddress);  // ApplicationUnit.LineAddress (2 byte)

				output.AddUInt(au.DeviceID); // ApplicationUnit.DeviceID (4 byte)

				output.AddByte(au.ChannelNumber);  // ApplicationUnit.ChannelNumber (1 byte)

				// The 2-byte code is the status, mode or command, chosen by subframe type; other
				// types write two zero bytes so every unit keeps its 19-byte size.
				switch (au.SubFrameType)
				{
					case ApplicationUnit.SubFrameTypes.Status:
						output.AddUShort((ushort)au.Status); // ApplicationUnit.Status (2 byte)
						break;

					case ApplicationUnit.SubFrameTypes.Mode:
						output.AddUShort((ushort)au.Mode); // ApplicationUnit.Mode (2 byte)
						break;

					case ApplicationUnit.SubFrameTypes.Command:
						output.AddUShort((ushort)au.Command); // ApplicationUnit.Command (2 byte)
						break;

					default:
						output.Add(0); // (2 byte)
						output.Add(0); // (2 byte)
						break;
				}

				// 14

				output.Add(au.Year);   // ApplicationUnit.Year (1 byte)

				output.Add(au.Month);  // ApplicationUnit.Month (1 byte)

				output.Add(au.Day);    // ApplicationUnit.Day (1 byte)

				output.Add(au.Hour);   // ApplicationUnit.Hour (1 byte)

				output.Add(au.Minute); // ApplicationUnit.Minute (1 byte)

				output.Add(au.Second); // ApplicationUnit.Second (1 byte)
			}

			// 4 + ApplicationUnit.Length * count

			output.AddUShort(Crc16.ComputeChecksum(output.ToArray(), 0, output.Count)); // CRC (2 byte)

			// The CRC just appended covers the opening 0xEB through the last unit; the closing
			// delimiter comes after it.
			output.Add(BEGIN_AND_END_PACKET);

			// Escaping skips the first and last bytes, the delimiters. 0xEC is escaped first (to
			// EC ED) and 0xEB second (to EC EC), so the 0xEC bytes made by the second step are not
			// escaped again. Example: inner bytes EB EC become EC EC EC ED.
			output = listReplace(output, REPLACEMENT_DATA2, REPLACE_DATA2, SIZE_BEGIN_PACKET, output.Count - 2);
			output = listReplace(output, REPLACEMENT_DATA1, REPLACE_DATA1, SIZE_BEGIN_PACKET, output.Count - 2);

			return output;
		}

		#endregion

		#region Parse

		/// <summary>
		/// Takes the receive buffer by reference and consumes from it. It returns null and trims
		/// the buffer while no complete valid frame is present. Otherwise it returns one packet and
		/// removes everything through that frame's closing delimiter.
		/// </summary>
		public Packet Parse(ref List<byte> data)
		{
			if (data == null) { throw new Exception("Data is null"); }

			// 1. Нахождение открывающего BEGIN_AND_END_PACKET(0xEB).

			int idx = data.FindIndex(x => x == BEGIN_AND_END_PACKET);

			// With no delimiter at all, nothing in the buffer is usable and it is emptied.
			if (idx == -1) { data.Clear(); return null; }

			// 2. Нахождение закрывающего BEGIN_AND_END_PACKET(0xEB).

			int idxEnd = data.FindIndex(idx + SIZE_BEGIN_PACKET, x => x == BEGIN_AND_END_PACKET);

			if (idxEnd == -1) { data.RemoveRange(0, idx); return null; } // Если нет закрывающего начало пакета, то удаляем от начала до его открывающего символа.

			// This and the later failure paths remove bytes only up to the second 0xEB, keeping it
			// as a possible opening delimiter; e.g. a buffer EB 01 EB loses only EB 01.
			if (idxEnd - idx + 1 < MINIMUM_SIZE_PACKET) { data.RemoveRange(0, idxEnd); return null; } // Если пакет не от одного байта(условие для уменьшения числа преобразований при превышении кол-ва данных в буффере), то удаляем и ждем новых данных из порта.

            // 3. Выделение пакета и трансформация

            var packetData = data.GetRange(idx, idxEnd - idx + 1);

			// Unescaping reverses Build: EC EC turns back into EB first, then EC ED into EC, again
			// leaving both delimiters untouched.
			packetData = listReplace(packetData, REPLACE_DATA1, REPLACEMENT_DATA1, SIZE_BEGIN_PACKET, packetData.Count - 2);
			packetData = listReplace(packetData, REPLACE_DATA2, REPLACEMENT_DATA2, SIZE_BEGIN_PACKET, packetData.Count - 2);

            // 4. Расчет CRC

			ushort crc = packetData.GetUShort(packetData.Count - 1 - 2);

			// The CRC sits in the two bytes before the closing delimiter and is recomputed over
			// every byte before them; a mismatch drops the frame.
			if (crc != Crc16.ComputeChecksum(packetData.ToArray(), 0, packetData.Count - SIZE_FOOTER)) { data.RemoveRange(0, idxEnd); return null; }

            // 5. Проверка правильности длины прибывшего пакета в соответствии со стандартом (7 - без учета подкадров)

            if ((packetData.Count - SIZE_WITHOUT_APPLICATION_UNITS) % APPLICATION_UNIT_SIZE != 0) { data.RemoveRange(0, idxEnd); return null; }
            
            // 6. Парсинг пакета.

            var output = new Packet();
			try
			{
				output.FrameDirection = enumConvert<Packet.FrameDirections>(packetData[1]);

				output.FrameType = enumConvert<Packet.FrameTypes>(packetData[2] & CONST_FOR_GET_FRAME_TYPE);

				output.SupervisionFrameType = enumConvert<Packet.SupervisionFrameTypes>(packetData[2] & CONST_FOR_GET_SUPERVISION_FRAME_TYPE);

				// Units follow the 4-byte header back to back; e.g. a 45-byte frame holds (45 − 7)
				// / 19 = 2 units, at offsets 4 and 23.
				var count = (packetData.Count - SIZE_WITHOUT_APPLICATION_UNITS) / APPLICATION_UNIT_SIZE;

				for (var i = 0; i < count; i++)
				{
					output.ApplicationUnits.Add(parseApplicationUnit(packetData.GetRange(SIZE_HEADER + APPLICATION_UNIT_SIZE * i, APPLICATION_UNIT_SIZE)));
				}
			}
			catch (Exception e)
			{
                Logging.Error(e);

				data.RemoveRange(0, idxEnd); 

				return null; // Ие удалось распарсить пакет.
			}

			// Success consumes the closing delimiter too, unlike the failure paths, which keep it.
			data.RemoveRange(0, idxEnd + 1);

			// 7. Возврат пакета.

			return output;
		}

		/// <summary>
		/// Reads one 19-byte unit at the offsets Build writes. Only the low two bits of byte 2
		/// select the subframe type, and the code in bytes 11-12 fills just the field that matches
		/// that type, leaving the others at their defaults.
		/// </summary>
		private ApplicationUnit parseApplicationUnit(List<byte> data)
		{
			var output = new ApplicationUnit();
			output.SerialNumber  = data.GetUShort(0);						// 0-1
			output.SubFrameType  = enumConvert<ApplicationUnit.SubFrameTypes>(data[2] & 0x03); // 2
			output.StationAddress = data[3];								// 3
			output.LineAddress   = data.GetUShort(4);						// 4-5
			output.DeviceID      = data.GetUInt(6);							// 6-9
			output.ChannelNumber = data[10];								// 10
			var code             = data.GetUShort(11);						// 11-12

			switch (output.SubFrameType)
			{
				case ApplicationUnit.SubFrameTypes.Command:
					output.Command = enumConvert<ApplicationUnit.Commands>(code);
					break;

				case ApplicationUnit.SubFrameTypes.Status:
					output.Status = enumConvert<ApplicationUnit.Statuses>(code);
					break;

				case ApplicationUnit.SubFrameTypes.Mode:
					output.Mode = enumConvert<ApplicationUnit.Modes>(code);
					break;
			}

			output.Year   = data[13];										// 13
			output.Month  = data[14];										// 14
			output.Day    = data[15];										// 15
			output.Hour   = data[16];										// 16
			output.Minute = data[17];										// 17
			output.Second = data[18];										// 18

			return output;
		}

		/// <summary>
		/// An undefined value is logged but still converted, so the result may hold a number that
		/// matches none of the enum's named members.
		/// </summary>
		private T enumConvert<T>(int b)
		{
			if (!Enum.IsDefined(typeof(T), b))
			{
				Logging.Error("Can not convert 0x{0:X} to {1}", b, typeof(T));
			}

			return (T)Enum.ToObject(typeof(T), b);
		}

		#endregion

		#region Helpers

		/// <summary>
		/// Escape pairs: each REPLACEMENT_* array holds a raw byte and the matching REPLACE_* array
		/// holds its two-byte escaped form.
		/// </summary>
		private readonly byte[] REPLACEMENT_DATA1 = { BEGIN_AND_END_PACKET };
		private readonly byte[] REPLACE_DATA1 = { 0xEC, 0xEC };

		private readonly byte[] REPLACEMENT_DATA2 = { 0xEC };
		private readonly byte[] REPLACE_DATA2 = { 0xEC, 0xED };

		/// <summary>
		/// Copies data, replacing each non-overlapping match of pattern that starts inside [index,
		/// index + count) with replacement. Bytes before index and after the range are copied
		/// unchanged.
		/// </summary>
		private static List<byte> listReplace(List<byte> data, byte[] pattern, byte[] replacement, int index, int count)
		{
			var output = new List<byte>();

			var i = 0;

			for (; i < index; ++i)
			{
				output.Add(data[i]);
			}

			while (i < index + count)
			{
				if (listEqualsBytes(data, pattern, i))
				{
					output.AddRange(replacement);

					i += pattern.Length;
				}
				else
				{
					output.Add(data[i]);

					i++;
				}
			}

			for (; i < data.Count; ++i)
			{
				output.Add(data[i]);
			}

			return output;
		}

		/// <summary>
		/// True when pattern occurs at index; a pattern that would run past the end of the list
		/// never matches.
		/// </summary>
		private static bool listEqualsBytes(List<byte> data, byte[] pattern, int index)
		{
			if (data.Count - index < pattern.Length)
			{
				return false;
			}

			for (var j = 0; j < pattern.Length; ++j)
			{
				if (data[index + j] != pattern[j])
				{
					return false;
				}
			}

			return true;
		}

		#endregion
	}
}
