using System;
using System.Runtime.InteropServices;

namespace NationalInstruments.Tdms.Internal
{
    /// <summary>
    /// Wrapper for channel group operations of the Tdms API.
    /// </summary>
    internal static class ChannelOperations
    {
        #region Channel Management

        /// <summary>
        /// Creates a new channel in the given channel group.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="dataType">The data type of the channel.</param>
        /// <param name="channelName">The name of the channel.</param>
        /// <param name="description">The description of the channel.</param>
        /// <param name="unit">The unit string of the channel.</param>
        public static ChannelHandle AddChannel(ChannelGroup channelGroup, TdmsDataType dataType, string channelName, string description, string unit)
        {
            ChannelHandle channel;

            var error = TdmsNativeMethods.TDMS_AddChannelUtf8(
                channelGroup,
                dataType,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(channelName),
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(description),
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(unit),
                out channel);

            ExceptionBuilder.CheckErrorAndThrow(error);

            return channel;
        }

        /// <summary>
        /// Gets the number of channels in the given channel group.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        public static uint GetChannelCount(ChannelGroup channelGroup)
        {
            uint numChannels;

            var error = TdmsNativeMethods.TDMS_GetNumChannels(
                channelGroup,
                out numChannels);

            ExceptionBuilder.CheckErrorAndThrow(error);

            return numChannels;
        }

        /// <summary>
        /// Gets all the channels contained within the channel group.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        public static ChannelHandle[] GetChannels(ChannelGroup channelGroup)
        {
            // The count is read in a separate call, so a channel added by another caller between
            // the two calls is not returned.
            var numChannels = GetChannelCount(channelGroup);

            // Returning early avoids handing the native call a zero-length buffer and a zero
            // count.
            if (numChannels == 0)
            {
                return new ChannelHandle[0];
            }
            else
            {
                return GetChannels(channelGroup, numChannels);
            }
        }


        /// <summary>
        /// Gets all the channels contained within the channel group.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="numChannels">The number of channels in the channel group.</param>
        public static ChannelHandle[] GetChannels(ChannelGroup channelGroup, uint numChannels)
        {
            // The native call fills this array with one raw pointer per channel; numChannels must
            // not exceed the real channel count or slots stay IntPtr.Zero and become handles to
            // nothing.
            var channelHandlePointers = new IntPtr[numChannels];

            var error = TdmsNativeMethods.TDMS_GetChannels(
                channelGroup,
                channelHandlePointers,
                new UIntPtr(numChannels));

            ExceptionBuilder.CheckErrorAndThrow(error);

            var channelHandles = new ChannelHandle[numChannels];

            for (uint i = 0; i < numChannels; i++)
            {
                // Each handle shares the group's property storage reference, so channels obtained
                // here see the same cached property state as their parent group.
                channelHandles[i] = new ChannelHandle(channelHandlePointers[i], channelGroup.GetPropertyStorageRef());
            }

            return channelHandles;
        }

        #endregion

        #region Property Management


        /// <summary>
        /// Method that wraps setting properties.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyDataType">The data type of the property.</param>
        /// <param name="value">The property value.</param>
        public static void SetGroupProperty(ChannelGroup channelGroup, string propertyName, Type propertyDataType, object value)
        {
            // Each branch unboxes to exactly the named type; a boxed value of any other type, such
            // as an int passed with typeof(long), throws InvalidCastException.
            if (propertyDataType == typeof(sbyte))
            {
                var v = (sbyte)value;
                SetGroupProperty(channelGroup, propertyName, v);
            }
            else if (propertyDataType == typeof(byte))
            {
                var v = (byte)value;
                SetGroupProperty(channelGroup, propertyName, v);
            }
            else if (propertyDataType == typeof(short))
            {
                var v = (short)value;
                SetGroupProperty(channelGroup, propertyName, v);
            }
            else if (propertyDataType == typeof(ushort))
            {
                var v = (ushort)value;
                SetGroupProperty(channelGroup, propertyName, v);
            }
            else if (propertyDataType == typeof(int))
            {
                var v = (int)value;
                SetGroupProperty(channelGroup, propertyName, v);
            }
            else if (propertyDataType == typeof(uint))
            {
                var v = (uint)value;
                SetGroupProperty(channelGroup, propertyName, v);
            }
            else if (propertyDataType == typeof(long))
            {
                var v = (long)value;
                SetGroupProperty(channelGroup, propertyName, v);
            }
            else if (propertyDataType == typeof(ulong))
            {
                var v = (ulong)value;
                SetGroupProperty(channelGroup, propertyName, v);
            }
            else if (propertyDataType == typeof(float))
            {
                var v = (float)value;
                SetGroupProperty(channelGroup, propertyName, v);
            }
            else if (propertyDataType == typeof(double))
            {
                var v = (double)value;
                SetGroupProperty(channelGroup, propertyName, v);
            }
            else if (propertyDataType == typeof(string))
            {
                // The string branch uses "as", so a non-string value becomes null instead of
                // throwing.
                var v = value as string;
                SetGroupProperty(channelGroup, propertyName, v);
            }
            else if (propertyDataType == typeof(bool))
            {
                var v = (bool)value;
                SetGroupProperty(channelGroup, propertyName, v);
            }
            else if (propertyDataType == typeof(DateTime) || propertyDataType == typeof(PrecisionDateTime))
            {
                if (value is DateTime)
                {
                    var v = (DateTime)value;
                    SetGroupProperty(channelGroup, propertyName, v);
                }
                else if (value is PrecisionDateTime)
                {
                    var v = (PrecisionDateTime)value;
                    SetGroupProperty(channelGroup, propertyName, v);
                }
            }
            else if (propertyDataType == typeof(ComplexSingle))
            {
                var v = (ComplexSingle)value;
                SetGroupProperty(channelGroup, propertyName, v);
            }
            else if (propertyDataType == typeof(ComplexDouble))
            {
                var v = (ComplexDouble)value;
                SetGroupProperty(channelGroup, propertyName, v);
            }
            else
            {
                // Types not listed above are rejected before any native call.
                throw ExceptionBuilder.UnknownDataType();
            }
        }


        //////////////////////////////////////////
        //            Set Properties            //
        //////////////////////////////////////////
        #region Set Properties


