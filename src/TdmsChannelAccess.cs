/*
 * Reads and writes a channel's sample data and properties through a native library, one typed
 * wrapper per element type. Most methods turn managed arguments into the forms the native entry
 * points take: arrays with a UIntPtr element count, property names as null-terminated UTF-8 bytes,
 * bools as bytes, dates as TdmsTimestamp structs. Each method then hands the returned int code to
 * ExceptionBuilder.CheckErrorAndThrow. GetDataType is the one that maps a failing code to
 * TdmsDataType.Void instead. Memory the native side hands back is released in finally blocks with
 * TDMS_FreeMemory, while buffers allocated here are released with Utf8Memory.Free or
 * Marshal.FreeHGlobal. SetChannelProperty and GetChannelProperty route a System.Type to the typed
 * setters and getters.
 */
using System;
using System.Runtime.InteropServices;

namespace NationalInstruments.Tdms.Internal
{
    /// <summary>
    /// Holds no fields, so every member works only on the ChannelHandle and arguments it is given,
    /// and calls on different handles share nothing here.
    /// </summary>
    internal static class TdmsChannelAccess
    {
        /// <summary>
        /// Hands the whole array to the native append call with no copy or conversion. The count is
        /// the element count, data.Length widened through uint to UIntPtr, so a 5-element array
        /// passes 5. appendData becomes 1 for true and 0 for false through Convert.ToInt32. A null
        /// array throws NullReferenceException at data.Length before any native call is made.
        /// </summary>
        public static void AppendSByteValues(ChannelHandle channelHandle, sbyte[] data, bool appendData)
        {
            int error = TdmsNativeMethods.TDMS_AppendDataValues(channelHandle, data, (UIntPtr)(uint)data.Length, Convert.ToInt32(appendData));
            // Turns the native return code into an exception; the append and get wrappers below
            // follow each native call with this same check.
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void AppendByteValues(ChannelHandle channelHandle, byte[] data, bool appendData)
        {
            int error = TdmsNativeMethods.TDMS_AppendDataValues(channelHandle, data, (UIntPtr)(uint)data.Length, Convert.ToInt32(appendData));
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// The count stays in elements, not bytes: a 4-element short array passes 4 even though it
        /// spans 8 bytes.
        /// </summary>
        public static void AppendInt16Values(ChannelHandle channelHandle, short[] data, bool appendData)
        {
            int error = TdmsNativeMethods.TDMS_AppendDataValues(channelHandle, data, (UIntPtr)(uint)data.Length, Convert.ToInt32(appendData));
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void AppendUInt16Values(ChannelHandle channelHandle, ushort[] data, bool appendData)
        {
            int error = TdmsNativeMethods.TDMS_AppendDataValues(channelHandle, data, (UIntPtr)(uint)data.Length, Convert.ToInt32(appendData));
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void AppendInt32Values(ChannelHandle channelHandle, int[] data, bool appendData)
        {
            int error = TdmsNativeMethods.TDMS_AppendDataValues(channelHandle, data, (UIntPtr)(uint)data.Length, Convert.ToInt32(appendData));
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void AppendUInt32Values(ChannelHandle channelHandle, uint[] data, bool appendData)
        {
            int error = TdmsNativeMethods.TDMS_AppendDataValues(channelHandle, data, (UIntPtr)(uint)data.Length, Convert.ToInt32(appendData));
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Same element-count rule for 64-bit values: 3 longs pass a count of 3 while covering 24
        /// bytes.
        /// </summary>
        public static void AppendInt64Values(ChannelHandle channelHandle, long[] data, bool appendData)
        {
            int error = TdmsNativeMethods.TDMS_AppendDataValues(channelHandle, data, (UIntPtr)(uint)data.Length, Convert.ToInt32(appendData));
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void AppendUInt64Values(ChannelHandle channelHandle, ulong[] data, bool appendData)
        {
            int error = TdmsNativeMethods.TDMS_AppendDataValues(channelHandle, data, (UIntPtr)(uint)data.Length, Convert.ToInt32(appendData));
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Floats go through unchanged as an array of 4-byte values, with one count per element.
        /// </summary>
        public static void AppendSingleValues(ChannelHandle channelHandle, float[] data, bool appendData)
        {
            int error = TdmsNativeMethods.TDMS_AppendDataValues(channelHandle, data, (UIntPtr)(uint)data.Length, Convert.ToInt32(appendData));
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void AppendDoubleValues(ChannelHandle channelHandle, double[] data, bool appendData)
        {
            int error = TdmsNativeMethods.TDMS_AppendDataValues(channelHandle, data, (UIntPtr)(uint)data.Length, Convert.ToInt32(appendData));
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Each string is first encoded into its own UTF-8 buffer allocated here, and the native
        /// call receives the array of pointers to those buffers.
        /// </summary>
        public static void AppendStringValues(ChannelHandle channelHandle, string[] data, bool appendData)
        {
            IntPtr[] volatileData = TdmsDataConverter.StringArrayToUtf8EncodedIntPtrArray(data);
            try
            {
                // The count is the number of pointers, one per input string, not the total byte
                // length of the encoded text.
                int error = TdmsNativeMethods.TDMS_AppendDataValuesUtf8(channelHandle, volatileData, (UIntPtr)(uint)volatileData.Length, Convert.ToInt32(appendData));
                ExceptionBuilder.CheckErrorAndThrow(error);
            }
            finally
            {
                // Runs even when CheckErrorAndThrow throws, so the buffers allocated by the
                // converter are released on every exit path. It uses Utf8Memory.Free because this
                // side allocated them, unlike the TDMS_FreeMemory calls used for buffers the
                // native side returns.
                Utf8Memory.Free(volatileData);
            }
        }

        /// <summary>
        /// Booleans are converted to a byte array before the call, and the count comes from that
        /// converted array rather than from data.
        /// </summary>
        public static void AppendBooleanValues(ChannelHandle channelHandle, bool[] data, bool appendData)
        {
            byte[] volatileData = DataConverter.Convert<byte[]>(data);
            int error = TdmsNativeMethods.TDMS_AppendDataValues(channelHandle, volatileData, (UIntPtr)(uint)volatileData.Length, Convert.ToInt32(appendData));
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void AppendDateTimeValues(ChannelHandle channelHandle, DateTime[] data, bool appendData)
        {
            // Each DateTime is converted to a TdmsTimestamp struct; the native call sees only the
            // converted array and its length.
            TdmsTimestamp[] volatileData = TdmsDataConverter.DateTimeArrayToTdmsDateTimeArray(data);
            int error = TdmsNativeMethods.TDMS_AppendDataValues(channelHandle, volatileData, (UIntPtr)(uint)volatileData.Length, Convert.ToInt32(appendData));
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void AppendPrecisionDateTimeValues(ChannelHandle channelHandle, PrecisionDateTime[] data, bool appendData)
        {
            // Same flow as the DateTime append, using the converter for PrecisionDateTime inputs.
            TdmsTimestamp[] volatileData = TdmsDataConverter.PrecisionDateTimeArrayToTdmsDateTimeArray(data);
            int error = TdmsNativeMethods.TDMS_AppendDataValues(channelHandle, volatileData, (UIntPtr)(uint)volatileData.Length, Convert.ToInt32(appendData));
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Complex structs are passed as-is. The count is in complex elements, so 3 values pass 3,
        /// not 6 real and imaginary parts.
        /// </summary>
        public static void AppendComplexSingleValues(ChannelHandle channelHandle, ComplexSingle[] data, bool appendData)
        {
            int error = TdmsNativeMethods.TDMS_AppendDataValues(channelHandle, data, (UIntPtr)(uint)data.Length, Convert.ToInt32(appendData));
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void AppendComplexDoubleValues(ChannelHandle channelHandle, ComplexDouble[] data, bool appendData)
        {
            int error = TdmsNativeMethods.TDMS_AppendDataValues(channelHandle, data, (UIntPtr)(uint)data.Length, Convert.ToInt32(appendData));
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Allocates exactly numValues elements and asks the native side to fill them starting at
        /// startIndex. For example, startIndex 100 and numValues 10 request ten values beginning at
        /// index 100. A numValues of 0 produces an empty array.
        /// </summary>
        public static void GetSByteValues(ChannelHandle channelHandle, ulong startIndex, uint numValues, out sbyte[] data)
        {
            data = new sbyte[numValues];
            // The uint count converts straight to UIntPtr, and the managed array is passed for the
            // native side to write into.
            int error = TdmsNativeMethods.TDMS_GetDataValuesEx(channelHandle, startIndex, (UIntPtr)numValues, data);
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void GetByteValues(ChannelHandle channelHandle, ulong startIndex, uint numValues, out byte[] data)
        {
            data = new byte[numValues];
            int error = TdmsNativeMethods.TDMS_GetDataValuesEx(channelHandle, startIndex, (UIntPtr)numValues, data);
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void GetInt16Values(ChannelHandle channelHandle, ulong startIndex, uint numValues, out short[] data)
        {
            data = new short[numValues];
            int error = TdmsNativeMethods.TDMS_GetDataValuesEx(channelHandle, startIndex, (UIntPtr)numValues, data);
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void GetUInt16Values(ChannelHandle channelHandle, ulong startIndex, uint numValues, out ushort[] data)
        {
            data = new ushort[numValues];
            int error = TdmsNativeMethods.TDMS_GetDataValuesEx(channelHandle, startIndex, (UIntPtr)numValues, data);
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void GetInt32Values(ChannelHandle channelHandle, ulong startIndex, uint numValues, out int[] data)
        {
            data = new int[numValues];
            int error = TdmsNativeMethods.TDMS_GetDataValuesEx(channelHandle, startIndex, (UIntPtr)numValues, data);
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void GetUInt32Values(ChannelHandle channelHandle, ulong startIndex, uint numValues, out uint[] data)
        {
            data = new uint[numValues];
            int error = TdmsNativeMethods.TDMS_GetDataValuesEx(channelHandle, startIndex, (UIntPtr)numValues, data);
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void GetInt64Values(ChannelHandle channelHandle, ulong startIndex, uint numValues, out long[] data)
        {
            data = new long[numValues];
            int error = TdmsNativeMethods.TDMS_GetDataValuesEx(channelHandle, startIndex, (UIntPtr)numValues, data);
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void GetUInt64Values(ChannelHandle channelHandle, ulong startIndex, uint numValues, out ulong[] data)
        {
            data = new ulong[numValues];
            int error = TdmsNativeMethods.TDMS_GetDataValuesEx(channelHandle, startIndex, (UIntPtr)numValues, data);
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void GetSingleValues(ChannelHandle channelHandle, ulong startIndex, uint numValues, out float[] data)
        {
            data = new float[numValues];
            int error = TdmsNativeMethods.TDMS_GetDataValuesEx(channelHandle, startIndex, (UIntPtr)numValues, data);
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void GetDoubleValues(ChannelHandle channelHandle, ulong startIndex, uint numValues, out double[] data)
        {
            data = new double[numValues];
            int error = TdmsNativeMethods.TDMS_GetDataValuesEx(channelHandle, startIndex, (UIntPtr)numValues, data);
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// The native call fills a pointer array of numValues entries, one string buffer per entry.
        /// Those buffers are decoded into managed strings and then released.
        /// </summary>
        public static void GetStringValues(ChannelHandle channelHandle, ulong startIndex, uint numValues, out string[] data)
        {
            IntPtr[] dataPtr = new IntPtr[numValues];
            try
            {
                // After this call each filled slot holds a pointer into native memory; the slots
                // start as IntPtr.Zero because the array is freshly allocated.
                int error = TdmsNativeMethods.TDMS_GetDataValuesExUtf8(channelHandle, startIndex, (UIntPtr)numValues, dataPtr);
                ExceptionBuilder.CheckErrorAndThrow(error);

                // Decoding has to happen inside the try, before the finally below releases the
                // buffers it reads from.
                data = TdmsDataConverter.IntPtrArrayToUtf8EncodedStringArray(dataPtr);
            }
            finally
            {
                // All the strings in the array were explicitly allocated, free them
                for (int i = 0; i < dataPtr.Length; i++)
                {
                    // Runs whether or not CheckErrorAndThrow threw, so every slot, including any
                    // the native call left at zero, is passed to TDMS_FreeMemory.
                    TdmsNativeMethods.TDMS_FreeMemory(dataPtr[i]);
                }
            }
        }

        /// <summary>
        /// Values arrive as one byte per requested element and are converted to bools only after
        /// the error check passes.
        /// </summary>
        public static void GetBooleanValues(ChannelHandle channelHandle, ulong startIndex, uint numValues, out bool[] data)
        {
            byte[] bytes = new byte[numValues];
            int error = TdmsNativeMethods.TDMS_GetDataValuesEx(channelHandle, startIndex, (UIntPtr)numValues, bytes);
            ExceptionBuilder.CheckErrorAndThrow(error);
            data = DataConverter.Convert<bool[]>(bytes);
        }

        /// <summary>
        /// Native timestamps are written into an unmanaged buffer and converted to DateTime using
        /// the caller's kind. For example, numValues 10 allocates room for ten marshaled
        /// TdmsTimestamp structs.
        /// </summary>
        public static void GetDateTimeValues(ChannelHandle channelHandle, ulong startIndex, uint numValues, DateTimeKind kind, out DateTime[] data)
        {
            // In C#, multiplying the uint count by the int from Marshal.SizeOf gives a long, which
            // is cast to int for AllocHGlobal.
            IntPtr dataPtr = Marshal.AllocHGlobal((int)(numValues * Marshal.SizeOf(typeof(TdmsTimestamp))));
            try
            {
                int error = TdmsNativeMethods.TDMS_GetDataValuesEx(channelHandle, startIndex, (UIntPtr)numValues, dataPtr);
                ExceptionBuilder.CheckErrorAndThrow(error);

                // The converter reads numValues structs from the buffer and applies kind to each
                // result, before the finally frees the buffer.
                data = TdmsDataConverter.IntPtrToDateTimeArray(dataPtr, numValues, kind);
            }
            finally
            {
                // Frees the unmanaged buffer on every path, including when the native call reports
                // an error.
                Marshal.FreeHGlobal(dataPtr);
            }
        }

        /// <summary>
        /// Same buffer lifecycle as GetDateTimeValues; only the final converter differs, producing
        /// PrecisionDateTime values.
        /// </summary>
        public static void GetPrecisionDateTimeValues(ChannelHandle channelHandle, ulong startIndex, uint numValues, DateTimeKind kind, out PrecisionDateTime[] data)
        {
            IntPtr dataPtr = Marshal.AllocHGlobal((int)(numValues * Marshal.SizeOf(typeof(TdmsTimestamp))));
            try
            {
                int error = TdmsNativeMethods.TDMS_GetDataValuesEx(channelHandle, startIndex, (UIntPtr)numValues, dataPtr);
                ExceptionBuilder.CheckErrorAndThrow(error);

                data = TdmsDataConverter.IntPtrToPrecisionDateTimeArray(dataPtr, numValues, kind);
            }
            finally
            {
                Marshal.FreeHGlobal(dataPtr);
            }
        }

        /// <summary>
        /// The managed result array is pinned so the garbage collector cannot move it while the
        /// native call writes through its raw address. This way the values land directly in the
        /// returned array with no extra copy.
        /// </summary>
        public static void GetComplexSingleValues(ChannelHandle channelHandle, ulong startIndex, uint numValues, out ComplexSingle[] data)
        {
            // Starts as a default handle so the variable is definitely assigned when the finally
            // block runs.
            GCHandle dataHandle = new GCHandle();
            try
            {
                data = new ComplexSingle[numValues];
                dataHandle = GCHandle.Alloc(data, GCHandleType.Pinned);

                // AddrOfPinnedObject gives the address of the first element; the native side
                // writes numValues complex structs from there.
                int error = TdmsNativeMethods.TDMS_GetDataValuesEx(channelHandle, startIndex, (UIntPtr)numValues, dataHandle.AddrOfPinnedObject());
                ExceptionBuilder.CheckErrorAndThrow(error);
            }
            finally
            {
                // Releases only the pin; data stays a normal managed array that the caller
                // receives.
                dataHandle.Free();
            }
        }

        /// <summary>
        /// Same pinning pattern as GetComplexSingleValues, for double-precision complex elements.
        /// </summary>
        public static void GetComplexDoubleValues(ChannelHandle channelHandle, ulong startIndex, uint numValues, out ComplexDouble[] data)
        {
            GCHandle dataHandle = new GCHandle();
            try
            {
                data = new ComplexDouble[numValues];
                dataHandle = GCHandle.Alloc(data, GCHandleType.Pinned);

                int error = TdmsNativeMethods.TDMS_GetDataValuesEx(channelHandle, startIndex, (UIntPtr)numValues, dataHandle.AddrOfPinnedObject());
                ExceptionBuilder.CheckErrorAndThrow(error);
            }
            finally
            {
                dataHandle.Free();
            }
        }

        /// <summary>
        /// Compares dataType against each supported type in turn, unboxes data, and calls the
        /// matching typed setter. Unboxing needs the boxed value to be exactly that type: a boxed
        /// int with dataType typeof(short) throws InvalidCastException. Null data for a value type
        /// throws NullReferenceException.
        /// </summary>
        public static void SetChannelProperty(ChannelHandle channelHandle, string propertyName, Type dataType, object data)
        {
            if (dataType == typeof(sbyte))
            {
                sbyte sbyteData = (sbyte)data;
                SetChannelPropertySByte(channelHandle, propertyName, sbyteData);
                return;
            }
            
            if (dataType == typeof(byte))
            {
                byte byteData = (byte)data;
                SetChannelPropertyByte(channelHandle, propertyName, byteData);
                return;
            }

            if (dataType == typeof(short))
            {
                short int16Data = (short)data;
                SetChannelPropertyInt16(channelHandle, propertyName, int16Data);
                return;
            }

            if (dataType == typeof(ushort))
            {
                ushort uint16Data = (ushort)data;
                SetChannelPropertyUInt16(channelHandle, propertyName, uint16Data);
                return;
            }

            if (dataType == typeof(int))
            {
                int int32Data = (int)data;
                SetChannelPropertyInt32(channelHandle, propertyName, int32Data);
                return;
            }

            if (dataType == typeof(uint))
            {
                uint uint32Data = (uint)data;
                SetChannelPropertyUInt32(channelHandle, propertyName, uint32Data);
                return;
            }

            if (dataType == typeof(long))
            {
                long int64Data = (long)data;
                SetChannelPropertyInt64(channelHandle, propertyName, int64Data);
                return;
            }

            if (dataType == typeof(ulong))
            {
                ulong uint64Data = (ulong)data;
                SetChannelPropertyUInt64(channelHandle, propertyName, uint64Data);
                return;
            }

            if (dataType == typeof(float))
            {
                float floatData = (float)data;
                SetChannelPropertySingle(channelHandle, propertyName, floatData);
                return;
            }

            if (dataType == typeof(double))
            {
                double doubleData = (double)data;
                SetChannelPropertyDouble(channelHandle, propertyName, doubleData);
                return;
            }

            if (dataType == typeof(string))
            {
                // Uses as rather than a cast, so data that is not a string becomes a null value
                // instead of throwing here.
                string stringData = data as string;
                SetChannelPropertyString(channelHandle, propertyName, stringData);
                return;
            }

            if (dataType == typeof(bool))
            {
                bool boolData = (bool)data;
                SetChannelPropertyBoolean(channelHandle, propertyName, boolData);
                return;
            }

            // Inside this branch the setter is chosen by the runtime type of data, not by
            // dataType. So dataType DateTime with a boxed PrecisionDateTime still takes the
            // precision path. If data is neither type, no setter is called and the method returns
            // without an exception.
            if (dataType == typeof(DateTime) || dataType == typeof(PrecisionDateTime))
            {
                if (data is DateTime)
                {
                    DateTime dateTimeData = (DateTime)data;
                    SetChannelPropertyDateTime(channelHandle, propertyName, dateTimeData);
                    return;
                }

                if (data is PrecisionDateTime)
                {
                    PrecisionDateTime precisionDateTimeData = (PrecisionDateTime)data;
                    SetChannelPropertyPrecisionDateTime(channelHandle, propertyName, precisionDateTimeData);
                    return;
                }
            }
            else
            {
                // Only the two complex types remain valid here; any other dataType falls through
                // to the throw below.
                if (dataType == typeof(ComplexSingle))
                {
                    ComplexSingle complexSingleData = (ComplexSingle)data;
                    SetChannelPropertyComplexSingle(channelHandle, propertyName, complexSingleData);
                    return;
                }

                if (dataType == typeof(ComplexDouble))
                {
                    ComplexDouble complexDoubleData = (ComplexDouble)data;
                    SetChannelPropertyComplexDouble(channelHandle, propertyName, complexDoubleData);
                    return;
                }

                // Reached for any type not handled above, for example typeof(decimal).
                throw ExceptionBuilder.UnknownDataType();
            }
        }

        /// <summary>
        /// Each scalar setter wraps the value in a one-element array and passes it to
        /// TDMS_SetChannelPropertyUtf8V with a TdmsPropertyDataType tag naming the stored type. The
        /// property name is re-encoded as null-terminated UTF-8 on every call.
        /// </summary>
        public static void SetChannelPropertySByte(ChannelHandle channelHandle, string propertyName, sbyte value)
        {
            int error = TdmsNativeMethods.TDMS_SetChannelPropertyUtf8V(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.Int8, new sbyte[] { value });
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void SetChannelPropertyByte(ChannelHandle channelHandle, string propertyName, byte value)
        {
            // The byte setter differs from the sbyte one only in the UInt8 tag and the array
            // element type.
            int error = TdmsNativeMethods.TDMS_SetChannelPropertyUtf8V(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.UInt8, new byte[] { value });
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void SetChannelPropertyInt16(ChannelHandle channelHandle, string propertyName, short value)
        {
            int error = TdmsNativeMethods.TDMS_SetChannelPropertyUtf8V(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.Int16, new short[] { value });
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void SetChannelPropertyUInt16(ChannelHandle channelHandle, string propertyName, ushort value)
        {
            int error = TdmsNativeMethods.TDMS_SetChannelPropertyUtf8V(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.UInt16, new ushort[] { value });
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void SetChannelPropertyInt32(ChannelHandle channelHandle, string propertyName, int value)
        {
            int error = TdmsNativeMethods.TDMS_SetChannelPropertyUtf8V(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.Int32, new int[] { value });
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void SetChannelPropertyUInt32(ChannelHandle channelHandle, string propertyName, uint value)
        {
            int error = TdmsNativeMethods.TDMS_SetChannelPropertyUtf8V(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.UInt32, new uint[] { value });
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void SetChannelPropertyInt64(ChannelHandle channelHandle, string propertyName, long value)
        {
            int error = TdmsNativeMethods.TDMS_SetChannelPropertyUtf8V(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.Int64, new long[] { value });
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void SetChannelPropertyUInt64(ChannelHandle channelHandle, string propertyName, ulong value)
        {
            // The unsigned 64-bit value travels as a one-element ulong array tagged UInt64.
            int error = TdmsNativeMethods.TDMS_SetChannelPropertyUtf8V(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.UInt64, new ulong[] { value });
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void SetChannelPropertySingle(ChannelHandle channelHandle, string propertyName, float value)
        {
            int error = TdmsNativeMethods.TDMS_SetChannelPropertyUtf8V(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.Float, new double[] { value });
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void SetChannelPropertyDouble(ChannelHandle channelHandle, string propertyName, double value)
        {
            int error = TdmsNativeMethods.TDMS_SetChannelPropertyUtf8V(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.Double, new double[] { value });
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Strings use the non-V entry point TDMS_SetChannelPropertyUtf8, and the value is encoded
        /// to null-terminated UTF-8 bytes just like the name.
        /// </summary>
        public static void SetChannelPropertyString(ChannelHandle channelHandle, string propertyName, string value)
        {
            int error = TdmsNativeMethods.TDMS_SetChannelPropertyUtf8(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.String, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(value));
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void SetChannelPropertyBoolean(ChannelHandle channelHandle, string propertyName, bool value)
        {
            // Convert.ToByte maps true to 1 and false to 0, and that single byte is sent with the
            // Boolean tag.
            byte byteValue = Convert.ToByte(value);
            int error = TdmsNativeMethods.TDMS_SetChannelPropertyUtf8V(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.Boolean, new byte[] { byteValue });
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void SetChannelPropertyDateTime(ChannelHandle channelHandle, string propertyName, DateTime value)
        {
            // The DateTime is converted to a TdmsTimestamp first, and the call goes through
            // TdmsNativeMethods.SetChannelProperty rather than the Utf8V entry point.
            TdmsTimestamp tdmsValue = TdmsDataConverter.DateTimeToTdmsDateTime(value);
            int error = TdmsNativeMethods.SetChannelProperty(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.DateTime, new TdmsTimestamp[] { tdmsValue });
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void SetChannelPropertyPrecisionDateTime(ChannelHandle channelHandle, string propertyName, PrecisionDateTime value)
        {
            // PrecisionDateTime values are stored with the same DateTime tag as ordinary DateTime
            // values; only the converter differs.
            TdmsTimestamp tdmsValue = TdmsDataConverter.PrecisionDateTimeToTdmsDateTime(value);
            int error = TdmsNativeMethods.SetChannelProperty(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.DateTime, new TdmsTimestamp[] { tdmsValue });
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void SetChannelPropertyComplexSingle(ChannelHandle channelHandle, string propertyName, ComplexSingle value)
        {
            // ComplexSingle goes through TDMS_SetChannelPropertyUtf8V as a one-element struct
            // array tagged ComplexSingle.
            int error = TdmsNativeMethods.TDMS_SetChannelPropertyUtf8V(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.ComplexSingle, new ComplexSingle[] { value });
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void SetChannelPropertyComplexDouble(ChannelHandle channelHandle, string propertyName, ComplexDouble value)
        {
            // ComplexDouble goes through TdmsNativeMethods.SetChannelProperty as a one-element
            // struct array tagged ComplexDouble.
            int error = TdmsNativeMethods.SetChannelProperty(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), TdmsPropertyDataType.ComplexDouble, new ComplexDouble[] { value });
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Mirrors SetChannelProperty for reads, boxing each typed result into data. Unlike the
        /// setter, DateTime and PrecisionDateTime have separate branches chosen only by dataType.
        /// dateTimeKind is used only by those two branches.
        /// </summary>
        public static void GetChannelProperty(ChannelHandle channelHandle, string propertyName, Type dataType, DateTimeKind dateTimeKind, out object data)
        {
            // Every supported branch replaces this null and returns; an unsupported dataType
            // throws at the end, so data never comes back null from a successful date or numeric
            // read.
            data = null;

            if (dataType == typeof(sbyte))
            {
                sbyte sbyteData;
                GetChannelPropertySByte(channelHandle, propertyName, out sbyteData);
                data = sbyteData;
                return;
            }
            
            if (dataType == typeof(byte))
            {
                byte byteData;
                GetChannelPropertyByte(channelHandle, propertyName, out byteData);
                data = byteData;
                return;
            }
            
            if (dataType == typeof(short))
            {
                short int16Data;
                GetChannelPropertyInt16(channelHandle, propertyName, out int16Data);
                data = int16Data;
                return;
            }
            
            if (dataType == typeof(ushort))
            {
                ushort uint16Data;
                GetChannelPropertyUInt16(channelHandle, propertyName, out uint16Data);
                data = uint16Data;
                return;
            }
            
            if (dataType == typeof(int))
            {
                int int32Data;
                GetChannelPropertyInt32(channelHandle, propertyName, out int32Data);
                data = int32Data;
                return;
            }
            
            if (dataType == typeof(uint))
            {
                uint uint32Data;
                GetChannelPropertyUInt32(channelHandle, propertyName, out uint32Data);
                data = uint32Data;
                return;
            }
            
            if (dataType == typeof(long))
            {
                long int64Data;
                GetChannelPropertyInt64(channelHandle, propertyName, out int64Data);
                data = int64Data;
                return;
            }
            
            if (dataType == typeof(ulong))
            {
                ulong uint64Data;
                GetChannelPropertyUInt64(channelHandle, propertyName, out uint64Data);
                data = uint64Data;
                return;
            }
            
            if (dataType == typeof(float))
            {
                float floatData;
                GetChannelPropertySingle(channelHandle, propertyName, out floatData);
                data = floatData;
                return;
            }
            
            if (dataType == typeof(double))
            {
                double doubleData;
                GetChannelPropertyDouble(channelHandle, propertyName, out doubleData);
                data = doubleData;
                return;
            }

            if (dataType == typeof(string))
            {
                string stringData;
                GetChannelPropertyString(channelHandle, propertyName, out stringData);
                data = stringData;
                return;
            }

            if (dataType == typeof(bool))
            {
                bool boolData;
                GetChannelPropertyBoolean(channelHandle, propertyName, out boolData);
                data = boolData;
                return;
            }

            // The caller's dateTimeKind is passed on so the converter can mark the DateTime it
            // builds.
            if (dataType == typeof(DateTime))
            {
                DateTime dateTimeData;
                GetChannelPropertyDateTime(channelHandle, propertyName, dateTimeKind, out dateTimeData);
                data = dateTimeData;
                return;
            }

            if (dataType == typeof(PrecisionDateTime))
            {
                PrecisionDateTime precisionDateTimeData;
                GetChannelPropertyPrecisionDateTime(channelHandle, propertyName, dateTimeKind, out precisionDateTimeData);
                data = precisionDateTimeData;
                return;
            }

            if (dataType == typeof(ComplexSingle))
            {
                ComplexSingle complexSingleData;
                GetChannelPropertyComplexSingle(channelHandle, propertyName, out complexSingleData);
                data = complexSingleData;
                return;
            }

            if (dataType == typeof(ComplexDouble))
            {
                ComplexDouble complexDoubleData;
                GetChannelPropertyComplexDouble(channelHandle, propertyName, out complexDoubleData);
                data = complexDoubleData;
                return;
            }

            // Reached for any dataType not matched above, for example typeof(decimal) or
            // typeof(object).
            throw ExceptionBuilder.UnknownDataType();
        }

        /// <summary>
        /// Each numeric getter passes its out variable and its size in bytes, here sizeof(sbyte),
        /// which is 1.
        /// </summary>
        public static void GetChannelPropertySByte(ChannelHandle channelHandle, string propertyName, out sbyte value)
        {
            int error = TdmsNativeMethods.TDMS_GetChannelPropertyUtf8(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)sizeof(sbyte));
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void GetChannelPropertyByte(ChannelHandle channelHandle, string propertyName, out byte value)
        {
            int error = TdmsNativeMethods.TDMS_GetChannelPropertyUtf8(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)sizeof(byte));
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void GetChannelPropertyInt16(ChannelHandle channelHandle, string propertyName, out short value)
        {
            // The size argument grows with the type: sizeof(short) is 2.
            int error = TdmsNativeMethods.TDMS_GetChannelPropertyUtf8(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)sizeof(short));
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void GetChannelPropertyUInt16(ChannelHandle channelHandle, string propertyName, out ushort value)
        {
            int error = TdmsNativeMethods.TDMS_GetChannelPropertyUtf8(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)sizeof(ushort));
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void GetChannelPropertyInt32(ChannelHandle channelHandle, string propertyName, out int value)
        {
            int error = TdmsNativeMethods.TDMS_GetChannelPropertyUtf8(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)sizeof(int));
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void GetChannelPropertyUInt32(ChannelHandle channelHandle, string propertyName, out uint value)
        {
            int error = TdmsNativeMethods.TDMS_GetChannelPropertyUtf8(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)sizeof(uint));
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void GetChannelPropertyInt64(ChannelHandle channelHandle, string propertyName, out long value)
        {
            // For 64-bit values the size argument is sizeof(long), 8.
            int error = TdmsNativeMethods.TDMS_GetChannelPropertyUtf8(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)sizeof(long));
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void GetChannelPropertyUInt64(ChannelHandle channelHandle, string propertyName, out ulong value)
        {
            int error = TdmsNativeMethods.TDMS_GetChannelPropertyUtf8(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)sizeof(ulong));
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void GetChannelPropertySingle(ChannelHandle channelHandle, string propertyName, out float value)
        {
            // sizeof(float) is 4, and the native side writes directly into the out float.
            int error = TdmsNativeMethods.TDMS_GetChannelPropertyUtf8(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)sizeof(float));
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void GetChannelPropertyDouble(ChannelHandle channelHandle, string propertyName, out double value)
        {
            int error = TdmsNativeMethods.TDMS_GetChannelPropertyUtf8(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)sizeof(double));
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Takes two native calls: the first gets the string's length, and the second copies the
        /// bytes into a buffer sized from that length. The name is encoded separately for each
        /// call.
        /// </summary>
        public static void GetChannelPropertyString(ChannelHandle channelHandle, string propertyName, out string value)
        {
            uint length = 0;
            int error = TdmsNativeMethods.TDMS_GetChannelStringPropertyLengthUtf8(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), ref length);
            ExceptionBuilder.CheckErrorAndThrow(error);

            // One extra byte beyond the reported length gives room for a terminating zero. For
            // example, a reported length of 5 yields a 6-byte buffer and a size argument of 6.
            byte[] propertyValueBytes = new byte[length + 1];
            error = TdmsNativeMethods.TDMS_GetChannelPropertyUtf8(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), propertyValueBytes, (UIntPtr)(length + 1));
            ExceptionBuilder.CheckErrorAndThrow(error);

            // Decodes the filled byte buffer as UTF-8 into the returned string.
            value = TdmsDataConverter.Utf8BytesToString(propertyValueBytes);
        }

        public static void GetChannelPropertyBoolean(ChannelHandle channelHandle, string propertyName, out bool value)
        {
            byte byteValue;
            // The property is read as a single byte.
            int error = TdmsNativeMethods.TDMS_GetChannelPropertyUtf8(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out byteValue, (UIntPtr)sizeof(byte));
            ExceptionBuilder.CheckErrorAndThrow(error);
            // Convert.ToBoolean maps 0 to false and any nonzero byte to true, so a stored 2 still
            // reads as true.
            value = Convert.ToBoolean(byteValue);
        }

        public static void GetChannelPropertyDateTime(ChannelHandle channelHandle, string propertyName, DateTimeKind kind, out DateTime value)
        {
            TdmsTimestamp valueAsStruct;
            // Reads into a TdmsTimestamp and passes UIntPtr.Zero as the size, where the numeric
            // getters pass a sizeof value.
            int error = TdmsNativeMethods.TDMS_GetChannelPropertyUtf8(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out valueAsStruct, UIntPtr.Zero);
            ExceptionBuilder.CheckErrorAndThrow(error);

            // Turns the raw timestamp into a DateTime carrying the caller's kind.
            value = TdmsDataConverter.TdmsDateTimeToDateTime(valueAsStruct, kind);
        }

        public static void GetChannelPropertyPrecisionDateTime(ChannelHandle channelHandle, string propertyName, DateTimeKind kind, out PrecisionDateTime value)
        {
            TdmsTimestamp valueAsStruct;
            int error = TdmsNativeMethods.TDMS_GetChannelPropertyUtf8(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out valueAsStruct, UIntPtr.Zero);
            ExceptionBuilder.CheckErrorAndThrow(error);

            // Same raw read as the DateTime getter, converted to PrecisionDateTime with the
            // caller's kind.
            value = TdmsDataConverter.TdmsDateTimeToPrecisionDateTime(valueAsStruct, kind);
        }

        public static void GetChannelPropertyComplexSingle(ChannelHandle channelHandle, string propertyName, out ComplexSingle value)
        {
            // The byte size comes from NativeSizes.ComplexSingleSize rather than a sizeof
            // expression.
            int error = TdmsNativeMethods.TDMS_GetChannelPropertyUtf8(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)NativeSizes.ComplexSingleSize);
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        public static void GetChannelPropertyComplexDouble(ChannelHandle channelHandle, string propertyName, out ComplexDouble value)
        {
            // The byte size comes from NativeSizes.ComplexDoubleSize.
            int error = TdmsNativeMethods.TDMS_GetChannelPropertyUtf8(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out value, (UIntPtr)NativeSizes.ComplexDoubleSize);
            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Returns the channel's value count as reported by the native side; a failing code throws
        /// instead of returning.
        /// </summary>
        public static ulong GetNumDataValues(ChannelHandle channelHandle)
        {
            ulong numValues;
            int error = TdmsNativeMethods.TDMS_GetNumDataValues(channelHandle, out numValues);
            ExceptionBuilder.CheckErrorAndThrow(error);
            return numValues;
        }

        /// <summary>
        /// Unlike the other queries this one never throws: a nonzero code yields TdmsDataType.Void
        /// instead of an exception.
        /// </summary>
        public static TdmsDataType GetDataType(ChannelHandle channelHandle)
        {
            TdmsDataType type;
            int error = TdmsNativeMethods.TDMS_GetDataType(channelHandle, out type);
            
            if (error == 0)
            {
                return type;
            }

            return TdmsDataType.Void;
        }

        public static bool ChannelPropertyExists(ChannelHandle channelHandle, string propertyName)
        {
            int result = 0;
            // The native side reports existence through an int written into result, which starts
            // at 0.
            var error = TdmsNativeMethods.TDMS_ChannelPropertyExistsUtf8(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), ref result);
            ExceptionBuilder.CheckErrorAndThrow(error);
            
            // Any nonzero flag means the property exists.
            return Convert.ToBoolean(result);
        }

        /// <summary>
        /// The count returned here sizes the arrays in GetAllChannelProperties and
        /// GetAllChannelPropertyValues.
        /// </summary>
        public static uint GetNumChannelProperties(ChannelHandle channelHandle)
        {
            uint numValues = 0;
            
            var error = TdmsNativeMethods.TDMS_GetNumChannelProperties(channelHandle, ref numValues);
            ExceptionBuilder.CheckErrorAndThrow(error);
            return numValues;
        }

        public static TdmsPropertyDataType GetChannelPropertyType(ChannelHandle channelHandle, string propertyName)
        {
            TdmsPropertyDataType dataType;
            var error = TdmsNativeMethods.TDMS_GetChannelPropertyTypeUtf8(channelHandle, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out dataType);
            ExceptionBuilder.CheckErrorAndThrow(error);
            return dataType;
        }

        /// <summary>
        /// Reads the property count first, then sizes the name-pointer and type arrays to match.
        /// One native call fills both arrays, and the names are then decoded and released.
        /// </summary>
        public static void GetAllChannelProperties(ChannelHandle channelHandle, out string[] propertyNames, out TdmsPropertyDataType[] propertyDataTypes)
        {
            uint numValues = GetNumChannelProperties(channelHandle);
            
            IntPtr[] namesPtr = new IntPtr[numValues];
            propertyDataTypes = new TdmsPropertyDataType[numValues];
            // Passing null for the last array asks for names and types only. The count tells the
            // native side how many slots each array holds, so 4 properties mean 4 slots per array.
            var error = TdmsNativeMethods.TDMS_GetAllChannelPropertiesInternalUtf8(channelHandle, new UIntPtr(numValues), namesPtr, propertyDataTypes, null);
            ExceptionBuilder.CheckErrorAndThrow(error);

            try
            {
                // The names must be decoded here, before the finally loop hands every pointer to
                // TDMS_FreeMemory.
                propertyNames = TdmsDataConverter.IntPtrArrayToUtf8EncodedStringArray(namesPtr);
            }
            finally
            {
                // All the strings in the array were explicitly allocated, free them
                for (int i = 0; i < namesPtr.Length; i++)
                {
                    // Each name buffer the native side allocated is released, even if decoding
                    // throws.
                    TdmsNativeMethods.TDMS_FreeMemory(namesPtr[i]);
                }
            }
        }

        /// <summary>
        /// Uses the same native call as GetAllChannelProperties, but passes null for names and gets
        /// one value pointer per property. Each pointer is read according to its reported type,
        /// with dateTimeKind applied to date values.
        /// </summary>
        public static void GetAllChannelPropertyValues(ChannelHandle channelHandle, DateTimeKind dateTimeKind, out object[] data)
        {
            uint numValues = GetNumChannelProperties(channelHandle);

            TdmsPropertyDataType[] propertyDataTypes = new TdmsPropertyDataType[numValues];
            IntPtr[] dataPtr = new IntPtr[numValues];
            var error = TdmsNativeMethods.TDMS_GetAllChannelPropertiesInternalUtf8(channelHandle, new UIntPtr(numValues), null, propertyDataTypes, dataPtr);
            ExceptionBuilder.CheckErrorAndThrow(error);

            try
            {
                // The converter pairs dataPtr[i] with propertyDataTypes[i], so both arrays must
                // stay in the same order the native call filled them.
                data = TdmsDataConverter.IntPtrPropertyArrayToObjectArray(dataPtr, propertyDataTypes, dateTimeKind);
            }
            finally
            {
                for (int i = 0; i < dataPtr.Length; i++)
                {
                    // Releases every value pointer after conversion, whether or not conversion
                    // succeeded.
                    TdmsNativeMethods.TDMS_FreeMemory(dataPtr[i]);
                }
            }
        }

        /// <summary>
        /// Fetches values for the named properties only, with one slot per name. A null
        /// propertyNames throws NullReferenceException at Length before anything is allocated.
        /// </summary>
        public static void GetChannelPropertyValues(ChannelHandle channelHandle, string[] propertyNames, DateTimeKind dateTimeKind, out object[] propertyValues)
        {
            uint numProperties = (uint)propertyNames.Length;

            TdmsPropertyDataType[] propertyDataTypes = new TdmsPropertyDataType[numProperties];
            IntPtr[] dataPtr = new IntPtr[numProperties];
            // Name buffers allocated here must outlive the native call, so they are released only
            // in the outer finally.
            IntPtr[] propertyNamesUtf8 = TdmsDataConverter.StringArrayToUtf8EncodedIntPtrArray(propertyNames);
            try
            {
                // Fills one type and one value pointer per requested name, in the same order as
                // propertyNames.
                var error = TdmsNativeMethods.TDMS_GetChannelPropertiesInternalUtf8(channelHandle, new UIntPtr(numProperties), propertyNamesUtf8, propertyDataTypes, dataPtr);
                ExceptionBuilder.CheckErrorAndThrow(error);
                
                try
                {
                    // The values are decoded while both the native value buffers and the name
                    // buffers are still live.
                    propertyValues = TdmsDataConverter.IntPtrPropertyArrayToObjectArray(dataPtr, propertyDataTypes, dateTimeKind);
                }
                finally
                {
                    for (int i = 0; i < dataPtr.Length; i++)
                    {
                        // The inner finally releases the native value buffers first, even if
                        // decoding throws.
                        TdmsNativeMethods.TDMS_FreeMemory(dataPtr[i]);
                    }
                }
            }
            finally
            {
                // The outer finally releases the UTF-8 name buffers last, on every path, including
                // when the native call reports an error.
                Utf8Memory.Free(propertyNamesUtf8);
            }
        }

        /// <summary>
        /// Passes the enum as a uint to TDMS_ConvertToFullType, which reports the full-size type
        /// and a float flag. The method returns true when that flag is nonzero.
        /// </summary>
        public static bool ConvertToFullDataType(TdmsDataType dataType, out TdmsDataType fullSizeType)
        {
            int isFloat;
            uint outFullSizeType;
            
            var error = TdmsNativeMethods.TDMS_ConvertToFullType((uint) dataType, out outFullSizeType, out isFloat);
            ExceptionBuilder.CheckErrorAndThrow(error);
            
            // Casts the reported uint back to the data type enum to produce the out value.
            fullSizeType = (TdmsDataType) outFullSizeType;
            return isFloat != 0;
        }

        /// <summary>
        /// Uses the same native conversion for property data types, moving between the enum and the
        /// native function's uint with casts in both directions.
        /// </summary>
        public static bool ConvertToFullPropertyDataType(TdmsPropertyDataType dataType, out TdmsPropertyDataType fullSizeType)
        {
            int isFloat;
            uint outFullSizeType;

            var error = TdmsNativeMethods.TDMS_ConvertToFullType((uint)dataType, out outFullSizeType, out isFloat);
            ExceptionBuilder.CheckErrorAndThrow(error);

            fullSizeType = (TdmsPropertyDataType)outFullSizeType;
            return isFloat != 0;
        }
    }
}
