using System;
using NationalInstruments.Restricted;

namespace NationalInstruments.Tdms.Internal
{
	// Token: 0x020000CF RID: 207
	internal static class TdmsFileOperations
	{
		// Token: 0x04000484 RID: 1156
		private const uint CreateFlagBufferingDisabled = 1u;

		// Token: 0x04000485 RID: 1157
		private const uint CreateFlagNoIndexFile = 2u;

		// Token: 0x04000486 RID: 1158
		private const uint CreateFlagAllowAnyFileExtension = 2147483648u;

		// Token: 0x04000487 RID: 1159
		private const uint OpenFlagBufferingDisabled = 1u;

		// Token: 0x04000488 RID: 1160
		private const uint OpenFlagNoIndexFile = 2u;

		// Token: 0x060006D1 RID: 1745 RVA: 0x002096B4 File Offset: 0x002078B4
		public static TdmsFileHandle CreateFile(string path, TdmsFileOptions options, string name, string description, string title, string author)
		{
			TdmsFileHandle result;
			uint flags = 0u;
			if (options.BufferingDisabled)
			{
				flags |= 1u;
			}
			if (!options.CreateIndexFile)
			{
				flags |= 2u;
			}
			if (options.AllowAnyFileExtension)
			{
				flags |= 2147483648u;
			}
			int status = TdmsNativeMethods.TDMS_CreateFileExUtf8(TdmsDataConverter.StringToNullTerminatedUtf8Bytes(path), options.FileFormat, options.ByteOrder, flags, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(name), TdmsDataConverter.StringToNullTerminatedUtf8Bytes(description), TdmsDataConverter.StringToNullTerminatedUtf8Bytes(title), TdmsDataConverter.StringToNullTerminatedUtf8Bytes(author), out result);
			ExceptionBuilder.CheckErrorAndThrow(status);

			result.SetFilePath(Utf8Memory.RoundTrip(path));
			return result;
		}

		// Token: 0x060006D2 RID: 1746 RVA: 0x00209748 File Offset: 0x00207948
		public static ChannelGroup AddChannelGroup(TdmsFileHandle file, string name, string description)
		{
			ChannelGroup result;
			int status = TdmsNativeMethods.TDMS_AddChannelGroupUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(name), TdmsDataConverter.StringToNullTerminatedUtf8Bytes(description), out result);
			ExceptionBuilder.CheckErrorAndThrow(status);
			return result;
		}

