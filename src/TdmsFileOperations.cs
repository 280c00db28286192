/*
 * Connects managed callers to the native TDMS library. Each method converts its string arguments
 * to null-terminated UTF-8 byte arrays, calls one native function and passes the returned status
 * to ExceptionBuilder.CheckErrorAndThrow. CreateFile and OpenFile turn TdmsFileOptions into bit
 * flags and record the path on the returned handle, which the handle later uses to take its file
 * lock when it is released. The object-typed SetFileProperty and GetFileProperty pick a typed
 * overload by comparing a Type. The bulk property readers free the native buffers they receive in
 * finally blocks.
 */
using System;
using NationalInstruments.Restricted;

namespace NationalInstruments.Tdms.Internal
{
	internal static class TdmsFileOperations
	{
		/// <summary>
		/// Create and open flags share the values 1 for disabled buffering and 2 for no index file.
		/// </summary>
		private const uint CreateFlagBufferingDisabled = 1u;

		private const uint CreateFlagNoIndexFile = 2u;

		/// <summary>
		/// CreateFile alone uses this flag, and only when options.AllowAnyFileExtension is true.
		/// OpenFile sends no such flag.
		/// </summary>
		private const uint CreateFlagAllowAnyFileExtension = 2147483648u;

		private const uint OpenFlagBufferingDisabled = 1u;

		private const uint OpenFlagNoIndexFile = 2u;

		public static TdmsFileHandle CreateFile(string path, TdmsFileOptions options, string name, string description, string title, string author)
		{
			TdmsFileHandle result;
			// Flags combine by OR. For example, disabled buffering plus no index file gives 1 | 2
			// = 3, and the default options give 0.
			uint flags = 0u;
			if (options.BufferingDisabled)
			{
				flags |= CreateFlagBufferingDisabled;
			}
			// The flag marks the absence of an index file, so it is set when CreateIndexFile is
			// false.
			if (!options.CreateIndexFile)
			{
				flags |= CreateFlagNoIndexFile;
			}
			if (options.AllowAnyFileExtension)
			{
				flags |= CreateFlagAllowAnyFileExtension;
			}
			// Each of the five strings becomes its own UTF-8 buffer. The native call writes the
			// new handle into result.
			int status = TdmsNativeMethods.TDMS_CreateFileExUtf8(TdmsDataConverter.StringToNullTerminatedUtf8Bytes(path), options.FileFormat, options.ByteOrder, flags, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(name), TdmsDataConverter.StringToNullTerminatedUtf8Bytes(description), TdmsDataConverter.StringToNullTerminatedUtf8Bytes(title), TdmsDataConverter.StringToNullTerminatedUtf8Bytes(author), out result);
			// A failing status throws here, so SetFilePath below runs only after a successful
			// create.
			ExceptionBuilder.CheckErrorAndThrow(status);

			// This stored path is the key that TdmsFileHandle.ReleaseHandle passes to FileLocks,
			// so handles recorded with the same path text share one lock entry.
			result.SetFilePath(Utf8Memory.RoundTrip(path));
			return result;
		}

		public static ChannelGroup AddChannelGroup(TdmsFileHandle file, string name, string description)
		{
			ChannelGroup result;
			// The native side writes the new group into result. The name and description travel as
			// separate UTF-8 buffers.
			int status = TdmsNativeMethods.TDMS_AddChannelGroupUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(name), TdmsDataConverter.StringToNullTerminatedUtf8Bytes(description), out result);
			ExceptionBuilder.CheckErrorAndThrow(status);
			return result;
		}