        /// <summary>
        /// Sets the value of the property. If it does not exist, one is created.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The value to set the property to.</param>
        public static void SetGroupProperty(ChannelGroup channelGroup, string propertyName, sbyte value)
        {
            var error = TdmsNativeMethods.TDMS_SetChannelGroupPropertyUtf8V(
                channelGroup,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                TdmsPropertyDataType.Int8,
                new[] { value });

            ExceptionBuilder.CheckErrorAndThrow(error);
        }


        /// <summary>
        /// Sets the value of the property. If it does not exist, one is created.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The value to set the property to.</param>
        public static void SetGroupProperty(ChannelGroup channelGroup, string propertyName, byte value)
        {
            var error = TdmsNativeMethods.TDMS_SetChannelGroupPropertyUtf8V(
                channelGroup,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                TdmsPropertyDataType.UInt8,
                new[] { value });

            ExceptionBuilder.CheckErrorAndThrow(error);
        }


        /// <summary>
        /// Sets the value of the property. If it does not exist, one is created.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The value to set the property to.</param>
        public static void SetGroupProperty(ChannelGroup channelGroup, string propertyName, short value)
        {
            var error = TdmsNativeMethods.TDMS_SetChannelGroupPropertyUtf8V(
                channelGroup,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                TdmsPropertyDataType.Int16,
                new[] { value });

            ExceptionBuilder.CheckErrorAndThrow(error);
        }


        /// <summary>
        /// Sets the value of the property. If it does not exist, one is created.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The value to set the property to.</param>
        public static void SetGroupProperty(ChannelGroup channelGroup, string propertyName, ushort value)
        {
            var error = TdmsNativeMethods.TDMS_SetChannelGroupPropertyUtf8V(
                channelGroup,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                TdmsPropertyDataType.UInt16,
                new[] { value });

            ExceptionBuilder.CheckErrorAndThrow(error);
        }


        /// <summary>
        /// Sets the value of the property. If it does not exist, one is created.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The value to set the property to.</param>
        public static void SetGroupProperty(ChannelGroup channelGroup, string propertyName, int value)
        {
            var error = TdmsNativeMethods.TDMS_SetChannelGroupPropertyUtf8V(
                channelGroup,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                TdmsPropertyDataType.Int32,
                new[] { value });

            ExceptionBuilder.CheckErrorAndThrow(error);
        }


        /// <summary>
        /// Sets the value of the property. If it does not exist, one is created.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The value to set the property to.</param>
        public static void SetGroupProperty(ChannelGroup channelGroup, string propertyName, uint value)
        {
            var error = TdmsNativeMethods.TDMS_SetChannelGroupPropertyUtf8V(
                channelGroup,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                TdmsPropertyDataType.UInt32,
                new[] { value });

            ExceptionBuilder.CheckErrorAndThrow(error);
        }


        /// <summary>
        /// Sets the value of the property. If it does not exist, one is created.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The value to set the property to.</param>
        public static void SetGroupProperty(ChannelGroup channelGroup, string propertyName, long value)
        {
            var error = TdmsNativeMethods.TDMS_SetChannelGroupPropertyUtf8V(
                channelGroup,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                TdmsPropertyDataType.Int64,
                new[] { value });

            ExceptionBuilder.CheckErrorAndThrow(error);
        }


        /// <summary>
        /// Sets the value of the property. If it does not exist, one is created.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The value to set the property to.</param>
        public static void SetGroupProperty(ChannelGroup channelGroup, string propertyName, ulong value)
        {
            var error = TdmsNativeMethods.TDMS_SetChannelGroupPropertyUtf8V(
                channelGroup,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                TdmsPropertyDataType.UInt64,
                new[] { value });

            ExceptionBuilder.CheckErrorAndThrow(error);
        }


        /// <summary>
        /// Sets the value of the property. If it does not exist, one is created.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The value to set the property to.</param>
        public static void SetGroupProperty(ChannelGroup channelGroup, string propertyName, float value)
        {
            // The float is widened to double before marshalling, while the declared type stays
            // Float; the native side receives an 8-byte value for this type.
            var tempDouble = (double)value;
            var error = TdmsNativeMethods.TDMS_SetChannelGroupPropertyUtf8V(
                channelGroup,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                TdmsPropertyDataType.Float,
                new[] { tempDouble });

            ExceptionBuilder.CheckErrorAndThrow(error);
        }


