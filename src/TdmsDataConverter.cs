/*
 * Converts between managed values and the forms the native TDMS library reads and writes: text
 * becomes NUL-terminated UTF-8, channel handles become raw pointers, and DateTime or
 * PrecisionDateTime values become TdmsTimestamp values (seconds since 1904 plus 2^-64 fractions),
 * and back again. The time conversions share the epoch fields below. The array readers step
 * through a native buffer one timestamp at a time, and property values are boxed according to
 * their type code.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace NationalInstruments.Tdms.Internal
{
	/// <summary>
	/// Converts managed values to and from what the native library takes and hands back.
	/// </summary>
	internal static class TdmsDataConverter
	{
		// 1904-01-01 00:00:00, the start of TDMS time.
		private static readonly long TdmsEpochTicks = new DateTime(1904, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks;

		/// <summary>
		/// The epoch falls on a whole second, so this division is exact. PrecisionDateTime counts
		/// seconds from year 1, so subtracting this gives seconds since 1904.
		/// </summary>
		private static readonly long TdmsEpochSeconds = TdmsEpochTicks / TimeSpan.TicksPerSecond;

		/// <summary>
		/// The distance between timestamps in a native buffer: two 8-byte fields in sequence, 16
		/// bytes.
		/// </summary>
		private static readonly int TimestampSize = Marshal.SizeOf<TdmsTimestamp>();

		/// <summary>
		/// The text as NUL-terminated UTF-8; null stays null, so the native side leaves it out.
		/// </summary>
		public static byte[] StringToNullTerminatedUtf8Bytes(string value)
		{
			if (value == null)
			{
				return null;
			}
			// The extra byte stays zero, because new arrays are zero-filled, and it becomes the
			// terminator; "é" gives 2 bytes plus 1.
			byte[] bytes = new byte[Encoding.UTF8.GetByteCount(value) + 1];
			Encoding.UTF8.GetBytes(value, 0, value.Length, bytes, 0);
			return bytes;
		}

		/// <summary>
		/// The UTF-8 text up to the first NUL.
		/// </summary>
		public static string Utf8BytesToString(byte[] bytes)
		{
			// IndexOf gives -1 when there is no NUL, and then the whole array is decoded.
			int length = Array.IndexOf(bytes, (byte)0);
			return Encoding.UTF8.GetString(bytes, 0, length < 0 ? bytes.Length : length);
		}

		/// <summary>
		/// Each text copied to native memory as NUL-terminated UTF-8; Utf8Memory.Free releases them.
		/// A null text gives IntPtr.Zero.
		/// </summary>
		public static IntPtr[] StringArrayToUtf8EncodedIntPtrArray(string[] values)
		{
			// The array starts zeroed, so entries for null texts stay IntPtr.Zero without being
			// assigned.
			IntPtr[] pointers = new IntPtr[values.Length];
			for (int i = 0; i < values.Length; i++)
			{
				byte[] bytes = StringToNullTerminatedUtf8Bytes(values[i]);
				if (bytes != null)
				{
					pointers[i] = Marshal.AllocHGlobal(bytes.Length);
					Marshal.Copy(bytes, 0, pointers[i], bytes.Length);
				}
			}
			return pointers;
		}

		public static string[] IntPtrArrayToUtf8EncodedStringArray(IntPtr[] pointers)
		{
			string[] values = new string[pointers.Length];
			for (int i = 0; i < pointers.Length; i++)
			{
				// A zero pointer gives null here.
				values[i] = Marshal.PtrToStringUTF8(pointers[i]);
			}
			return values;
		}

		public static IntPtr[] ChannelHandleArrayToIntPtrArray(ChannelHandle[] channels)
		{
			IntPtr[] pointers = new IntPtr[channels.Length];
			for (int i = 0; i < channels.Length; i++)
			{
				// No reference is added to the handle, so each handle must stay open for as long
				// as the native side uses its pointer.
				pointers[i] = channels[i].DangerousGetHandle();
			}
			return pointers;
		}

		/// <summary>
		/// A local time is first made universal; an unspecified one is taken as universal.
		/// </summary>
		public static TdmsTimestamp DateTimeToTdmsDateTime(DateTime value)
		{
			if (value.Kind == DateTimeKind.Local)
			{
				value = value.ToUniversalTime();
			}
			long ticks = value.Ticks - TdmsEpochTicks;
			// DivRem truncates toward zero, so a time before 1904 leaves a negative remainder. For
			// ticks of -1, this gives seconds 0 and remainder -1, which the fix-up turns into
			// seconds -1 and remainder 9,999,999.
			long seconds = Math.DivRem(ticks, TimeSpan.TicksPerSecond, out long remainder);
			if (remainder < 0)
			{
				seconds--;
				remainder += TimeSpan.TicksPerSecond;
			}
			// Scales the tick remainder to 2^-64 units: remainder × 2^64 / 10^7. Half a second,
			// 5,000,000 ticks, gives 2^63.
			return new TdmsTimestamp { Seconds = seconds, Fractions = (ulong)(((UInt128)(ulong)remainder << 64) / (ulong)TimeSpan.TicksPerSecond) };
		}

		/// <summary>
		/// The universal time in the kind asked for; the fraction is rounded to the nearest tick.
		/// </summary>
		public static DateTime TdmsDateTimeToDateTime(TdmsTimestamp timestamp, DateTimeKind kind)
		{
			// Multiplies by 10^7 and adds 2^63, half of 2^64, before the shift, so the result
			// rounds to the nearest tick. Fractions of 2^63 give 5,000,000 ticks.
			long fractionTicks = (long)(((UInt128)timestamp.Fractions * (ulong)TimeSpan.TicksPerSecond + ((UInt128)1 << 63)) >> 64);
			DateTime universal = new DateTime(TdmsEpochTicks + timestamp.Seconds * TimeSpan.TicksPerSecond + fractionTicks, DateTimeKind.Utc);
			// Only Local converts the clock time; Utc and Unspecified just relabel the universal
			// value.
			return kind == DateTimeKind.Local ? universal.ToLocalTime() : DateTime.SpecifyKind(universal, kind);
		}

		public static TdmsTimestamp PrecisionDateTimeToTdmsDateTime(PrecisionDateTime value)
		{
			long seconds = value.WholeSeconds - TdmsEpochSeconds;
			// The offset is looked up at the local time itself and subtracted; an offset of +3600
			// s lowers the seconds by 3600. The fraction is passed through unchanged.
			if (value.Kind == DateTimeKind.Local)
			{
				seconds -= (long)TimeZoneInfo.Local.GetUtcOffset(value.ToDateTime()).TotalSeconds;
			}
			return new TdmsTimestamp { Seconds = seconds, Fractions = value.FractionalSeconds };
		}

		public static PrecisionDateTime TdmsDateTimeToPrecisionDateTime(TdmsTimestamp timestamp, DateTimeKind kind)
		{
			// This adds back the epoch, giving seconds since year 1.
			long seconds = timestamp.Seconds + TdmsEpochSeconds;
			if (kind == DateTimeKind.Local)
			{
				DateTime universal = new DateTime(seconds * TimeSpan.TicksPerSecond, DateTimeKind.Utc);
				// The offset is looked up at the universal instant and then added; Utc and
				// Unspecified get no shift.
				seconds += (long)TimeZoneInfo.Local.GetUtcOffset(universal).TotalSeconds;
			}
			return new PrecisionDateTime(seconds, timestamp.Fractions, kind);
		}

		public static TdmsTimestamp[] DateTimeArrayToTdmsDateTimeArray(DateTime[] values)
		{
			return Array.ConvertAll(values, DateTimeToTdmsDateTime);
		}

		public static TdmsTimestamp[] PrecisionDateTimeArrayToTdmsDateTimeArray(PrecisionDateTime[] values)
		{
			return Array.ConvertAll(values, PrecisionDateTimeToTdmsDateTime);
		}

		public static DateTime[] IntPtrToDateTimeArray(IntPtr buffer, uint count, DateTimeKind kind)
		{
			DateTime[] values = new DateTime[count];
			for (int i = 0; i < values.Length; i++)
			{
				// Reads count timestamps, the i-th one at buffer + i × TimestampSize.
				values[i] = TdmsDateTimeToDateTime(Marshal.PtrToStructure<TdmsTimestamp>(buffer + i * TimestampSize), kind);
			}
			return values;
		}

		public static PrecisionDateTime[] IntPtrToPrecisionDateTimeArray(IntPtr buffer, uint count, DateTimeKind kind)
		{
			PrecisionDateTime[] values = new PrecisionDateTime[count];
			for (int i = 0; i < values.Length; i++)
			{
				values[i] = TdmsDateTimeToPrecisionDateTime(Marshal.PtrToStructure<TdmsTimestamp>(buffer + i * TimestampSize), kind);
			}
			return values;
		}

		/// <summary>
		/// Boxes each native property value by its type; a NULL value, as for a name that is not
		/// there, gives null. Times come back as DateTime of the kind asked for.
		/// </summary>
		public static object[] IntPtrPropertyArrayToObjectArray(IntPtr[] values, TdmsPropertyDataType[] dataTypes, DateTimeKind kind)
		{
			object[] result = new object[values.Length];
			for (int i = 0; i < values.Length; i++)
			{
				// Zero pointers leave null in the result. dataTypes must be at least as long as
				// values.
				if (values[i] != IntPtr.Zero)
				{
					result[i] = PropertyValueToObject(values[i], dataTypes[i], kind);
				}
			}
			return result;
		}

		private static object PropertyValueToObject(IntPtr value, TdmsPropertyDataType dataType, DateTimeKind kind)
		{
			switch (dataType)
			{
				case TdmsPropertyDataType.Int8:
					// One byte reinterpreted as signed: 0xFF gives -1.
					return (sbyte)Marshal.ReadByte(value);
				case TdmsPropertyDataType.UInt8:
					return Marshal.ReadByte(value);
				case TdmsPropertyDataType.Int16:
					return Marshal.ReadInt16(value);
				case TdmsPropertyDataType.UInt16:
					// The bits reinterpreted as unsigned: 0xFFFF gives 65535.
					return (ushort)Marshal.ReadInt16(value);
				case TdmsPropertyDataType.Int32:
					return Marshal.ReadInt32(value);
				case TdmsPropertyDataType.UInt32:
					return (uint)Marshal.ReadInt32(value);
				case TdmsPropertyDataType.Int64:
					return Marshal.ReadInt64(value);
				case TdmsPropertyDataType.UInt64:
					return (ulong)Marshal.ReadInt64(value);
				case TdmsPropertyDataType.Float:
					return Marshal.PtrToStructure<float>(value);
				case TdmsPropertyDataType.Double:
					return Marshal.PtrToStructure<double>(value);
				case TdmsPropertyDataType.String:
					return Marshal.PtrToStringUTF8(value);
				case TdmsPropertyDataType.Boolean:
					// Any nonzero byte is true.
					return Marshal.ReadByte(value) != 0;
				case TdmsPropertyDataType.DateTime:
					return TdmsDateTimeToDateTime(Marshal.PtrToStructure<TdmsTimestamp>(value), kind);
				case TdmsPropertyDataType.ComplexSingle:
					return Marshal.PtrToStructure<ComplexSingle>(value);
				case TdmsPropertyDataType.ComplexDouble:
					return Marshal.PtrToStructure<ComplexDouble>(value);
				default:
					// Void, and any code not listed above, ends in the ArgumentException from
					// UnknownDataType.
					throw ExceptionBuilder.UnknownDataType();
			}
		}
	}
}