		public static void SaveFile(TdmsFileHandle file)
		{
			// Throws if the native save reports an error status.
			int status = TdmsNativeMethods.TDMS_SaveFile(file);
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		public static void CloseFile(TdmsFileHandle file)
		{
			// Closes through the native call directly and throws on failure. Unlike the handle's
			// own release, this path takes no FileLocks lock.
			int status = TdmsNativeMethods.TDMS_CloseFile(file);
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		public static TdmsFileHandle OpenFile(string path, TdmsFileOptions options)
		{
			TdmsFileHandle result;
			uint flags = 0u;
			// The open flags mirror the create flags, apart from the extension flag.
			if (options.BufferingDisabled)
			{
				flags |= OpenFlagBufferingDisabled;
			}
			if (!options.CreateIndexFile)
			{
				flags |= OpenFlagNoIndexFile;
			}
			// Convert.ToInt32 of the comparison passes 1 for read access and 0 for any other
			// access mode.
			int status = TdmsNativeMethods.TDMS_OpenFileExUtf8(TdmsDataConverter.StringToNullTerminatedUtf8Bytes(path), Convert.ToInt32(options.Access == TdmsFileAccess.Read), flags, out result);
			ExceptionBuilder.CheckErrorAndThrow(status);

			// The path is recorded the same way as in CreateFile, so the handle's release finds
			// the same lock key.
			result.SetFilePath(Utf8Memory.RoundTrip(path));
			return result;
		}

		public static void DefragmentFile(string path)
		{
			// Works on a path rather than an open handle. The same holds for the format and
			// fragmentation calls below.
			int status = TdmsNativeMethods.TDMS_DefragmentFileUtf8(TdmsDataConverter.StringToNullTerminatedUtf8Bytes(path));
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		public static TdmsFileFormat GetFileFormat(string path)
		{
			TdmsFileFormat result;
			// The native call writes the detected format into result. Any failure throws before
			// result is returned.
			int status = TdmsNativeMethods.TDMS_GetFileFormatUtf8(TdmsDataConverter.StringToNullTerminatedUtf8Bytes(path), out result);
			ExceptionBuilder.CheckErrorAndThrow(status);
			return result;
		}

		public static void ConvertFileFormat(string path, TdmsFileFormat format)
		{
			// Converts the file at path to the given format in place through the native call.
			int status = TdmsNativeMethods.TDMS_ConvertFileFormatUtf8(TdmsDataConverter.StringToNullTerminatedUtf8Bytes(path), format);
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		public static uint GetChannelGroupCount(TdmsFileHandle file)
		{
			uint result;
			// The count sizes the arrays that GetChannelGroups allocates.
			int status = TdmsNativeMethods.TDMS_GetNumChannelGroups(file, out result);
			ExceptionBuilder.CheckErrorAndThrow(status);
			return result;
		}

		public static ChannelGroup[] GetChannelGroups(TdmsFileHandle file)
		{
			uint count = TdmsFileOperations.GetChannelGroupCount(file);
			// With no groups, returns an empty array without a second native call, so the count
			// overload never runs with count 0.
			if (count == 0u)
			{
				return new ChannelGroup[0];
			}
			return TdmsFileOperations.GetChannelGroups(file, count);
		}

		/// <summary>
		/// The caller supplies count. The pointer array is sized to it, and count goes to the
		/// native side as the array length.
		/// </summary>
		public static ChannelGroup[] GetChannelGroups(TdmsFileHandle file, uint count)
		{
			// With count 3 this allocates three IntPtr slots and tells the native side the length
			// is 3.
			IntPtr[] groupPointers = new IntPtr[count];
			int status = TdmsNativeMethods.TDMS_GetChannelGroups(file, groupPointers, (UIntPtr)count);
			ExceptionBuilder.CheckErrorAndThrow(status);
			ChannelGroup[] groups = new ChannelGroup[count];
			// i is an int compared with a uint, so C# compares them as long and the loop cannot
			// wrap.
			for (int i = 0; i < count; i++)
			{
				// Each ChannelGroup keeps a reference to the same file handle it was read from.
				groups[i] = new ChannelGroup(groupPointers[i], file);
			}
			return groups;
		}

		/// <summary>
		/// value must be boxed as exactly the type that dataType names. Each branch unboxes with a
		/// cast that throws InvalidCastException otherwise. For example, a boxed int with dataType
		/// typeof(long) fails at (long)value.
		/// </summary>
		public static void SetFileProperty(TdmsFileHandle file, string propertyName, Type dataType, object value)
		{
			if (dataType == typeof(sbyte))
			{
				sbyte sbyteValue = (sbyte)value;
				TdmsFileOperations.SetFileProperty(file, propertyName, sbyteValue);
				return;
			}
			if (dataType == typeof(byte))
			{
				byte byteValue = (byte)value;
				TdmsFileOperations.SetFileProperty(file, propertyName, byteValue);
				return;
			}
			if (dataType == typeof(short))
			{
				short shortValue = (short)value;
				TdmsFileOperations.SetFileProperty(file, propertyName, shortValue);
				return;
			}
			if (dataType == typeof(ushort))
			{
				ushort ushortValue = (ushort)value;
				TdmsFileOperations.SetFileProperty(file, propertyName, ushortValue);
				return;
			}
			if (dataType == typeof(int))
			{
				int intValue = (int)value;
				TdmsFileOperations.SetFileProperty(file, propertyName, intValue);
				return;
			}
			if (dataType == typeof(uint))
			{
				uint uintValue = (uint)value;
				TdmsFileOperations.SetFileProperty(file, propertyName, uintValue);
				return;
			}
			if (dataType == typeof(long))
			{
				long longValue = (long)value;
				TdmsFileOperations.SetFileProperty(file, propertyName, longValue);
				return;
			}
			if (dataType == typeof(ulong))
			{
				ulong ulongValue = (ulong)value;
				TdmsFileOperations.SetFileProperty(file, propertyName, ulongValue);
				return;
			}
			if (dataType == typeof(float))
			{
				float floatValue = (float)value;
				TdmsFileOperations.SetFileProperty(file, propertyName, floatValue);
				return;
			}
			if (dataType == typeof(double))
			{
				double doubleValue = (double)value;
				TdmsFileOperations.SetFileProperty(file, propertyName, doubleValue);
				return;
			}
			if (dataType == typeof(string))
			{
				// The as cast yields null for a non-string value instead of throwing. That null is
				// then passed on to the string overload.
				string stringValue = value as string;
				TdmsFileOperations.SetFileProperty(file, propertyName, stringValue);
				return;
			}
			if (dataType == typeof(bool))
			{
				bool boolValue = (bool)value;
				TdmsFileOperations.SetFileProperty(file, propertyName, boolValue);
				return;
			}
			// DateTime and PrecisionDateTime share one branch. It picks the overload by the
			// runtime type of value, not by dataType. If value is neither type, the method returns
			// without setting a property and without throwing.
			if (dataType == typeof(DateTime) || dataType == typeof(PrecisionDateTime))
			{
				if (value is DateTime)
				{
					DateTime dateTimeValue = (DateTime)value;
					TdmsFileOperations.SetFileProperty(file, propertyName, dateTimeValue);
					return;
				}
				if (value is PrecisionDateTime)
				{
					PrecisionDateTime precisionDateTimeValue = (PrecisionDateTime)value;
					TdmsFileOperations.SetFileProperty(file, propertyName, precisionDateTimeValue);
					return;
				}
			}
			else
			{
				// The complex types are checked only in the else branch. Any type that matches no
				// branch reaches the throw below.
				if (dataType == typeof(ComplexSingle))
				{
					ComplexSingle complexSingleValue = (ComplexSingle)value;
					TdmsFileOperations.SetFileProperty(file, propertyName, complexSingleValue);
					return;
				}
				if (dataType == typeof(ComplexDouble))
				{
					ComplexDouble complexDoubleValue = (ComplexDouble)value;
					TdmsFileOperations.SetFileProperty(file, propertyName, complexDoubleValue);
					return;
				}
				throw ExceptionBuilder.UnknownDataType();
			}
		}

		/// <summary>
		/// Each typed setter passes a one-element array of the value, tagged with the matching
		/// TdmsPropertyDataType, to the native V setter.
		/// </summary>
		public static void SetFileProperty(TdmsFileHandle file, string propertyName, sbyte value)
		{
			int status = TdmsNativeMethods.TDMS_SetFilePropertyUtf8V(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.Int8, new sbyte[]
			{
				value
			});
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		public static void SetFileProperty(TdmsFileHandle file, string propertyName, byte value)
		{
			int status = TdmsNativeMethods.TDMS_SetFilePropertyUtf8V(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.UInt8, new byte[]
			{
				value
			});
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		public static void SetFileProperty(TdmsFileHandle file, string propertyName, short value)
		{
			int status = TdmsNativeMethods.TDMS_SetFilePropertyUtf8V(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.Int16, new short[]
			{
				value
			});
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		public static void SetFileProperty(TdmsFileHandle file, string propertyName, ushort value)
		{
			int status = TdmsNativeMethods.TDMS_SetFilePropertyUtf8V(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.UInt16, new ushort[]
			{
				value
			});
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		public static void SetFileProperty(TdmsFileHandle file, string propertyName, int value)
		{
			int status = TdmsNativeMethods.TDMS_SetFilePropertyUtf8V(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.Int32, new int[]
			{
				value
			});
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		public static void SetFileProperty(TdmsFileHandle file, string propertyName, uint value)
		{
			int status = TdmsNativeMethods.TDMS_SetFilePropertyUtf8V(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.UInt32, new uint[]
			{
				value
			});
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		public static void SetFileProperty(TdmsFileHandle file, string propertyName, long value)
		{
			int status = TdmsNativeMethods.TDMS_SetFilePropertyUtf8V(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.Int64, new long[]
			{
				value
			});
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		public static void SetFileProperty(TdmsFileHandle file, string propertyName, ulong value)
		{
			int status = TdmsNativeMethods.TDMS_SetFilePropertyUtf8V(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.UInt64, new ulong[]
			{
				value
			});
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		public static void SetFileProperty(TdmsFileHandle file, string propertyName, float value)
		{
			// The V setter takes a Float widened to a double, as a variadic argument is; the native side narrows it back.
			int status = TdmsNativeMethods.TDMS_SetFilePropertyUtf8V(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.Float, new double[]
			{
				value
			});
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		public static void SetFileProperty(TdmsFileHandle file, string propertyName, double value)
		{
			int status = TdmsNativeMethods.TDMS_SetFilePropertyUtf8V(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.Double, new double[]
			{
				value
			});
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		public static void SetFileProperty(TdmsFileHandle file, string propertyName, string value)
		{
			// Strings use the non-V native entry. The value is passed as its own null-terminated
			// UTF-8 byte array.
			int status = TdmsNativeMethods.TDMS_SetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.String, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(value));
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		public static void SetFileProperty(TdmsFileHandle file, string propertyName, bool value)
		{
			// A bool is sent as one byte: 1 for true and 0 for false.
			byte byteValue = Convert.ToByte(value);
			int status = TdmsNativeMethods.TDMS_SetFilePropertyUtf8V(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.Boolean, new byte[]
			{
				byteValue
			});
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		public static void SetFileProperty(TdmsFileHandle file, string propertyName, DateTime value)
		{
			// DateTime is first converted to a TdmsTimestamp, then passed through
			// TdmsNativeMethods.SetFileProperty rather than the V entry.
			TdmsTimestamp timestamp = TdmsDataConverter.DateTimeToTdmsDateTime(value);
			int status = TdmsNativeMethods.SetFileProperty(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.DateTime, new TdmsTimestamp[]
			{
				timestamp
			});
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		public static void SetFileProperty(TdmsFileHandle file, string propertyName, PrecisionDateTime value)
		{
			TdmsTimestamp timestamp = TdmsDataConverter.PrecisionDateTimeToTdmsDateTime(value);
			int status = TdmsNativeMethods.SetFileProperty(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.DateTime, new TdmsTimestamp[]
			{
				timestamp
			});
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		public static void SetFileProperty(TdmsFileHandle file, string propertyName, ComplexSingle value)
		{
			int status = TdmsNativeMethods.TDMS_SetFilePropertyUtf8V(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.ComplexSingle, new ComplexSingle[]
			{
				value
			});
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		public static void SetFileProperty(TdmsFileHandle file, string propertyName, ComplexDouble value)
		{
			// ComplexDouble goes through TdmsNativeMethods.SetFileProperty, while ComplexSingle
			// above uses the V entry.
			int status = TdmsNativeMethods.SetFileProperty(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.ComplexDouble, new ComplexDouble[]
			{
				value
			});
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		public static void GetFileProperty(TdmsFileHandle file, string propertyName, Type dataType, DateTimeKind kind, out object value)
		{
			// value starts as null, and each branch boxes the typed result into it. kind is used
			// only by the DateTime and PrecisionDateTime branches.
			value = null;
			if (dataType == typeof(sbyte))
			{
				sbyte sbyteValue;
				TdmsFileOperations.GetFileProperty(file, propertyName, out sbyteValue);
				value = sbyteValue;
				return;
			}
			if (dataType == typeof(byte))
			{
				byte byteValue;
				TdmsFileOperations.GetFileProperty(file, propertyName, out byteValue);
				value = byteValue;
				return;
			}
			if (dataType == typeof(short))
			{
				short shortValue;
				TdmsFileOperations.GetFileProperty(file, propertyName, out shortValue);
				value = shortValue;
				return;
			}
			if (dataType == typeof(ushort))
			{
				ushort ushortValue;
				TdmsFileOperations.GetFileProperty(file, propertyName, out ushortValue);
				value = ushortValue;
				return;
			}
			if (dataType == typeof(int))
			{
				int intValue;
				TdmsFileOperations.GetFileProperty(file, propertyName, out intValue);
				value = intValue;
				return;
			}
			if (dataType == typeof(uint))
			{
				uint uintValue;
				TdmsFileOperations.GetFileProperty(file, propertyName, out uintValue);
				value = uintValue;
				return;
			}
			if (dataType == typeof(long))
			{
				long longValue;
				TdmsFileOperations.GetFileProperty(file, propertyName, out longValue);
				value = longValue;
				return;
			}
			if (dataType == typeof(ulong))
			{
				ulong ulongValue;
				TdmsFileOperations.GetFileProperty(file, propertyName, out ulongValue);
				value = ulongValue;
				return;
			}
			if (dataType == typeof(float))
			{
				float floatValue;
				TdmsFileOperations.GetFileProperty(file, propertyName, out floatValue);
				value = floatValue;
				return;
			}
			if (dataType == typeof(double))
			{
				double doubleValue;
				TdmsFileOperations.GetFileProperty(file, propertyName, out doubleValue);
				value = doubleValue;
				return;
			}
			if (dataType == typeof(string))
			{
				string stringValue;
				TdmsFileOperations.GetFileProperty(file, propertyName, out stringValue);
				value = stringValue;
				return;
			}
			if (dataType == typeof(bool))
			{
				bool boolValue;
				TdmsFileOperations.GetFileProperty(file, propertyName, out boolValue);
				value = boolValue;
				return;
			}
			if (dataType == typeof(DateTime))
			{
				DateTime dateTimeValue;
				TdmsFileOperations.GetFileProperty(file, propertyName, kind, out dateTimeValue);
				value = dateTimeValue;
				return;
			}
			if (dataType == typeof(PrecisionDateTime))
			{
				PrecisionDateTime precisionDateTimeValue;
				TdmsFileOperations.GetFileProperty(file, propertyName, kind, out precisionDateTimeValue);
				value = precisionDateTimeValue;
				return;
			}
			if (dataType == typeof(ComplexSingle))
			{
				ComplexSingle complexSingleValue;
				TdmsFileOperations.GetFileProperty(file, propertyName, out complexSingleValue);
				value = complexSingleValue;
				return;
			}
			if (dataType == typeof(ComplexDouble))
			{
				ComplexDouble complexDoubleValue;
				TdmsFileOperations.GetFileProperty(file, propertyName, out complexDoubleValue);
				value = complexDoubleValue;
				return;
			}
			// Any dataType without a branch throws, including types the setter's date branch would
			// accept through value's runtime type.
			throw ExceptionBuilder.UnknownDataType();
		}

		public static void GetFileProperty(TdmsFileHandle file, string propertyName, out sbyte value)
		{
			// The last argument is the byte size of the receiving value: 1 here, and 2, 4 and 8
			// for the wider integer and floating types below.
			int status = TdmsNativeMethods.TDMS_GetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)1ul);
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		public static void GetFileProperty(TdmsFileHandle file, string propertyName, out byte value)
		{
			int status = TdmsNativeMethods.TDMS_GetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)1ul);
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		public static void GetFileProperty(TdmsFileHandle file, string propertyName, out short value)
		{
			int status = TdmsNativeMethods.TDMS_GetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)2ul);
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		public static void GetFileProperty(TdmsFileHandle file, string propertyName, out ushort value)
		{
			int status = TdmsNativeMethods.TDMS_GetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)2ul);
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		public static void GetFileProperty(TdmsFileHandle file, string propertyName, out int value)
		{
			int status = TdmsNativeMethods.TDMS_GetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)4ul);
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		public static void GetFileProperty(TdmsFileHandle file, string propertyName, out uint value)
		{
			int status = TdmsNativeMethods.TDMS_GetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)4ul);
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		public static void GetFileProperty(TdmsFileHandle file, string propertyName, out long value)
		{
			int status = TdmsNativeMethods.TDMS_GetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)8ul);
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		public static void GetFileProperty(TdmsFileHandle file, string propertyName, out ulong value)
		{
			int status = TdmsNativeMethods.TDMS_GetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)8ul);
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		public static void GetFileProperty(TdmsFileHandle file, string propertyName, out float value)
		{
			// A float is read back directly as four bytes, unlike the setter, which sends it as a
			// double.
			int status = TdmsNativeMethods.TDMS_GetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)4ul);
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		public static void GetFileProperty(TdmsFileHandle file, string propertyName, out double value)
		{
			int status = TdmsNativeMethods.TDMS_GetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)8ul);
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		public static void GetFileProperty(TdmsFileHandle file, string propertyName, out string value)
		{
			// The string is read in two steps: first the length the native side reports, then the
			// bytes.
			uint length = 0u;
			ExceptionBuilder.CheckErrorAndThrow(TdmsNativeMethods.TDMS_GetFileStringPropertyLengthUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), ref length));

			// One byte is added for the null terminator. For a reported length of 5, the buffer is
			// 6 bytes and 6 is passed as its size.
			byte[] buffer = new byte[length + 1u];
			ExceptionBuilder.CheckErrorAndThrow(TdmsNativeMethods.TDMS_GetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), buffer, (UIntPtr)(length + 1u)));
			// Utf8BytesToString decodes the filled buffer into the managed string.
			value = TdmsDataConverter.Utf8BytesToString(buffer);
		}

		public static void GetFileProperty(TdmsFileHandle file, string propertyName, out bool value)
		{
			byte byteValue;
			int status = TdmsNativeMethods.TDMS_GetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out byteValue, (UIntPtr)1ul);
			ExceptionBuilder.CheckErrorAndThrow(status);
			// Convert.ToBoolean on a byte returns true for any nonzero value, so 2 or 255 also
			// read as true.
			value = Convert.ToBoolean(byteValue);
		}

		public static void GetFileProperty(TdmsFileHandle file, string propertyName, DateTimeKind kind, out DateTime value)
		{
			TdmsTimestamp timestamp;
			int status = TdmsNativeMethods.TDMS_GetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out timestamp, (UIntPtr)0ul);
			ExceptionBuilder.CheckErrorAndThrow(status);
			// kind is passed to the converter along with the raw timestamp.
			value = TdmsDataConverter.TdmsDateTimeToDateTime(timestamp, kind);
		}

		public static void GetFileProperty(TdmsFileHandle file, string propertyName, DateTimeKind kind, out PrecisionDateTime value)
		{
			TdmsTimestamp timestamp;
			int status = TdmsNativeMethods.TDMS_GetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out timestamp, (UIntPtr)0ul);
			ExceptionBuilder.CheckErrorAndThrow(status);
			value = TdmsDataConverter.TdmsDateTimeToPrecisionDateTime(timestamp, kind);
		}

		public static void GetFileProperty(TdmsFileHandle file, string propertyName, out ComplexSingle value)
		{
			// The size comes from NativeSizes instead of a literal, as the native struct size for
			// the complex types.
			int status = TdmsNativeMethods.TDMS_GetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)NativeSizes.ComplexSingleSize);
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		public static void GetFileProperty(TdmsFileHandle file, string propertyName, out ComplexDouble value)
		{
			int status = TdmsNativeMethods.TDMS_GetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)NativeSizes.ComplexDoubleSize);
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		public static bool FilePropertyExists(TdmsFileHandle file, string propertyName)
		{
			int exists = 0;
			// The native side writes a nonzero int when the property exists.
			int status = TdmsNativeMethods.TDMS_FilePropertyExistsUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), ref exists);
			ExceptionBuilder.CheckErrorAndThrow(status);
			// Any nonzero value maps to true.
			return Convert.ToBoolean(exists);
		}

		public static uint GetFilePropertyCount(TdmsFileHandle file)
		{
			uint result = 0u;
			// The count sizes the arrays used by both GetAllFileProperties overloads.
			int status = TdmsNativeMethods.TDMS_GetNumFileProperties(file, ref result);
			ExceptionBuilder.CheckErrorAndThrow(status);
			return result;
		}

		public static TdmsPropertyDataType GetFilePropertyType(TdmsFileHandle file, string propertyName)
		{
			TdmsPropertyDataType result;
			int status = TdmsNativeMethods.TDMS_GetFilePropertyTypeUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out result);
			ExceptionBuilder.CheckErrorAndThrow(status);
			return result;
		}

		public static void GetAllFileProperties(TdmsFileHandle file, out string[] names, out TdmsPropertyDataType[] dataTypes)
		{
			// The arrays are sized to the current property count, so the native call fills one
			// name pointer and one type per property.
			uint count = TdmsFileOperations.GetFilePropertyCount(file);
			IntPtr[] namePointers = new IntPtr[count];
			dataTypes = new TdmsPropertyDataType[count];
			// Passing null for the value array asks only for names and types.
			ExceptionBuilder.CheckErrorAndThrow(TdmsNativeMethods.TDMS_GetAllFilePropertiesInternalUtf8(file, (UIntPtr)count, namePointers, dataTypes, null));
			try
			{
				names = TdmsDataConverter.IntPtrArrayToUtf8EncodedStringArray(namePointers);
			}
			finally
			{
				// Each native name buffer is freed in finally, so the buffers are released even if
				// the string conversion throws.
				for (int i = 0; i < namePointers.Length; i++)
				{
					TdmsNativeMethods.TDMS_FreeMemory(namePointers[i]);
				}
			}
		}

		public static void GetAllFileProperties(TdmsFileHandle file, DateTimeKind kind, out object[] values)
		{
			uint count = TdmsFileOperations.GetFilePropertyCount(file);
			TdmsPropertyDataType[] dataTypes = new TdmsPropertyDataType[count];
			IntPtr[] valuePointers = new IntPtr[count];
			// Passing null for the name array asks only for types and value buffers. The types
			// tell the converter how to read each buffer.
			ExceptionBuilder.CheckErrorAndThrow(TdmsNativeMethods.TDMS_GetAllFilePropertiesInternalUtf8(file, (UIntPtr)count, null, dataTypes, valuePointers));
			try
			{
				// kind is forwarded to the converter for date properties.
				values = TdmsDataConverter.IntPtrPropertyArrayToObjectArray(valuePointers, dataTypes, kind);
			}
			finally
			{
				for (int i = 0; i < valuePointers.Length; i++)
				{
					TdmsNativeMethods.TDMS_FreeMemory(valuePointers[i]);
				}
			}
		}

		public static void GetFileProperties(TdmsFileHandle file, string[] names, DateTimeKind kind, out object[] values)
		{
			// names.Length sets the count, so a null names array throws before any native call.
			uint count = (uint)names.Length;
			TdmsPropertyDataType[] dataTypes = new TdmsPropertyDataType[count];
			IntPtr[] valuePointers = new IntPtr[count];
			// The name pointers are managed UTF-8 allocations, and the outer finally frees them
			// with Utf8Memory.Free. The value buffers come from the native side, and the inner
			// finally frees them with TDMS_FreeMemory. Each finally releases its own allocation
			// kind.
			IntPtr[] namePointers = TdmsDataConverter.StringArrayToUtf8EncodedIntPtrArray(names);
			try
			{
				ExceptionBuilder.CheckErrorAndThrow(TdmsNativeMethods.TDMS_GetFilePropertiesInternalUtf8(file, (UIntPtr)count, namePointers, dataTypes, valuePointers));
				try
				{
					values = TdmsDataConverter.IntPtrPropertyArrayToObjectArray(valuePointers, dataTypes, kind);
				}
				finally
				{
					for (int i = 0; i < valuePointers.Length; i++)
					{
						TdmsNativeMethods.TDMS_FreeMemory(valuePointers[i]);
					}
				}
			}
			finally
			{
				Utf8Memory.Free(namePointers);
			}
		}

		public static bool IsFileFragmented(string path, ulong maximumSegmentCount, double fragmentationThreshold, int options)
		{
			int fragmented;
			// maximumSegmentCount, fragmentationThreshold and options pass through unchanged. The
			// native side writes its verdict into fragmented.
			int status = TdmsNativeMethods.TDMS_FileIsFragmentedInternalUtf8(TdmsDataConverter.StringToNullTerminatedUtf8Bytes(path), maximumSegmentCount, fragmentationThreshold, options, out fragmented);
			ExceptionBuilder.CheckErrorAndThrow(status);
			// Any nonzero result counts as fragmented.
			return fragmented != 0;
		}

		public static void FlushFile(TdmsFileHandle file)
		{
			// Throws if the native flush reports an error status.
			int status = TdmsNativeMethods.TDMS_FlushFile(file);
			ExceptionBuilder.CheckErrorAndThrow(status);
		}
	}
}