        /// <summary>
        /// Sets the value of the property. If it does not exist, one is created.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The value to set the property to.</param>
        public static void SetGroupProperty(ChannelGroup channelGroup, string propertyName, double value)
        {
            var error = TdmsNativeMethods.TDMS_SetChannelGroupPropertyUtf8V(
                channelGroup,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                TdmsPropertyDataType.Double,
                new[] { value });

            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Sets the value of the property. If it does not exist, one is created.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The value to set the property to.</param>
        public static void SetGroupProperty(ChannelGroup channelGroup, string propertyName, string value)
        {
            ExceptionBuilder.CheckErrorAndThrow(
                TdmsNativeMethods.TDMS_SetChannelGroupPropertyUtf8(
                    channelGroup,
                    TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                    TdmsPropertyDataType.String,
                    TdmsDataConverter.StringToNullTerminatedUtf8Bytes(value)));
        }


        /// <summary>
        /// Sets the value of the property. If it does not exist, one is created.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The value to set the property to.</param>
        public static void SetGroupProperty(ChannelGroup channelGroup, string propertyName, bool value)
        {
            // Booleans travel as a single byte, 1 for true and 0 for false, under the Boolean
            // property type.
            var byteValue = Convert.ToByte(value);
            var error = TdmsNativeMethods.TDMS_SetChannelGroupPropertyUtf8V(
                channelGroup,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                TdmsPropertyDataType.Boolean,
                new[] { byteValue });

            ExceptionBuilder.CheckErrorAndThrow(error);
        }


        /// <summary>
        /// Sets the value of the property. If it does not exist, one is created.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The value to set the property to.</param>
        public static void SetGroupProperty(ChannelGroup channelGroup, string propertyName, DateTime value)
        {
            var tdmsTime = TdmsDataConverter.DateTimeToTdmsDateTime(value);

            var error = TdmsNativeMethods.SetChannelGroupProperty(
                channelGroup,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                TdmsPropertyDataType.DateTime,
                new[] { tdmsTime });

            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Sets the value of the property. If it does not exist, one is created.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The value to set the property to.</param>
        public static void SetGroupProperty(ChannelGroup channelGroup, string propertyName, PrecisionDateTime value)
        {
            var tdmsTime = TdmsDataConverter.PrecisionDateTimeToTdmsDateTime(value);

            var error = TdmsNativeMethods.SetChannelGroupProperty(
                channelGroup,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                TdmsPropertyDataType.DateTime,
                new[] { tdmsTime });

            ExceptionBuilder.CheckErrorAndThrow(error);
        }


        /// <summary>
        /// Sets the value of the property. If it does not exist, one is created.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The value to set the property to.</param>
        public static void SetGroupProperty(ChannelGroup channelGroup, string propertyName, ComplexSingle value)
        {
            var error = TdmsNativeMethods.TDMS_SetChannelGroupPropertyUtf8V(
                channelGroup,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                TdmsPropertyDataType.ComplexSingle,
                new[] { value });

            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Sets the value of the property. If it does not exist, one is created.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The value to set the property to.</param>
        public static void SetGroupProperty(ChannelGroup channelGroup, string propertyName, ComplexDouble value)
        {
            var error = TdmsNativeMethods.SetChannelGroupProperty(
                channelGroup,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                TdmsPropertyDataType.ComplexDouble,
                new[] { value });

            ExceptionBuilder.CheckErrorAndThrow(error);
        }
        #endregion


        //////////////////////////////////////////
        //           Retrieve Properties        //
        //////////////////////////////////////////

        #region Retrieve Properties

        /// <summary>
        /// Retrieves a property value given its name and type.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property to retrieve its value.</param>
        /// <param name="returnType">The data type of the return value.</param>
        /// <param name="dateTimeKind">The preffered kind to assign to the DateTime return type.</param>
        /// <param name="retValue">Will be assigned to the value of the property.</param>
        public static void GetGroupProperty(ChannelGroup channelGroup, string propertyName, Type returnType, DateTimeKind dateTimeKind, out object retValue)
        {
            // retValue starts null so the out parameter is assigned even when the type is unknown
            // and an exception follows.
            retValue = null;

            if (returnType == typeof(sbyte))
            {
                sbyte v;
                GetGroupProperty(channelGroup, propertyName, out v);
                retValue = v;
            }
            else if (returnType == typeof(byte))
            {
                byte v;
                GetGroupProperty(channelGroup, propertyName, out v);
                retValue = v;
            }
            else if (returnType == typeof(short))
            {
                short v;
                GetGroupProperty(channelGroup, propertyName, out v);
                retValue = v;
            }
            else if (returnType == typeof(ushort))
            {
                ushort v;
                GetGroupProperty(channelGroup, propertyName, out v);
                retValue = v;
            }
            else if (returnType == typeof(int))
            {
                int v;
                GetGroupProperty(channelGroup, propertyName, out v);
                retValue = v;
            }
            else if (returnType == typeof(uint))
            {
                uint v;
                GetGroupProperty(channelGroup, propertyName, out v);
                retValue = v;
            }
            else if (returnType == typeof(long))
            {
                long v;
                GetGroupProperty(channelGroup, propertyName, out v);
                retValue = v;
            }
            else if (returnType == typeof(ulong))
            {
                ulong v;
                GetGroupProperty(channelGroup, propertyName, out v);
                retValue = v;
            }
            else if (returnType == typeof(float))
            {
                float v;
                GetGroupProperty(channelGroup, propertyName, out v);
                retValue = v;
            }
            else if (returnType == typeof(double))
            {
                double v;
                GetGroupProperty(channelGroup, propertyName, out v);
                retValue = v;
            }
            else if (returnType == typeof(string))
            {
                string v;
                GetGroupProperty(channelGroup, propertyName, out v);
                retValue = v;
            }
            else if (returnType == typeof(bool))
            {
                bool v;
                GetGroupProperty(channelGroup, propertyName, out v);
                retValue = v;
            }
            else if (returnType == typeof(DateTime))
            {
                DateTime v;
                GetGroupProperty(channelGroup, propertyName, dateTimeKind, out v);
                retValue = v;
            }
            else if (returnType == typeof(PrecisionDateTime))
            {
                PrecisionDateTime v;
                GetGroupProperty(channelGroup, propertyName, dateTimeKind, out v);
                retValue = v;
            }
            else if (returnType == typeof(ComplexSingle))
            {
                ComplexSingle v;
                GetGroupProperty(channelGroup, propertyName, out v);
                retValue = v;
            }
            else if (returnType == typeof(ComplexDouble))
            {
                ComplexDouble v;
                GetGroupProperty(channelGroup, propertyName, out v);
                retValue = v;
            }
            else
            {
                throw ExceptionBuilder.UnknownDataType();
            }

        }
        /// <summary>
        /// Gets the value of the property.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property to retrieve its value.</param>
        /// <param name="value">The value returned</param>
        public static void GetGroupProperty(ChannelGroup channelGroup, string propertyName, out sbyte value)
        {
            // The size argument is the width in bytes of the target type: 1 here, 2 for 16-bit, 4
            // for 32-bit and float, 8 for 64-bit and double.
            var error = TdmsNativeMethods.TDMS_GetChannelGroupPropertyUtf8(
                channelGroup,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                out value,
                new UIntPtr(1));

            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Gets the value of the property.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property to retrieve its value.</param>
        /// <param name="value">The value returned</param>
        public static void GetGroupProperty(ChannelGroup channelGroup, string propertyName, out byte value)
        {
            var error = TdmsNativeMethods.TDMS_GetChannelGroupPropertyUtf8(
                channelGroup,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                out value,
                new UIntPtr(1));

            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Gets the value of the property.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property to retrieve its value.</param>
        /// <param name="value">The value returned</param>
        public static void GetGroupProperty(ChannelGroup channelGroup, string propertyName, out short value)
        {
            var error = TdmsNativeMethods.TDMS_GetChannelGroupPropertyUtf8(
                channelGroup,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                out value,
                new UIntPtr(2));

            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Gets the value of the property.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property to retrieve its value.</param>
        /// <param name="value">The value returned</param>
        public static void GetGroupProperty(ChannelGroup channelGroup, string propertyName, out ushort value)
        {
            var error = TdmsNativeMethods.TDMS_GetChannelGroupPropertyUtf8(
                channelGroup,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                out value,
                new UIntPtr(2));

            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Gets the value of the property.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property to retrieve its value.</param>
        /// <param name="value">The value returned</param>
        public static void GetGroupProperty(ChannelGroup channelGroup, string propertyName, out int value)
        {
            var error = TdmsNativeMethods.TDMS_GetChannelGroupPropertyUtf8(
                channelGroup,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                out value,
                new UIntPtr(4));

            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Gets the value of the property.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property to retrieve its value.</param>
        /// <param name="value">The value returned</param>
        public static void GetGroupProperty(ChannelGroup channelGroup, string propertyName, out uint value)
        {
            var error = TdmsNativeMethods.TDMS_GetChannelGroupPropertyUtf8(
                channelGroup,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                out value,
                new UIntPtr(4));

            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Gets the value of the property.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property to retrieve its value.</param>
        /// <param name="value">The value returned</param>
        public static void GetGroupProperty(ChannelGroup channelGroup, string propertyName, out long value)
        {
            var error = TdmsNativeMethods.TDMS_GetChannelGroupPropertyUtf8(
                channelGroup,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                out value,
                new UIntPtr(8));

            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Gets the value of the property.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property to retrieve its value.</param>
        /// <param name="value">The value returned</param>
        public static void GetGroupProperty(ChannelGroup channelGroup, string propertyName, out ulong value)
        {
            var error = TdmsNativeMethods.TDMS_GetChannelGroupPropertyUtf8(
                channelGroup,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                out value,
                new UIntPtr(8));

            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Gets the value of the property.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property to retrieve its value.</param>
        /// <param name="value">The value returned</param>
        public static void GetGroupProperty(ChannelGroup channelGroup, string propertyName, out float value)
        {
            var error = TdmsNativeMethods.TDMS_GetChannelGroupPropertyUtf8(
                channelGroup,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                out value,
                new UIntPtr(4));

            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Gets the value of the property.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property to retrieve its value.</param>
        /// <param name="value">The value returned</param>
        public static void GetGroupProperty(ChannelGroup channelGroup, string propertyName, out double value)
        {
            var error = TdmsNativeMethods.TDMS_GetChannelGroupPropertyUtf8(
                channelGroup,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                out value,
                new UIntPtr(8));

            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Gets the value of the property.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property to retrieve its value.</param>
        /// <param name="value">The value returned</param>
        public static void GetGroupProperty(ChannelGroup channelGroup, string propertyName, out string value)
        {
            // The length is queried first so the buffer can be sized exactly; a reused fixed
            // buffer could truncate long values.
            var length = 0u;
            ExceptionBuilder.CheckErrorAndThrow(TdmsNativeMethods.TDMS_GetChannelGroupStringPropertyLengthUtf8(
                channelGroup,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                ref length));
            // One extra byte is allocated for the terminating null; for a 5-byte property the
            // buffer is 6 bytes and the native call is told 6.
            var dataArray = new byte[length + 1];
            ExceptionBuilder.CheckErrorAndThrow(TdmsNativeMethods.TDMS_GetChannelGroupPropertyUtf8(
                channelGroup,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                dataArray,
                new UIntPtr(length + 1)));

            // The buffer includes the trailing null, which the converter is relied on to drop.
            value = TdmsDataConverter.Utf8BytesToString(dataArray);
        }

        /// <summary>
        /// Gets the value of the property.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property to retrieve its value.</param>
        /// <param name="value">The value returned</param>
        public static void GetGroupProperty(ChannelGroup channelGroup, string propertyName, out bool value)
        {
            byte byteValue;

            var error = TdmsNativeMethods.TDMS_GetChannelGroupPropertyUtf8(
                channelGroup,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                out byteValue,
                new UIntPtr(1));

            ExceptionBuilder.CheckErrorAndThrow(error);

            // Any nonzero byte reads back as true, so only 0 maps to false.
            value = Convert.ToBoolean(byteValue);
        }

        /// <summary>
        /// Gets the value of the property.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property to retrieve its value.</param>
        /// <param name="dateTimeKind">The prefferred kind to assign to the DateTime return type.</param>
        /// <param name="value">The value returned</param>
        public static void GetGroupProperty(ChannelGroup channelGroup, string propertyName, DateTimeKind dateTimeKind, out DateTime value)
        {
            TdmsTimestamp tdmsDateTime;

            // A zero buffer size is passed for date-time reads, unlike the other fixed-size reads
            // that pass their byte width.
            var error = TdmsNativeMethods.TDMS_GetChannelGroupPropertyUtf8(
                channelGroup,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                out tdmsDateTime,
                UIntPtr.Zero);

            ExceptionBuilder.CheckErrorAndThrow(error);

            value = TdmsDataConverter.TdmsDateTimeToDateTime(tdmsDateTime, dateTimeKind);
        }

        /// <summary>
        /// Gets the value of the property.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property to retrieve its value.</param>
        /// <param name="dateTimeKind">The prefferred kind to assign to the DateTime return type.</param>
        /// <param name="value">The value returned</param>
        public static void GetGroupProperty(ChannelGroup channelGroup, string propertyName, DateTimeKind dateTimeKind, out PrecisionDateTime value)
        {
            TdmsTimestamp tdmsDateTime;

            var error = TdmsNativeMethods.TDMS_GetChannelGroupPropertyUtf8(
                channelGroup,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                out tdmsDateTime,
                UIntPtr.Zero);

            ExceptionBuilder.CheckErrorAndThrow(error);

            value = TdmsDataConverter.TdmsDateTimeToPrecisionDateTime(tdmsDateTime, dateTimeKind);
        }

        /// <summary>
        /// Gets the value of the property.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property to retrieve its value.</param>
        /// <param name="value">The value returned</param>
        public static void GetGroupProperty(ChannelGroup channelGroup, string propertyName, out ComplexSingle value)
        {
            // The size comes from the marshalled layout of the struct, so it follows any change to
            // the struct's field layout.
            var error = TdmsNativeMethods.TDMS_GetChannelGroupPropertyUtf8(
                channelGroup,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                out value,
                (UIntPtr)Marshal.SizeOf(typeof(ComplexSingle)));

            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Gets the value of the property.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property to retrieve its value.</param>
        /// <param name="value">The value returned</param>
        public static void GetGroupProperty(ChannelGroup channelGroup, string propertyName, out ComplexDouble value)
        {
            var error = TdmsNativeMethods.TDMS_GetChannelGroupPropertyUtf8(
                channelGroup,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                out value,
                (UIntPtr)Marshal.SizeOf(typeof(ComplexDouble)));

            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        #endregion

        #region Property Information

        /// <summary>
        /// Gets whether a property exists.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property to retrieve whether it exists.</param>
        public static bool GroupPropertyExists(ChannelGroup channelGroup, string propertyName)
        {
            // The native call reports existence as an int; any nonzero value means the property
            // exists.
            var exists = 0;
            var error = TdmsNativeMethods.TDMS_ChannelGroupPropertyExistsUtf8(
                channelGroup,
                TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName),
                ref exists);
            ExceptionBuilder.CheckErrorAndThrow(error);

            return Convert.ToBoolean(exists);
        }




        /// <summary>
        /// Gets the number of properties in the channel group.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        public static uint GetGroupPropertyCount(ChannelGroup channelGroup)
        {
            UInt32 numProps = 0;
            var error = TdmsNativeMethods.TDMS_GetNumChannelGroupProperties(channelGroup, ref numProps);
            ExceptionBuilder.CheckErrorAndThrow(error);

            return numProps;
        }
        /// <summary>
        /// Gets the data type of a property.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyName">Name of the property to retrieve its data type.</param>
        public static TdmsPropertyDataType GetGroupPropertyType(ChannelGroup channelGroup, string propertyName)
        {
            TdmsPropertyDataType propType;
            var error = TdmsNativeMethods.TDMS_GetChannelGroupPropertyTypeUtf8(channelGroup, TdmsDataConverter.StringToNullTerminatedUtf8Bytes(propertyName), out propType);
            ExceptionBuilder.CheckErrorAndThrow(error);

            return propType;
        }

        /// <summary>
        /// Gets the names and types of the properties in the channel group.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyNames">An output array of strings that will be filled by the function, but not initialized.</param>
        /// <param name="propertyTypes">An output array of TdmsPropertyDataTypes that will be initialized and filled.</param>
        public static void GetGroupPropertyNames(ChannelGroup channelGroup, out String[] propertyNames, out TdmsPropertyDataType[] propertyTypes)
        {
            // The arrays are sized from the current property count; the native call is told the
            // same count so it writes no more entries than were allocated.
            var numProps = GetGroupPropertyCount(channelGroup);
            var propertyNamesArray = new IntPtr[numProps];
            propertyTypes = new TdmsPropertyDataType[numProps];

            var error = TdmsNativeMethods.TDMS_GetAllChannelGroupPropertiesInternalUtf8(
                channelGroup,
                new UIntPtr(numProps),
                propertyNamesArray,
                propertyTypes,
                null);
            ExceptionBuilder.CheckErrorAndThrow(error);

            // free memory for intptr array when we are done

            try
            {
                propertyNames = TdmsDataConverter.IntPtrArrayToUtf8EncodedStringArray(propertyNamesArray);
            }
            finally
            {
                for (var i = 0; i < propertyNamesArray.Length; i++)
                {
                    TdmsNativeMethods.TDMS_FreeMemory(propertyNamesArray[i]);
                }
            }
        }

        /// <summary>
        /// Gets the values of the properties in the channel group.
        /// </summary>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyDateTimeKind">When a DateTime type is encountered, this represents the preffered kind to create one with.</param>
        /// <param name="propertyValues">An output object array of the property values.</param>
        public static void GetAllGroupProperties(ChannelGroup channelGroup, DateTimeKind propertyDateTimeKind, out Object[] propertyValues)
        {
            var numProps = GetGroupPropertyCount(channelGroup);
            var propertyTypesArray = new TdmsPropertyDataType[numProps];
            var propValueArray = new IntPtr[numProps];

            var error = TdmsNativeMethods.TDMS_GetAllChannelGroupPropertiesInternalUtf8(channelGroup,
                new UIntPtr(numProps),
                null,
                propertyTypesArray,
                propValueArray);
            ExceptionBuilder.CheckErrorAndThrow(error);

            // free memory for intptr arrays when we are done
            try
            {
                propertyValues = TdmsDataConverter.IntPtrPropertyArrayToObjectArray(propValueArray, propertyTypesArray, propertyDateTimeKind);
            }
            finally
            {
                for (var i = 0; i < propValueArray.Length; i++)
                {
                    TdmsNativeMethods.TDMS_FreeMemory(propValueArray[i]);
                }
            }
        }

        /// <summary>
        /// Gets the values of the supplied properties in the channel group.
        /// </summary>
        /// <remarks>
        /// The values returned will be for the properties that match the supplied names. This function works even if one
        /// of the properties is not found, it will return null for that item in the array.
        /// </remarks>
        /// <param name="channelGroup">The handle to the channel group.</param>
        /// <param name="propertyNames">The array of property names that you want to return the values for.</param>
        /// <param name="propertyDateTimeKind">When a DateTime type is encountered, this represents the preffered kind to create one with.</param>
        /// <param name="propertyValues">An output object array of the property values.</param>
        public static void GetGroupProperties(ChannelGroup channelGroup, String[] propertyNames, DateTimeKind propertyDateTimeKind, out Object[] propertyValues)
        {
            // One slot per requested name; per the remarks, a name that is not found yields null
            // at that index.
            var numProps = (UInt32)propertyNames.Length;
            var propertyTypes = new TdmsPropertyDataType[numProps];
            var propValueArray = new IntPtr[numProps];

            // The names are copied to unmanaged UTF-8 strings owned here, and the outer finally
            // frees them whether or not the native call succeeds.
            var propertyNamesArray = TdmsDataConverter.StringArrayToUtf8EncodedIntPtrArray(propertyNames);
            try
            {
                var error = TdmsNativeMethods.TDMS_GetChannelGroupPropertiesInternalUtf8(channelGroup,
                    new UIntPtr(numProps),
                    propertyNamesArray,
                    propertyTypes,
                    propValueArray);
                ExceptionBuilder.CheckErrorAndThrow(error);

                // free memory for intptr arrays when we are done
                try
                {
                    propertyValues = TdmsDataConverter.IntPtrPropertyArrayToObjectArray(propValueArray, propertyTypes, propertyDateTimeKind);
                }
                finally
                {
                    for (var i = 0; i < propValueArray.Length; i++)
                    {
                        TdmsNativeMethods.TDMS_FreeMemory(propValueArray[i]);
                    }
                }
            }
            finally
            {
                Utf8Memory.Free(propertyNamesArray);
            }
        }


        #endregion

        #region Data Writes

        #region Multiple Channels
        /// <summary>
        /// Appends a data buffer to one or more channels.  All appended data buffers must contain the same number of samples
        /// such that samples line up across channels.
        /// </summary>
        /// <param name="channels">Channel Handles to Append Data to.</param>
        /// <param name="data">The data to be appended to the channels.</param>
        /// <param name="layout">The data layout of the supplied data.</param>
        /// <param name="synchronous">If true, the append data call will not return until the data has actually been written to disk;
        /// if false, the call will return as soon as the data has been buffered by the TDMS API.</param>
        public static void AppendDataValues(ChannelHandle[] channels, sbyte[] data, TdmsDataLayout layout, bool synchronous)
        {
            // Handles are reduced to raw pointers for the native call; the handle objects must
            // stay alive until it returns.
            var channelHandlePtrs = TdmsDataConverter.ChannelHandleArrayToIntPtrArray(channels);

            var error = TdmsNativeMethods.TDMS_AppendDataValuesMultiChannel(
                channelHandlePtrs,
                new UIntPtr((uint)channels.Length),
                data,
                new UIntPtr((uint)data.Length),
                layout,
                Convert.ToInt32(synchronous));

            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Appends a data buffer to one or more channels.  All appended data buffers must contain the same number of samples
        /// such that samples line up across channels.
        /// </summary>
        /// <param name="channels">Channel Handles to Append Data to.</param>
        /// <param name="data">The data to be appended to the channels.</param>
        /// <param name="layout">The data layout of the supplied data.</param>
        /// <param name="synchronous">If true, the append data call will not return until the data has actually been written to disk;
        /// if false, the call will return as soon as the data has been buffered by the TDMS API.</param>
        public static void AppendDataValues(ChannelHandle[] channels, byte[] data, TdmsDataLayout layout, bool synchronous)
        {
            var channelHandlePtrs = TdmsDataConverter.ChannelHandleArrayToIntPtrArray(channels);

            var error = TdmsNativeMethods.TDMS_AppendDataValuesMultiChannel(
                channelHandlePtrs,
                new UIntPtr((uint)channels.Length),
                data,
                new UIntPtr((uint)data.Length),
                layout,
                Convert.ToInt32(synchronous));

            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Appends a data buffer to one or more channels.  All appended data buffers must contain the same number of samples
        /// such that samples line up across channels.
        /// </summary>
        /// <param name="channels">Channel Handles to Append Data to.</param>
        /// <param name="data">The data to be appended to the channels.</param>
        /// <param name="layout">The data layout of the supplied data.</param>
        /// <param name="synchronous">If true, the append data call will not return until the data has actually been written to disk;
        /// if false, the call will return as soon as the data has been buffered by the TDMS API.</param>
        public static void AppendDataValues(ChannelHandle[] channels, short[] data, TdmsDataLayout layout, bool synchronous)
        {
            var channelHandlePtrs = TdmsDataConverter.ChannelHandleArrayToIntPtrArray(channels);

            var error = TdmsNativeMethods.TDMS_AppendDataValuesMultiChannel(
                channelHandlePtrs,
                new UIntPtr((uint)channels.Length),
                data,
                new UIntPtr((uint)data.Length),
                layout,
                Convert.ToInt32(synchronous));

            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Appends a data buffer to one or more channels.  All appended data buffers must contain the same number of samples
        /// such that samples line up across channels.
        /// </summary>
        /// <param name="channels">Channel Handles to Append Data to.</param>
        /// <param name="data">The data to be appended to the channels.</param>
        /// <param name="layout">The data layout of the supplied data.</param>
        /// <param name="synchronous">If true, the append data call will not return until the data has actually been written to disk;
        /// if false, the call will return as soon as the data has been buffered by the TDMS API.</param>
        public static void AppendDataValues(ChannelHandle[] channels, ushort[] data, TdmsDataLayout layout, bool synchronous)
        {
            var channelHandlePtrs = TdmsDataConverter.ChannelHandleArrayToIntPtrArray(channels);

            var error = TdmsNativeMethods.TDMS_AppendDataValuesMultiChannel(
                channelHandlePtrs,
                new UIntPtr((uint)channels.Length),
                data,
                new UIntPtr((uint)data.Length),
                layout,
                Convert.ToInt32(synchronous));

            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Appends a data buffer to one or more channels.  All appended data buffers must contain the same number of samples
        /// such that samples line up across channels.
        /// </summary>
        /// <param name="channels">Channel Handles to Append Data to.</param>
        /// <param name="data">The data to be appended to the channels.</param>
        /// <param name="layout">The data layout of the supplied data.</param>
        /// <param name="synchronous">If true, the append data call will not return until the data has actually been written to disk;
        /// if false, the call will return as soon as the data has been buffered by the TDMS API.</param>
        public static void AppendDataValues(ChannelHandle[] channels, int[] data, TdmsDataLayout layout, bool synchronous)
        {
            var channelHandlePtrs = TdmsDataConverter.ChannelHandleArrayToIntPtrArray(channels);

            var error = TdmsNativeMethods.TDMS_AppendDataValuesMultiChannel(
                channelHandlePtrs,
                new UIntPtr((uint)channels.Length),
                data,
                new UIntPtr((uint)data.Length),
                layout,
                Convert.ToInt32(synchronous));

            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Appends a data buffer to one or more channels.  All appended data buffers must contain the same number of samples
        /// such that samples line up across channels.
        /// </summary>
        /// <param name="channels">Channel Handles to Append Data to.</param>
        /// <param name="data">The data to be appended to the channels.</param>
        /// <param name="layout">The data layout of the supplied data.</param>
        /// <param name="synchronous">If true, the append data call will not return until the data has actually been written to disk;
        /// if false, the call will return as soon as the data has been buffered by the TDMS API.</param>
        public static void AppendDataValues(ChannelHandle[] channels, uint[] data, TdmsDataLayout layout, bool synchronous)
        {
            var channelHandlePtrs = TdmsDataConverter.ChannelHandleArrayToIntPtrArray(channels);

            var error = TdmsNativeMethods.TDMS_AppendDataValuesMultiChannel(
                channelHandlePtrs,
                new UIntPtr((uint)channels.Length),
                data,
                new UIntPtr((uint)data.Length),
                layout,
                Convert.ToInt32(synchronous));

            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Appends a data buffer to one or more channels.  All appended data buffers must contain the same number of samples
        /// such that samples line up across channels.
        /// </summary>
        /// <param name="channels">Channel Handles to Append Data to.</param>
        /// <param name="data">The data to be appended to the channels.</param>
        /// <param name="layout">The data layout of the supplied data.</param>
        /// <param name="synchronous">If true, the append data call will not return until the data has actually been written to disk;
        /// if false, the call will return as soon as the data has been buffered by the TDMS API.</param>
        public static void AppendDataValues(ChannelHandle[] channels, long[] data, TdmsDataLayout layout, bool synchronous)
        {
            var channelHandlePtrs = TdmsDataConverter.ChannelHandleArrayToIntPtrArray(channels);

            var error = TdmsNativeMethods.TDMS_AppendDataValuesMultiChannel(
                channelHandlePtrs,
                new UIntPtr((uint)channels.Length),
                data,
                new UIntPtr((uint)data.Length),
                layout,
                Convert.ToInt32(synchronous));

            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Appends a data buffer to one or more channels.  All appended data buffers must contain the same number of samples
        /// such that samples line up across channels.
        /// </summary>
        /// <param name="channels">Channel Handles to Append Data to.</param>
        /// <param name="data">The data to be appended to the channels.</param>
        /// <param name="layout">The data layout of the supplied data.</param>
        /// <param name="synchronous">If true, the append data call will not return until the data has actually been written to disk;
        /// if false, the call will return as soon as the data has been buffered by the TDMS API.</param>
        public static void AppendDataValues(ChannelHandle[] channels, ulong[] data, TdmsDataLayout layout, bool synchronous)
        {
            var channelHandlePtrs = TdmsDataConverter.ChannelHandleArrayToIntPtrArray(channels);

            var error = TdmsNativeMethods.TDMS_AppendDataValuesMultiChannel(
                channelHandlePtrs,
                new UIntPtr((uint)channels.Length),
                data,
                new UIntPtr((uint)data.Length),
                layout,
                Convert.ToInt32(synchronous));

            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Appends a data buffer to one or more channels.  All appended data buffers must contain the same number of samples
        /// such that samples line up across channels.
        /// </summary>
        /// <param name="channels">Channel Handles to Append Data to.</param>
        /// <param name="data">The data to be appended to the channels.</param>
        /// <param name="layout">The data layout of the supplied data.</param>
        /// <param name="synchronous">If true, the append data call will not return until the data has actually been written to disk;
        /// if false, the call will return as soon as the data has been buffered by the TDMS API.</param>
        public static void AppendDataValues(ChannelHandle[] channels, float[] data, TdmsDataLayout layout, bool synchronous)
        {
            var channelHandlePtrs = TdmsDataConverter.ChannelHandleArrayToIntPtrArray(channels);

            var error = TdmsNativeMethods.TDMS_AppendDataValuesMultiChannel(
                channelHandlePtrs,
                new UIntPtr((uint)channels.Length),
                data,
                new UIntPtr((uint)data.Length),
                layout,
                Convert.ToInt32(synchronous));

            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Appends a data buffer to one or more channels.  All appended data buffers must contain the same number of samples
        /// such that samples line up across channels.
        /// </summary>
        /// <param name="channels">Channel Handles to Append Data to.</param>
        /// <param name="data">The data to be appended to the channels.</param>
        /// <param name="layout">The data layout of the supplied data.</param>
        /// <param name="synchronous">If true, the append data call will not return until the data has actually been written to disk;
        /// if false, the call will return as soon as the data has been buffered by the TDMS API.</param>
        public static void AppendDataValues(ChannelHandle[] channels, double[] data, TdmsDataLayout layout, bool synchronous)
        {
            var channelHandlePtrs = TdmsDataConverter.ChannelHandleArrayToIntPtrArray(channels);

            var error = TdmsNativeMethods.TDMS_AppendDataValuesMultiChannel(
                channelHandlePtrs,
                new UIntPtr((uint)channels.Length),
                data,
                new UIntPtr((uint)data.Length),
                layout,
                Convert.ToInt32(synchronous));

            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Appends a data buffer to one or more channels.  All appended data buffers must contain the same number of samples
        /// such that samples line up across channels.
        /// </summary>
        /// <param name="channels">Channel Handles to Append Data to.</param>
        /// <param name="data">The data to be appended to the channels.</param>
        /// <param name="layout">The data layout of the supplied data.</param>
        /// <param name="synchronous">If true, the append data call will not return until the data has actually been written to disk;
        /// if false, the call will return as soon as the data has been buffered by the TDMS API.</param>
        public static void AppendDataValues(ChannelHandle[] channels, string[] data, TdmsDataLayout layout, bool synchronous)
        {
            var channelHandlePtrs = TdmsDataConverter.ChannelHandleArrayToIntPtrArray(channels);
            // Strings are copied to unmanaged UTF-8 buffers that this method owns and frees after
            // the call, whether it succeeds or fails.
            var stringArray = TdmsDataConverter.StringArrayToUtf8EncodedIntPtrArray(data);

            try
            {
                var error = TdmsNativeMethods.TDMS_AppendDataValuesMultiChannelUtf8(
                    channelHandlePtrs,
                    new UIntPtr((uint)channels.Length),
                    stringArray,
                    new UIntPtr((uint)data.Length),
                    layout,
                    Convert.ToInt32(synchronous));

                ExceptionBuilder.CheckErrorAndThrow(error);
            }
            finally
            {
                Utf8Memory.Free(stringArray);
            }
        }
        /// <summary>
        /// Appends a data buffer to one or more channels.  All appended data buffers must contain the same number of samples
        /// such that samples line up across channels.
        /// </summary>
        /// <param name="channels">Channel Handles to Append Data to.</param>
        /// <param name="data">The data to be appended to the channels.</param>
        /// <param name="layout">The data layout of the supplied data.</param>
        /// <param name="synchronous">If true, the append data call will not return until the data has actually been written to disk;
        /// if false, the call will return as soon as the data has been buffered by the TDMS API.</param>
        public static void AppendDataValues(ChannelHandle[] channels, bool[] data, TdmsDataLayout layout, bool synchronous)
        {
            var channelHandlePtrs = TdmsDataConverter.ChannelHandleArrayToIntPtrArray(channels);
            // Booleans are packed to one byte each; the count passed is still data.Length, which
            // equals the byte array length.
            var byteData = DataConverter.Convert<byte[]>(data);

            var error = TdmsNativeMethods.TDMS_AppendDataValuesMultiChannel(
                channelHandlePtrs,
                new UIntPtr((uint)channels.Length),
                byteData,
                new UIntPtr((uint)data.Length),
                layout,
                Convert.ToInt32(synchronous));

            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Appends a data buffer to one or more channels.  All appended data buffers must contain the same number of samples
        /// such that samples line up across channels.
        /// </summary>
        /// <param name="channels">Channel Handles to Append Data to.</param>
        /// <param name="data">The data to be appended to the channels.</param>
        /// <param name="layout">The data layout of the supplied data.</param>
        /// <param name="synchronous">If true, the append data call will not return until the data has actually been written to disk;
        /// if false, the call will return as soon as the data has been buffered by the TDMS API.</param>
        public static void AppendDataValues(ChannelHandle[] channels, DateTime[] data, TdmsDataLayout layout, bool synchronous)
        {
            var channelHandlePtrs = TdmsDataConverter.ChannelHandleArrayToIntPtrArray(channels);

            // Date-time values are converted to the native time struct first; the count stays
            // data.Length, one struct per value.
            var tdmsDateTimeDataArray = TdmsDataConverter.DateTimeArrayToTdmsDateTimeArray(data);

            var error = TdmsNativeMethods.TDMS_AppendDataValuesMultiChannel(
                channelHandlePtrs,
                new UIntPtr((uint)channels.Length),
                tdmsDateTimeDataArray,
                new UIntPtr((uint)data.Length),
                layout,
                Convert.ToInt32(synchronous));

            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Appends a data buffer to one or more channels.  All appended data buffers must contain the same number of samples
        /// such that samples line up across channels.
        /// </summary>
        /// <param name="channels">Channel Handles to Append Data to.</param>
        /// <param name="data">The data to be appended to the channels.</param>
        /// <param name="layout">The data layout of the supplied data.</param>
        /// <param name="synchronous">If true, the append data call will not return until the data has actually been written to disk;
        /// if false, the call will return as soon as the data has been buffered by the TDMS API.</param>
        public static void AppendDataValues(ChannelHandle[] channels, PrecisionDateTime[] data, TdmsDataLayout layout, bool synchronous)
        {
            var channelHandlePtrs = TdmsDataConverter.ChannelHandleArrayToIntPtrArray(channels);

            var tdmsDateTimeDataArray = TdmsDataConverter.PrecisionDateTimeArrayToTdmsDateTimeArray(data);

            var error = TdmsNativeMethods.TDMS_AppendDataValuesMultiChannel(
                channelHandlePtrs,
                new UIntPtr((uint)channels.Length),
                tdmsDateTimeDataArray,
                new UIntPtr((uint)data.Length),
                layout,
                Convert.ToInt32(synchronous));

            ExceptionBuilder.CheckErrorAndThrow(error);
        }
        /// <summary>
        /// Appends a data buffer to one or more channels.  All appended data buffers must contain the same number of samples
        /// such that samples line up across channels.
        /// </summary>
        /// <param name="channels">Channel Handles to Append Data to.</param>
        /// <param name="data">The data to be appended to the channels.</param>
        /// <param name="layout">The data layout of the supplied data.</param>
        /// <param name="synchronous">If true, the append data call will not return until the data has actually been written to disk;
        /// if false, the call will return as soon as the data has been buffered by the TDMS API.</param>
        public static void AppendDataValues(ChannelHandle[] channels, ComplexSingle[] data, TdmsDataLayout layout, bool synchronous)
        {
            var channelHandlePtrs = TdmsDataConverter.ChannelHandleArrayToIntPtrArray(channels);

            var error = TdmsNativeMethods.TDMS_AppendDataValuesMultiChannel(
                channelHandlePtrs,
                new UIntPtr((uint)channels.Length),
                data,
                new UIntPtr((uint)data.Length),
                layout,
                Convert.ToInt32(synchronous));

            ExceptionBuilder.CheckErrorAndThrow(error);
        }

        /// <summary>
        /// Appends a data buffer to one or more channels.  All appended data buffers must contain the same number of samples
        /// such that samples line up across channels.
        /// </summary>
        /// <param name="channels">Channel Handles to Append Data to.</param>
        /// <param name="data">The data to be appended to the channels.</param>
        /// <param name="layout">The data layout of the supplied data.</param>
        /// <param name="synchronous">If true, the append data call will not return until the data has actually been written to disk;
        /// if false, the call will return as soon as the data has been buffered by the TDMS API.</param>
        public static void AppendDataValues(ChannelHandle[] channels, ComplexDouble[] data, TdmsDataLayout layout, bool synchronous)
        {
            var channelHandlePtrs = TdmsDataConverter.ChannelHandleArrayToIntPtrArray(channels);

            var error = TdmsNativeMethods.TDMS_AppendDataValuesMultiChannel(
                channelHandlePtrs,
                new UIntPtr((uint)channels.Length),
                data,
                new UIntPtr((uint)data.Length),
                layout,
                Convert.ToInt32(synchronous));

            ExceptionBuilder.CheckErrorAndThrow(error);
        }
        #endregion

        #endregion
        #endregion
    }
}