		// Token: 0x060006D3 RID: 1747 RVA: 0x00209778 File Offset: 0x00207978
		public static void SaveFile(TdmsFileHandle file)
		{
			int status = TdmsNativeMethods.TDMS_SaveFile(file);
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		// Token: 0x060006D4 RID: 1748 RVA: 0x00209798 File Offset: 0x00207998
		public static void CloseFile(TdmsFileHandle file)
		{
			int status = TdmsNativeMethods.TDMS_CloseFile(file);
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		// Token: 0x060006D5 RID: 1749 RVA: 0x002097B8 File Offset: 0x002079B8
		public static TdmsFileHandle OpenFile(string path, TdmsFileOptions options)
		{
			TdmsFileHandle result;
			uint flags = 0u;
			if (options.BufferingDisabled)
			{
				flags |= 1u;
			}
			if (!options.CreateIndexFile)
			{
				flags |= 2u;
			}
			int status = TdmsNativeMethods.TDMS_OpenFileExUtf8(TdmsDataConverter.StringToNullTerminatedUtf8Bytes(path), Convert.ToInt32(options.Access == TdmsFileAccess.Read), flags, out result);
			ExceptionBuilder.CheckErrorAndThrow(status);

			result.SetFilePath(Utf8Memory.RoundTrip(path));
			return result;
		}

		// Token: 0x060006D6 RID: 1750 RVA: 0x00209840 File Offset: 0x00207A40
		public static void DefragmentFile(string path)
		{
			int status = TdmsNativeMethods.TDMS_DefragmentFileUtf8(TdmsDataConverter.StringToNullTerminatedUtf8Bytes(path));
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		// Token: 0x060006D7 RID: 1751 RVA: 0x00209864 File Offset: 0x00207A64
		public static TdmsFileFormat GetFileFormat(string path)
		{
			TdmsFileFormat result;
			int status = TdmsNativeMethods.TDMS_GetFileFormatUtf8(TdmsDataConverter.StringToNullTerminatedUtf8Bytes(path), out result);
			ExceptionBuilder.CheckErrorAndThrow(status);
			return result;
		}

		// Token: 0x060006D8 RID: 1752 RVA: 0x0020988C File Offset: 0x00207A8C
		public static void ConvertFileFormat(string path, TdmsFileFormat format)
		{
			int status = TdmsNativeMethods.TDMS_ConvertFileFormatUtf8(TdmsDataConverter.StringToNullTerminatedUtf8Bytes(path), format);
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		// Token: 0x060006D9 RID: 1753 RVA: 0x002098B0 File Offset: 0x00207AB0
		public static uint GetChannelGroupCount(TdmsFileHandle file)
		{
			uint result;
			int status = TdmsNativeMethods.TDMS_GetNumChannelGroups(file, out result);
			ExceptionBuilder.CheckErrorAndThrow(status);
			return result;
		}

		// Token: 0x060006DA RID: 1754 RVA: 0x002098D4 File Offset: 0x00207AD4
		public static ChannelGroup[] GetChannelGroups(TdmsFileHandle file)
		{
			uint count = TdmsFileOperations.GetChannelGroupCount(file);
			if (count == 0u)
			{
				return new ChannelGroup[0];
			}
			return TdmsFileOperations.GetChannelGroups(file, count);
		}

		// Token: 0x060006DB RID: 1755 RVA: 0x002098FC File Offset: 0x00207AFC
		public static ChannelGroup[] GetChannelGroups(TdmsFileHandle file, uint count)
		{
			IntPtr[] groupPointers = new IntPtr[count];
			int status = TdmsNativeMethods.TDMS_GetChannelGroups(file, groupPointers, (UIntPtr)count);
			ExceptionBuilder.CheckErrorAndThrow(status);
			ChannelGroup[] groups = new ChannelGroup[count];
			for (int i = 0; (long)i < (long)((ulong)count); i++)
			{
				groups[i] = new ChannelGroup(groupPointers[i], file);
			}
			return groups;
		}

		// Token: 0x060006DC RID: 1756 RVA: 0x00209958 File Offset: 0x00207B58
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

		// Token: 0x060006DD RID: 1757 RVA: 0x00209C68 File Offset: 0x00207E68
		public static void SetFileProperty(TdmsFileHandle file, string propertyName, sbyte value)
		{
			int status = TdmsNativeMethods.TDMS_SetFilePropertyUtf8V(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.Int8, new sbyte[]
			{
				value
			});
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		// Token: 0x060006DE RID: 1758 RVA: 0x00209C94 File Offset: 0x00207E94
		public static void SetFileProperty(TdmsFileHandle file, string propertyName, byte value)
		{
			int status = TdmsNativeMethods.TDMS_SetFilePropertyUtf8V(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.UInt8, new byte[]
			{
				value
			});
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		// Token: 0x060006DF RID: 1759 RVA: 0x00209CC0 File Offset: 0x00207EC0
		public static void SetFileProperty(TdmsFileHandle file, string propertyName, short value)
		{
			int status = TdmsNativeMethods.TDMS_SetFilePropertyUtf8V(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.Int16, new short[]
			{
				value
			});
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		// Token: 0x060006E0 RID: 1760 RVA: 0x00209CEC File Offset: 0x00207EEC
		public static void SetFileProperty(TdmsFileHandle file, string propertyName, ushort value)
		{
			int status = TdmsNativeMethods.TDMS_SetFilePropertyUtf8V(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.UInt16, new ushort[]
			{
				value
			});
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		// Token: 0x060006E1 RID: 1761 RVA: 0x00209D18 File Offset: 0x00207F18
		public static void SetFileProperty(TdmsFileHandle file, string propertyName, int value)
		{
			int status = TdmsNativeMethods.TDMS_SetFilePropertyUtf8V(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.Int32, new int[]
			{
				value
			});
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		// Token: 0x060006E2 RID: 1762 RVA: 0x00209D44 File Offset: 0x00207F44
		public static void SetFileProperty(TdmsFileHandle file, string propertyName, uint value)
		{
			int status = TdmsNativeMethods.TDMS_SetFilePropertyUtf8V(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.UInt32, new uint[]
			{
				value
			});
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		// Token: 0x060006E3 RID: 1763 RVA: 0x00209D70 File Offset: 0x00207F70
		public static void SetFileProperty(TdmsFileHandle file, string propertyName, long value)
		{
			int status = TdmsNativeMethods.TDMS_SetFilePropertyUtf8V(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.Int64, new long[]
			{
				value
			});
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		// Token: 0x060006E4 RID: 1764 RVA: 0x00209D9C File Offset: 0x00207F9C
		public static void SetFileProperty(TdmsFileHandle file, string propertyName, ulong value)
		{
			int status = TdmsNativeMethods.TDMS_SetFilePropertyUtf8V(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.UInt64, new ulong[]
			{
				value
			});
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		// Token: 0x060006E5 RID: 1765 RVA: 0x00209DC8 File Offset: 0x00207FC8
		public static void SetFileProperty(TdmsFileHandle file, string propertyName, float value)
		{
			// The V setter takes a Float widened to a double, as a variadic argument is; the native side narrows it back.
			int status = TdmsNativeMethods.TDMS_SetFilePropertyUtf8V(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.Float, new double[]
			{
				value
			});
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		// Token: 0x060006E6 RID: 1766 RVA: 0x00209DF4 File Offset: 0x00207FF4
		public static void SetFileProperty(TdmsFileHandle file, string propertyName, double value)
		{
			int status = TdmsNativeMethods.TDMS_SetFilePropertyUtf8V(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.Double, new double[]
			{
				value
			});
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		// Token: 0x060006E7 RID: 1767 RVA: 0x00209E20 File Offset: 0x00208020
		public static void SetFileProperty(TdmsFileHandle file, string propertyName, string value)
		{
			int status = TdmsNativeMethods.TDMS_SetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.String, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(value));
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		// Token: 0x060006E8 RID: 1768 RVA: 0x00209E48 File Offset: 0x00208048
		public static void SetFileProperty(TdmsFileHandle file, string propertyName, bool value)
		{
			byte byteValue = Convert.ToByte(value);
			int status = TdmsNativeMethods.TDMS_SetFilePropertyUtf8V(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.Boolean, new byte[]
			{
				byteValue
			});
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		// Token: 0x060006E9 RID: 1769 RVA: 0x00209E78 File Offset: 0x00208078
		public static void SetFileProperty(TdmsFileHandle file, string propertyName, DateTime value)
		{
			TdmsTimestamp timestamp = TdmsDataConverter.DateTimeToTdmsDateTime(value);
			int status = TdmsNativeMethods.SetFileProperty(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.DateTime, new TdmsTimestamp[]
			{
				timestamp
			});
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		// Token: 0x060006EA RID: 1770 RVA: 0x00209EA8 File Offset: 0x002080A8
		public static void SetFileProperty(TdmsFileHandle file, string propertyName, PrecisionDateTime value)
		{
			TdmsTimestamp timestamp = TdmsDataConverter.PrecisionDateTimeToTdmsDateTime(value);
			int status = TdmsNativeMethods.SetFileProperty(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.DateTime, new TdmsTimestamp[]
			{
				timestamp
			});
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		// Token: 0x060006EB RID: 1771 RVA: 0x00209ED8 File Offset: 0x002080D8
		public static void SetFileProperty(TdmsFileHandle file, string propertyName, ComplexSingle value)
		{
			int status = TdmsNativeMethods.TDMS_SetFilePropertyUtf8V(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.ComplexSingle, new ComplexSingle[]
			{
				value
			});
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		// Token: 0x060006EC RID: 1772 RVA: 0x00209F04 File Offset: 0x00208104
		public static void SetFileProperty(TdmsFileHandle file, string propertyName, ComplexDouble value)
		{
			int status = TdmsNativeMethods.SetFileProperty(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.ComplexDouble, new ComplexDouble[]
			{
				value
			});
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		// Token: 0x060006ED RID: 1773 RVA: 0x00209F34 File Offset: 0x00208134
		public static void GetFileProperty(TdmsFileHandle file, string propertyName, Type dataType, DateTimeKind kind, out object value)
		{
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
			throw ExceptionBuilder.UnknownDataType();
		}

		// Token: 0x060006EE RID: 1774 RVA: 0x0020A160 File Offset: 0x00208360
		public static void GetFileProperty(TdmsFileHandle file, string propertyName, out sbyte value)
		{
			int status = TdmsNativeMethods.TDMS_GetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)1ul);
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		// Token: 0x060006EF RID: 1775 RVA: 0x0020A188 File Offset: 0x00208388
		public static void GetFileProperty(TdmsFileHandle file, string propertyName, out byte value)
		{
			int status = TdmsNativeMethods.TDMS_GetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)1ul);
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		// Token: 0x060006F0 RID: 1776 RVA: 0x0020A1B0 File Offset: 0x002083B0
		public static void GetFileProperty(TdmsFileHandle file, string propertyName, out short value)
		{
			int status = TdmsNativeMethods.TDMS_GetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)2ul);
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		// Token: 0x060006F1 RID: 1777 RVA: 0x0020A1D8 File Offset: 0x002083D8
		public static void GetFileProperty(TdmsFileHandle file, string propertyName, out ushort value)
		{
			int status = TdmsNativeMethods.TDMS_GetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)2ul);
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		// Token: 0x060006F2 RID: 1778 RVA: 0x0020A200 File Offset: 0x00208400
		public static void GetFileProperty(TdmsFileHandle file, string propertyName, out int value)
		{
			int status = TdmsNativeMethods.TDMS_GetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)4ul);
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		// Token: 0x060006F3 RID: 1779 RVA: 0x0020A228 File Offset: 0x00208428
		public static void GetFileProperty(TdmsFileHandle file, string propertyName, out uint value)
		{
			int status = TdmsNativeMethods.TDMS_GetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)4ul);
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		// Token: 0x060006F4 RID: 1780 RVA: 0x0020A250 File Offset: 0x00208450
		public static void GetFileProperty(TdmsFileHandle file, string propertyName, out long value)
		{
			int status = TdmsNativeMethods.TDMS_GetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)8ul);
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		// Token: 0x060006F5 RID: 1781 RVA: 0x0020A278 File Offset: 0x00208478
		public static void GetFileProperty(TdmsFileHandle file, string propertyName, out ulong value)
		{
			int status = TdmsNativeMethods.TDMS_GetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)8ul);
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		// Token: 0x060006F6 RID: 1782 RVA: 0x0020A2A0 File Offset: 0x002084A0
		public static void GetFileProperty(TdmsFileHandle file, string propertyName, out float value)
		{
			int status = TdmsNativeMethods.TDMS_GetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)4ul);
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		// Token: 0x060006F7 RID: 1783 RVA: 0x0020A2B8 File Offset: 0x002084B8
		public static void GetFileProperty(TdmsFileHandle file, string propertyName, out double value)
		{
			int status = TdmsNativeMethods.TDMS_GetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)8ul);
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		// Token: 0x060006F8 RID: 1784 RVA: 0x0020A2E8 File Offset: 0x002084E8
		public static void GetFileProperty(TdmsFileHandle file, string propertyName, out string value)
		{
			uint length = 0u;
			ExceptionBuilder.CheckErrorAndThrow(TdmsNativeMethods.TDMS_GetFileStringPropertyLengthUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), ref length));

			byte[] buffer = new byte[length + 1u];
			ExceptionBuilder.CheckErrorAndThrow(TdmsNativeMethods.TDMS_GetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), buffer, (UIntPtr)(length + 1u)));
			value = TdmsDataConverter.Utf8BytesToString(buffer);
		}

		// Token: 0x060006F9 RID: 1785 RVA: 0x0020A340 File Offset: 0x00208540
		public static void GetFileProperty(TdmsFileHandle file, string propertyName, out bool value)
		{
			byte byteValue;
			int status = TdmsNativeMethods.TDMS_GetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out byteValue, (UIntPtr)1ul);
			ExceptionBuilder.CheckErrorAndThrow(status);
			value = Convert.ToBoolean(byteValue);
		}

		// Token: 0x060006FA RID: 1786 RVA: 0x0020A370 File Offset: 0x00208570
		public static void GetFileProperty(TdmsFileHandle file, string propertyName, DateTimeKind kind, out DateTime value)
		{
			TdmsTimestamp timestamp;
			int status = TdmsNativeMethods.TDMS_GetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out timestamp, (UIntPtr)0ul);
			ExceptionBuilder.CheckErrorAndThrow(status);
			value = TdmsDataConverter.TdmsDateTimeToDateTime(timestamp, kind);
		}

		// Token: 0x060006FB RID: 1787 RVA: 0x0020A3A0 File Offset: 0x002085A0
		public static void GetFileProperty(TdmsFileHandle file, string propertyName, DateTimeKind kind, out PrecisionDateTime value)
		{
			TdmsTimestamp timestamp;
			int status = TdmsNativeMethods.TDMS_GetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out timestamp, (UIntPtr)0ul);
			ExceptionBuilder.CheckErrorAndThrow(status);
			value = TdmsDataConverter.TdmsDateTimeToPrecisionDateTime(timestamp, kind);
		}

		// Token: 0x060006FC RID: 1788 RVA: 0x0020A3D0 File Offset: 0x002085D0
		public static void GetFileProperty(TdmsFileHandle file, string propertyName, out ComplexSingle value)
		{
			int status = TdmsNativeMethods.TDMS_GetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)(ulong)NativeSizes.ComplexSingleSize);
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		// Token: 0x060006FD RID: 1789 RVA: 0x0020A400 File Offset: 0x00208600
		public static void GetFileProperty(TdmsFileHandle file, string propertyName, out ComplexDouble value)
		{
			int status = TdmsNativeMethods.TDMS_GetFilePropertyUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)(ulong)NativeSizes.ComplexDoubleSize);
			ExceptionBuilder.CheckErrorAndThrow(status);
		}

		// Token: 0x060006FE RID: 1790 RVA: 0x0020A430 File Offset: 0x00208630
		public static bool FilePropertyExists(TdmsFileHandle file, string propertyName)
		{
			int exists = 0;
			int status = TdmsNativeMethods.TDMS_FilePropertyExistsUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), ref exists);
			ExceptionBuilder.CheckErrorAndThrow(status);
			return Convert.ToBoolean(exists);
		}

		// Token: 0x060006FF RID: 1791 RVA: 0x0020A460 File Offset: 0x00208660
		public static uint GetFilePropertyCount(TdmsFileHandle file)
		{
			uint result = 0u;
			int status = TdmsNativeMethods.TDMS_GetNumFileProperties(file, ref result);
			ExceptionBuilder.CheckErrorAndThrow(status);
			return result;
		}

		// Token: 0x06000700 RID: 1792 RVA: 0x0020A484 File Offset: 0x00208684
		public static TdmsPropertyDataType GetFilePropertyType(TdmsFileHandle file, string propertyName)
		{
			TdmsPropertyDataType result;
			int status = TdmsNativeMethods.TDMS_GetFilePropertyTypeUtf8(file, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out result);
			ExceptionBuilder.CheckErrorAndThrow(status);
			return result;
		}

		// Token: 0x06000701 RID: 1793 RVA: 0x0020A4AC File Offset: 0x002086AC
		public static void GetAllFileProperties(TdmsFileHandle file, out string[] names, out TdmsPropertyDataType[] dataTypes)
		{
			uint count = TdmsFileOperations.GetFilePropertyCount(file);
			IntPtr[] namePointers = new IntPtr[count];
			dataTypes = new TdmsPropertyDataType[count];
			ExceptionBuilder.CheckErrorAndThrow(TdmsNativeMethods.TDMS_GetAllFilePropertiesInternalUtf8(file, (UIntPtr)count, namePointers, dataTypes, null));
			try
			{
				names = TdmsDataConverter.IntPtrArrayToUtf8EncodedStringArray(namePointers);
			}
			finally
			{
				for (int i = 0; i < namePointers.Length; i++)
				{
					TdmsNativeMethods.TDMS_FreeMemory(namePointers[i]);
				}
			}
		}

		// Token: 0x06000702 RID: 1794 RVA: 0x0020A52C File Offset: 0x0020872C
		public static void GetAllFileProperties(TdmsFileHandle file, DateTimeKind kind, out object[] values)
		{
			uint count = TdmsFileOperations.GetFilePropertyCount(file);
			TdmsPropertyDataType[] dataTypes = new TdmsPropertyDataType[count];
			IntPtr[] valuePointers = new IntPtr[count];
			ExceptionBuilder.CheckErrorAndThrow(TdmsNativeMethods.TDMS_GetAllFilePropertiesInternalUtf8(file, (UIntPtr)count, null, dataTypes, valuePointers));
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

		// Token: 0x06000703 RID: 1795 RVA: 0x0020A598 File Offset: 0x00208798
		public static void GetFileProperties(TdmsFileHandle file, string[] names, DateTimeKind kind, out object[] values)
		{
			uint count = (uint)names.Length;
			TdmsPropertyDataType[] dataTypes = new TdmsPropertyDataType[count];
			IntPtr[] valuePointers = new IntPtr[count];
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

		// Token: 0x06000704 RID: 1796 RVA: 0x0020A62C File Offset: 0x0020882C
		public static bool IsFileFragmented(string path, ulong maximumSegmentCount, double fragmentationThreshold, int options)
		{
			int fragmented;
			int status = TdmsNativeMethods.TDMS_FileIsFragmentedInternalUtf8(TdmsDataConverter.StringToNullTerminatedUtf8Bytes(path), maximumSegmentCount, fragmentationThreshold, options, out fragmented);
			ExceptionBuilder.CheckErrorAndThrow(status);
			return fragmented != 0;
		}

		// Token: 0x06000705 RID: 1797 RVA: 0x0020A65C File Offset: 0x0020885C
		public static void FlushFile(TdmsFileHandle file)
		{
			int status = TdmsNativeMethods.TDMS_FlushFile(file);
			ExceptionBuilder.CheckErrorAndThrow(status);
		}
	}
}
