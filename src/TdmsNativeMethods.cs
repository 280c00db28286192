/*
 * Declares the managed entry points into the native cvitdms.dll library and checks at type
 * initialization that a recent enough copy of that library is installed. Almost every member is an
 * extern import that forwards straight to a native export and returns its int status code. Text
 * such as paths, names and property names travels as byte arrays, and bulk data travels as typed
 * arrays with a separate element count. The static constructor records the process pointer width
 * first. The timestamp and double-complex property wrappers at the end then use that width to
 * choose between two declarations of the same native setter.
 */
using NationalInstruments.Restricted;
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace NationalInstruments.Tdms.Internal
{
	/// <summary>
	/// Lets calls through these imports skip the runtime's per-call stack walk for unmanaged-code
	/// permission on runtimes that honour this attribute. Every extern below depends on it, so
	/// moving an import out of this class changes its call cost and permission checks.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	internal static class TdmsNativeMethods
	{
		/// <summary>
		/// Names the native library that every import in this class binds to. The attributes and
		/// the version error message repeat the same literal, so a rename must touch all of them.
		/// </summary>
		private const string LibraryName = "cvitdms.dll";

		/// <summary>
		/// True when pointers are 8 bytes. The static constructor sets it once, before any wrapper
		/// can read it. It picks the by-value or by-reference declaration in the property setters
		/// at the end of the class.
		/// </summary>
		internal static readonly bool Is64Bit;

		/// <summary>
		/// Creates a new file. The path, name, description, title and author go in as byte arrays,
		/// not strings. No parameter is a string or char, so the Ansi charset and the best-fit
		/// settings do not change how these arrays are passed. The status is the return value and
		/// the new file handle comes back through the out parameter.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_CreateFileExUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_CreateFileExUtf8(byte[] filePath, TdmsFileFormat fileFormat, TdmsByteOrder byteOrder, uint options, byte[] name, byte[] description, byte[] title, byte[] author, out TdmsFileHandle file);

		/// <summary>
		/// Adds a channel group to an open file and returns the group handle through the out
		/// parameter. It needs a handle from the create or open calls above.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_AddChannelGroupUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_AddChannelGroupUtf8(TdmsFileHandle file, byte[] name, byte[] description, out ChannelGroup channelGroup);

		/// <summary>
		/// Adds a channel of the given data type to a group. The unit string is passed as bytes
		/// like the other text. The data type chosen here has to match the element type of the
		/// append and read overloads later used on the channel.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_AddChannelUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_AddChannelUtf8(ChannelGroup channelGroup, TdmsDataType dataType, byte[] name, byte[] description, byte[] unitString, out ChannelHandle channel);

		/// <summary>
		/// Writes pending changes of an open file. It takes the same handle type that create and
		/// open return.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SaveFile", CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_SaveFile(TdmsFileHandle file);

		/// <summary>
		/// Closes a file through its typed handle wrapper.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_CloseFile", CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_CloseFile(TdmsFileHandle file);

		/// <summary>
		/// Binds the same native close export as the previous declaration but takes a HandleRef.
		/// HandleRef pairs a raw handle with an owning object and keeps that object from being
		/// collected until the native call returns, which suits code that holds only the raw value.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_CloseFile", CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_CloseFile(HandleRef handle);

		/// <summary>
		/// Opens an existing file by byte-array path. The access mode is a plain int rather than an
		/// enum, so callers must pass values the native side accepts.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_OpenFileExUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_OpenFileExUtf8(byte[] filePath, int accessMode, uint options, out TdmsFileHandle file);

		/// <summary>
		/// Works on a file by path, not by handle. Only the path bytes and the returned status
		/// cross the boundary.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_DefragmentFileUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_DefragmentFileUtf8(byte[] filePath);

		/// <summary>
		/// Reports the format of a file on disk by path through the out parameter, without
		/// returning a handle.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetFileFormatUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetFileFormatUtf8(byte[] filePath, out TdmsFileFormat fileFormat);

		/// <summary>
		/// Converts the file at the given path to the requested format. Like defragmenting, it
		/// takes a path and no open handle.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_ConvertFileFormatUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_ConvertFileFormatUtf8(byte[] filePath, TdmsFileFormat fileFormat);

		/// <summary>
		/// Closes a channel group through a HandleRef, so the object that owns the raw handle stays
		/// reachable until the native close returns.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_CloseChannelGroup", CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_CloseChannelGroup(HandleRef handle);

		/// <summary>
		/// Closes a channel through a HandleRef, in the same way as the group close above.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_CloseChannel", CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_CloseChannel(HandleRef handle);

		/// <summary>
		/// Asks whether a file is fragmented, using a segment limit and a ratio as inputs. The
		/// answer comes back as an int flag through the out parameter, not as a bool.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_FileIsFragmentedInternalUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_FileIsFragmentedInternalUtf8(byte[] filePath, ulong segmentLimit, double fragmentationRatio, int options, out int isFragmented);

		/// <summary>
		/// Flushes an open file through its typed handle. It is declared separately from the save
		/// call.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_FlushFile", CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_FlushFile(TdmsFileHandle file);

		/// <summary>
		/// First of the single-channel append overloads, one per element type, all bound to one
		/// native export. Only a pointer to the array crosses the boundary, so numValues must not
		/// exceed the array length. The element type has to match the type the channel was created
		/// with. saveFile is an int, so no bool marshalling applies.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_AppendDataValues", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_AppendDataValues(ChannelHandle channel, sbyte[] values, nuint numValues, int saveFile);

		/// <summary>
		/// Unsigned 8-bit variant of the single-channel append. It has the same count and saveFile
		/// rules as the other overloads.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_AppendDataValues", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_AppendDataValues(ChannelHandle channel, byte[] values, nuint numValues, int saveFile);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_AppendDataValues", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_AppendDataValues(ChannelHandle channel, short[] values, nuint numValues, int saveFile);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_AppendDataValues", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_AppendDataValues(ChannelHandle channel, ushort[] values, nuint numValues, int saveFile);

		/// <summary>
		/// 32-bit signed variant. The overload picked at compile time decides the element width the
		/// native side receives, so a caller with the wrong array type sends a mis-sized buffer.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_AppendDataValues", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_AppendDataValues(ChannelHandle channel, int[] values, nuint numValues, int saveFile);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_AppendDataValues", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_AppendDataValues(ChannelHandle channel, uint[] values, nuint numValues, int saveFile);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_AppendDataValues", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_AppendDataValues(ChannelHandle channel, long[] values, nuint numValues, int saveFile);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_AppendDataValues", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_AppendDataValues(ChannelHandle channel, ulong[] values, nuint numValues, int saveFile);

		/// <summary>
		/// Single-precision variant. Each element is 4 bytes wide, against 8 in the double overload
		/// that follows.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_AppendDataValues", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_AppendDataValues(ChannelHandle channel, float[] values, nuint numValues, int saveFile);

		/// <summary>
		/// Double-precision variant of the single-channel append.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_AppendDataValues", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_AppendDataValues(ChannelHandle channel, double[] values, nuint numValues, int saveFile);

		/// <summary>
		/// String data uses a separate Utf8 export, and the values array holds native pointers
		/// rather than inline elements. Every pointer must stay valid until the call returns, and
		/// numValues counts pointers, not bytes.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_AppendDataValuesUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_AppendDataValuesUtf8(ChannelHandle channel, nint[] values, nuint numValues, int saveFile);

		/// <summary>
		/// Passes an array of the timestamp struct as raw memory. That struct needs a layout
		/// matching the native definition for each element to be read correctly.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_AppendDataValues", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_AppendDataValues(ChannelHandle channel, TdmsTimestamp[] values, nuint numValues, int saveFile);

		/// <summary>
		/// Single-precision complex values. These, like the double-complex overload below, rely on
		/// a struct layout that matches the native side.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_AppendDataValues", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_AppendDataValues(ChannelHandle channel, ComplexSingle[] values, nuint numValues, int saveFile);

		/// <summary>
		/// Double-precision complex values for a single channel.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_AppendDataValues", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_AppendDataValues(ChannelHandle channel, ComplexDouble[] values, nuint numValues, int saveFile);

        /// <summary>
        /// First of the multi-channel append overloads. Channels are raw nint handles, not
        /// wrappers, so the caller must keep the owning objects alive for the whole call.
        /// numChannels sizes the channel array and numValues the flat values array, and dataLayout
        /// tells the native side how that flat array maps onto the channels.
        /// </summary>
        [DllImport("cvitdms.dll", EntryPoint = "TDMS_AppendDataValuesMultiChannel", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int TDMS_AppendDataValuesMultiChannel(nint[] channels, nuint numChannels, sbyte[] values, nuint numValues, TdmsDataLayout dataLayout, int saveFile);

        /// <summary>
        /// Unsigned 8-bit multi-channel variant. Every listed channel has to share this one element
        /// type, because only one values array is passed.
        /// </summary>
        [DllImport("cvitdms.dll", EntryPoint = "TDMS_AppendDataValuesMultiChannel", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int TDMS_AppendDataValuesMultiChannel(nint[] channels, nuint numChannels, byte[] values, nuint numValues, TdmsDataLayout dataLayout, int saveFile);

        [DllImport("cvitdms.dll", EntryPoint = "TDMS_AppendDataValuesMultiChannel", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int TDMS_AppendDataValuesMultiChannel(nint[] channels, nuint numChannels, short[] values, nuint numValues, TdmsDataLayout dataLayout, int saveFile);

        [DllImport("cvitdms.dll", EntryPoint = "TDMS_AppendDataValuesMultiChannel", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int TDMS_AppendDataValuesMultiChannel(nint[] channels, nuint numChannels, ushort[] values, nuint numValues, TdmsDataLayout dataLayout, int saveFile);

        [DllImport("cvitdms.dll", EntryPoint = "TDMS_AppendDataValuesMultiChannel", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int TDMS_AppendDataValuesMultiChannel(nint[] channels, nuint numChannels, int[] values, nuint numValues, TdmsDataLayout dataLayout, int saveFile);

        [DllImport("cvitdms.dll", EntryPoint = "TDMS_AppendDataValuesMultiChannel", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int TDMS_AppendDataValuesMultiChannel(nint[] channels, nuint numChannels, uint[] values, nuint numValues, TdmsDataLayout dataLayout, int saveFile);

        /// <summary>
        /// 64-bit signed multi-channel variant. As in the other overloads, the counts are passed
        /// apart from the arrays and are not checked against their lengths on the managed side.
        /// </summary>
        [DllImport("cvitdms.dll", EntryPoint = "TDMS_AppendDataValuesMultiChannel", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int TDMS_AppendDataValuesMultiChannel(nint[] channels, nuint numChannels, long[] values, nuint numValues, TdmsDataLayout dataLayout, int saveFile);

        [DllImport("cvitdms.dll", EntryPoint = "TDMS_AppendDataValuesMultiChannel", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int TDMS_AppendDataValuesMultiChannel(nint[] channels, nuint numChannels, ulong[] values, nuint numValues, TdmsDataLayout dataLayout, int saveFile);

        [DllImport("cvitdms.dll", EntryPoint = "TDMS_AppendDataValuesMultiChannel", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int TDMS_AppendDataValuesMultiChannel(nint[] channels, nuint numChannels, float[] values, nuint numValues, TdmsDataLayout dataLayout, int saveFile);

        /// <summary>
        /// Double-precision multi-channel variant.
        /// </summary>
        [DllImport("cvitdms.dll", EntryPoint = "TDMS_AppendDataValuesMultiChannel", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int TDMS_AppendDataValuesMultiChannel(nint[] channels, nuint numChannels, double[] values, nuint numValues, TdmsDataLayout dataLayout, int saveFile);

        /// <summary>
        /// Multi-channel string data through the Utf8 export. Both the channel handles and the
        /// values are arrays of native pointers, and each must stay valid until the call returns.
        /// </summary>
        [DllImport("cvitdms.dll", EntryPoint = "TDMS_AppendDataValuesMultiChannelUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern int TDMS_AppendDataValuesMultiChannelUtf8(nint[] channels, nuint numChannels, nint[] values, nuint numValues, TdmsDataLayout dataLayout, int saveFile);

        /// <summary>
        /// Timestamp multi-channel variant. It uses the same struct layout rule as the
        /// single-channel overload.
        /// </summary>
        [DllImport("cvitdms.dll", EntryPoint = "TDMS_AppendDataValuesMultiChannel", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int TDMS_AppendDataValuesMultiChannel(nint[] channels, nuint numChannels, TdmsTimestamp[] values, nuint numValues, TdmsDataLayout dataLayout, int saveFile);

        [DllImport("cvitdms.dll", EntryPoint = "TDMS_AppendDataValuesMultiChannel", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int TDMS_AppendDataValuesMultiChannel(nint[] channels, nuint numChannels, ComplexSingle[] values, nuint numValues, TdmsDataLayout dataLayout, int saveFile);

        /// <summary>
        /// Double-complex multi-channel variant, the last of the multi-channel set.
        /// </summary>
        [DllImport("cvitdms.dll", EntryPoint = "TDMS_AppendDataValuesMultiChannel", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int TDMS_AppendDataValuesMultiChannel(nint[] channels, nuint numChannels, ComplexDouble[] values, nuint numValues, TdmsDataLayout dataLayout, int saveFile);

		/// <summary>
		/// Returns the group count through the out parameter. It is the first step of a two-call
		/// pattern: the count sizes the nint array for the next call.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetNumChannelGroups", CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_GetNumChannelGroups(TdmsFileHandle file, out uint numGroups);

		/// <summary>
		/// Fills a caller-supplied array with raw group handles. numGroups gives the usable length,
		/// so the array must hold at least that many elements.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelGroups", CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_GetChannelGroups(TdmsFileHandle file, nint[] groups, nuint numGroups);

		/// <summary>
		/// Returns the channel count of a group. It sizes the array passed to the next call in the
		/// same way as the group count above.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetNumChannels", CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_GetNumChannels(ChannelGroup channelGroup, out uint numChannels);

		/// <summary>
		/// Fills a caller-supplied array with raw channel handles, up to numChannels entries.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannels", CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_GetChannels(ChannelGroup channelGroup, nint[] channels, nuint numChannels);

		/// <summary>
		/// Returns the channel's value count as a ulong. This is wider than the nuint counts the
		/// read calls accept, so a very large count on a 32-bit process cannot be read in a single
		/// call.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetNumDataValues", CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_GetNumDataValues(ChannelHandle channel, out ulong numValues);

		/// <summary>
		/// First of the read overloads. It copies numValues values starting at firstIndex into the
		/// array. The array must hold at least numValues elements, and its element type must match
		/// the channel's data type.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetDataValuesEx", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_GetDataValuesEx(ChannelHandle channel, ulong firstIndex, nuint numValues, sbyte[] values);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetDataValuesEx", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_GetDataValuesEx(ChannelHandle channel, ulong firstIndex, nuint numValues, byte[] values);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetDataValuesEx", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_GetDataValuesEx(ChannelHandle channel, ulong firstIndex, nuint numValues, short[] values);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetDataValuesEx", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_GetDataValuesEx(ChannelHandle channel, ulong firstIndex, nuint numValues, ushort[] values);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetDataValuesEx", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_GetDataValuesEx(ChannelHandle channel, ulong firstIndex, nuint numValues, int[] values);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetDataValuesEx", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_GetDataValuesEx(ChannelHandle channel, ulong firstIndex, nuint numValues, uint[] values);

		/// <summary>
		/// 64-bit signed read variant, with the same index and count rules as the other read
		/// overloads.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetDataValuesEx", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_GetDataValuesEx(ChannelHandle channel, ulong firstIndex, nuint numValues, long[] values);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetDataValuesEx", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_GetDataValuesEx(ChannelHandle channel, ulong firstIndex, nuint numValues, ulong[] values);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetDataValuesEx", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_GetDataValuesEx(ChannelHandle channel, ulong firstIndex, nuint numValues, float[] values);

		/// <summary>
		/// Double-precision read variant.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetDataValuesEx", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_GetDataValuesEx(ChannelHandle channel, ulong firstIndex, nuint numValues, double[] values);

		/// <summary>
		/// Reads string data through the Utf8 export into an array of native pointers. What those
		/// pointers refer to, and how long it stays valid, is decided by the native side.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetDataValuesExUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetDataValuesExUtf8(ChannelHandle channel, ulong firstIndex, nuint numValues, nint[] values);

		/// <summary>
		/// Binds the same read export with a raw buffer address instead of an array. The caller
		/// must supply memory large enough for numValues elements of the channel's type, for
		/// example unmanaged or pinned memory.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetDataValuesEx", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetDataValuesEx(ChannelHandle channel, ulong firstIndex, nuint numValues, nint buffer);

		/// <summary>
		/// Returns the channel's data type through the out parameter. Callers can use it to choose
		/// the matching append or read overload.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetDataType", CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_GetDataType(ChannelHandle channel, out TdmsDataType dataType);

		/// <summary>
		/// First of the variadic file-property setters. The params keyword lets a caller pass one
		/// value directly: passing 5 as the last argument of the int overload builds a one-element
		/// array. The property data type argument has to agree with the element type of the
		/// overload chosen.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetFilePropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetFilePropertyUtf8V(TdmsFileHandle file, byte[] propertyName, TdmsPropertyDataType dataType, params sbyte[] value);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetFilePropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetFilePropertyUtf8V(TdmsFileHandle file, byte[] propertyName, TdmsPropertyDataType dataType, params byte[] value);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetFilePropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetFilePropertyUtf8V(TdmsFileHandle file, byte[] propertyName, TdmsPropertyDataType dataType, params short[] value);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetFilePropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetFilePropertyUtf8V(TdmsFileHandle file, byte[] propertyName, TdmsPropertyDataType dataType, params ushort[] value);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetFilePropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetFilePropertyUtf8V(TdmsFileHandle file, byte[] propertyName, TdmsPropertyDataType dataType, params int[] value);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetFilePropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetFilePropertyUtf8V(TdmsFileHandle file, byte[] propertyName, TdmsPropertyDataType dataType, params uint[] value);

		/// <summary>
		/// 64-bit signed variant of the file-property setter.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetFilePropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetFilePropertyUtf8V(TdmsFileHandle file, byte[] propertyName, TdmsPropertyDataType dataType, params long[] value);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetFilePropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetFilePropertyUtf8V(TdmsFileHandle file, byte[] propertyName, TdmsPropertyDataType dataType, params ulong[] value);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetFilePropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetFilePropertyUtf8V(TdmsFileHandle file, byte[] propertyName, TdmsPropertyDataType dataType, params float[] value);

		/// <summary>
		/// Double-precision variant of the file-property setter.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetFilePropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetFilePropertyUtf8V(TdmsFileHandle file, byte[] propertyName, TdmsPropertyDataType dataType, params double[] value);

		/// <summary>
		/// Sets a file property from a byte array through the non-variadic export. It is declared
		/// with the Cdecl calling convention, unlike the StdCall setters around it.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetFilePropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetFilePropertyUtf8(TdmsFileHandle file, byte[] propertyName, TdmsPropertyDataType dataType, byte[] value);

		/// <summary>
		/// Private 32-bit path for timestamp file properties. The array is passed by value, and
		/// only the SetFileProperty wrapper below calls it.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetFilePropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		private static extern int TDMS_SetFilePropertyUtf8V2(TdmsFileHandle file, byte[] propertyName, TdmsPropertyDataType dataType, params TdmsTimestamp[] value);

		/// <summary>
		/// Private 64-bit path to the same native export. Because the array is passed by ref, the
		/// native side receives one more level of indirection than in the 32-bit declaration.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetFilePropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		private static extern int TDMS_SetFilePropertyUtf8V4(TdmsFileHandle file, byte[] propertyName, TdmsPropertyDataType dataType, ref TdmsTimestamp[] value);

        /// <summary>
        /// Single-precision complex file properties have no 32/64-bit split here. This overload
        /// passes a plain array on both widths and is called directly, not through a wrapper.
        /// </summary>
        [DllImport("cvitdms.dll", EntryPoint = "TDMS_SetFilePropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern int TDMS_SetFilePropertyUtf8V(TdmsFileHandle file, byte[] propertyName, TdmsPropertyDataType dataType, params ComplexSingle[] value);

		/// <summary>
		/// Public 32-bit declaration for double-complex file properties. The SetFileProperty
		/// wrapper chooses between it and the ref declaration that follows.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetFilePropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetFilePropertyUtf8V3(TdmsFileHandle file, byte[] propertyName, TdmsPropertyDataType dataType, params ComplexDouble[] value);

		/// <summary>
		/// 64-bit declaration that passes the double-complex array by ref. It must only be reached
		/// when pointers are 8 bytes, which the wrapper ensures.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetFilePropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetFilePropertyUtf8V5(TdmsFileHandle file, byte[] propertyName, TdmsPropertyDataType dataType, ref ComplexDouble[] value);

		/// <summary>
		/// First of the file-property getters. Each one writes a single scalar through the out
		/// parameter, and valueSize describes the caller's storage for the native side.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetFilePropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetFilePropertyUtf8(TdmsFileHandle file, byte[] propertyName, out sbyte value, nuint valueSize);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetFilePropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetFilePropertyUtf8(TdmsFileHandle file, byte[] propertyName, out byte value, nuint valueSize);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetFilePropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetFilePropertyUtf8(TdmsFileHandle file, byte[] propertyName, out short value, nuint valueSize);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetFilePropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetFilePropertyUtf8(TdmsFileHandle file, byte[] propertyName, out ushort value, nuint valueSize);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetFilePropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetFilePropertyUtf8(TdmsFileHandle file, byte[] propertyName, out int value, nuint valueSize);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetFilePropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetFilePropertyUtf8(TdmsFileHandle file, byte[] propertyName, out uint value, nuint valueSize);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetFilePropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetFilePropertyUtf8(TdmsFileHandle file, byte[] propertyName, out long value, nuint valueSize);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetFilePropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetFilePropertyUtf8(TdmsFileHandle file, byte[] propertyName, out ulong value, nuint valueSize);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetFilePropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetFilePropertyUtf8(TdmsFileHandle file, byte[] propertyName, out float value, nuint valueSize);

		/// <summary>
		/// Double-precision variant of the file-property getter.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetFilePropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetFilePropertyUtf8(TdmsFileHandle file, byte[] propertyName, out double value, nuint valueSize);

		/// <summary>
		/// Reads a string property into a caller-sized byte buffer. The string-length call below
		/// can be used to size the buffer before this call.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetFilePropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetFilePropertyUtf8(TdmsFileHandle file, byte[] propertyName, byte[] value, nuint valueSize);

		/// <summary>
		/// Reads a timestamp property straight into the struct.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetFilePropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetFilePropertyUtf8(TdmsFileHandle file, byte[] propertyName, out TdmsTimestamp value, nuint valueSize);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetFilePropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetFilePropertyUtf8(TdmsFileHandle file, byte[] propertyName, out ComplexSingle value, nuint valueSize);

		/// <summary>
		/// Reads a double-complex property straight into the struct.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetFilePropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetFilePropertyUtf8(TdmsFileHandle file, byte[] propertyName, out ComplexDouble value, nuint valueSize);

		/// <summary>
		/// Fills three parallel arrays: name pointers, data types and value pointers. Each array
		/// needs at least numProperties elements, and that count can come from
		/// TDMS_GetNumFileProperties.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetAllFilePropertiesInternalUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetAllFilePropertiesInternalUtf8(TdmsFileHandle file, nuint numProperties, nint[] propertyNames, TdmsPropertyDataType[] dataTypes, nint[] values);

		/// <summary>
		/// Uses the same parallel-array shape as the previous declaration but binds a different
		/// export. The same sizing rule applies.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetFilePropertiesInternalUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetFilePropertiesInternalUtf8(TdmsFileHandle file, nuint numProperties, nint[] propertyNames, TdmsPropertyDataType[] dataTypes, nint[] values);

		/// <summary>
		/// Writes the length of a string property into the ref parameter. That length can size the
		/// byte buffer given to the string getter.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetFileStringPropertyLengthUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetFileStringPropertyLengthUtf8(TdmsFileHandle file, byte[] propertyName, ref uint length);

		/// <summary>
		/// Reports whether a property exists as an int flag through the ref parameter, so callers
		/// can check before reading.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_FilePropertyExistsUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_FilePropertyExistsUtf8(TdmsFileHandle file, byte[] propertyName, ref int exists);

		/// <summary>
		/// Returns the number of file properties through the ref parameter. It sizes the parallel
		/// arrays used by the bulk getters.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetNumFileProperties", CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_GetNumFileProperties(TdmsFileHandle file, ref uint numProperties);

		/// <summary>
		/// Returns the stored data type of a property, so the caller can pick the matching getter
		/// overload.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetFilePropertyTypeUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetFilePropertyTypeUtf8(TdmsFileHandle file, byte[] propertyName, out TdmsPropertyDataType dataType);

		/// <summary>
		/// First of the group-property setters. They repeat the file-property pattern, including
		/// params for single values, but take a group handle.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetChannelGroupPropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetChannelGroupPropertyUtf8V(ChannelGroup channelGroup, byte[] propertyName, TdmsPropertyDataType dataType, params sbyte[] value);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetChannelGroupPropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetChannelGroupPropertyUtf8V(ChannelGroup channelGroup, byte[] propertyName, TdmsPropertyDataType dataType, params byte[] value);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetChannelGroupPropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetChannelGroupPropertyUtf8V(ChannelGroup channelGroup, byte[] propertyName, TdmsPropertyDataType dataType, params short[] value);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetChannelGroupPropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetChannelGroupPropertyUtf8V(ChannelGroup channelGroup, byte[] propertyName, TdmsPropertyDataType dataType, params ushort[] value);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetChannelGroupPropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetChannelGroupPropertyUtf8V(ChannelGroup channelGroup, byte[] propertyName, TdmsPropertyDataType dataType, params int[] value);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetChannelGroupPropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetChannelGroupPropertyUtf8V(ChannelGroup channelGroup, byte[] propertyName, TdmsPropertyDataType dataType, params uint[] value);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetChannelGroupPropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetChannelGroupPropertyUtf8V(ChannelGroup channelGroup, byte[] propertyName, TdmsPropertyDataType dataType, params long[] value);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetChannelGroupPropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetChannelGroupPropertyUtf8V(ChannelGroup channelGroup, byte[] propertyName, TdmsPropertyDataType dataType, params ulong[] value);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetChannelGroupPropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetChannelGroupPropertyUtf8V(ChannelGroup channelGroup, byte[] propertyName, TdmsPropertyDataType dataType, params float[] value);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetChannelGroupPropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetChannelGroupPropertyUtf8V(ChannelGroup channelGroup, byte[] propertyName, TdmsPropertyDataType dataType, params double[] value);

		/// <summary>
		/// Sets a group property from a byte array through a Cdecl export, matching the file-level
		/// byte-array setter.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetChannelGroupPropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetChannelGroupPropertyUtf8(ChannelGroup channelGroup, byte[] propertyName, TdmsPropertyDataType dataType, byte[] value);

		/// <summary>
		/// 32-bit by-value timestamp declaration for groups. Unlike the file version it is public,
		/// so a direct caller must check the pointer width that SetChannelGroupProperty checks.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetChannelGroupPropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetChannelGroupPropertyUtf8V2(ChannelGroup channelGroup, byte[] propertyName, TdmsPropertyDataType dataType, params TdmsTimestamp[] value);

		/// <summary>
		/// 64-bit by-ref timestamp declaration for groups. It is only valid where pointers are 8
		/// bytes.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetChannelGroupPropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetChannelGroupPropertyUtf8V4(ChannelGroup channelGroup, byte[] propertyName, TdmsPropertyDataType dataType, ref TdmsTimestamp[] value);

        /// <summary>
        /// Single-precision complex group properties pass a plain array with no width split.
        /// </summary>
        [DllImport("cvitdms.dll", EntryPoint = "TDMS_SetChannelGroupPropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern int TDMS_SetChannelGroupPropertyUtf8V(ChannelGroup channelGroup, byte[] propertyName, TdmsPropertyDataType dataType, params ComplexSingle[] value);

		/// <summary>
		/// 32-bit by-value double-complex declaration for groups, chosen by
		/// SetChannelGroupProperty.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetChannelGroupPropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetChannelGroupPropertyUtf8V3(ChannelGroup channelGroup, byte[] propertyName, TdmsPropertyDataType dataType, params ComplexDouble[] value);

		/// <summary>
		/// 64-bit by-ref double-complex declaration for groups.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetChannelGroupPropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetChannelGroupPropertyUtf8V5(ChannelGroup channelGroup, byte[] propertyName, TdmsPropertyDataType dataType, ref ComplexDouble[] value);

		/// <summary>
		/// First of the group-property getters. Each writes a scalar through the out parameter,
		/// sized by valueSize.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelGroupPropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelGroupPropertyUtf8(ChannelGroup channelGroup, byte[] propertyName, out sbyte value, nuint valueSize);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelGroupPropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelGroupPropertyUtf8(ChannelGroup channelGroup, byte[] propertyName, out byte value, nuint valueSize);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelGroupPropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelGroupPropertyUtf8(ChannelGroup channelGroup, byte[] propertyName, out short value, nuint valueSize);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelGroupPropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelGroupPropertyUtf8(ChannelGroup channelGroup, byte[] propertyName, out ushort value, nuint valueSize);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelGroupPropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelGroupPropertyUtf8(ChannelGroup channelGroup, byte[] propertyName, out int value, nuint valueSize);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelGroupPropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelGroupPropertyUtf8(ChannelGroup channelGroup, byte[] propertyName, out uint value, nuint valueSize);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelGroupPropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelGroupPropertyUtf8(ChannelGroup channelGroup, byte[] propertyName, out long value, nuint valueSize);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelGroupPropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelGroupPropertyUtf8(ChannelGroup channelGroup, byte[] propertyName, out ulong value, nuint valueSize);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelGroupPropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelGroupPropertyUtf8(ChannelGroup channelGroup, byte[] propertyName, out float value, nuint valueSize);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelGroupPropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelGroupPropertyUtf8(ChannelGroup channelGroup, byte[] propertyName, out double value, nuint valueSize);

		/// <summary>
		/// Reads a group string property into a caller-sized byte buffer. The group string-length
		/// call can size the buffer.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelGroupPropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelGroupPropertyUtf8(ChannelGroup channelGroup, byte[] propertyName, byte[] value, nuint valueSize);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelGroupPropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelGroupPropertyUtf8(ChannelGroup channelGroup, byte[] propertyName, out TdmsTimestamp value, nuint valueSize);

		/// <summary>
		/// Bulk group-property read into three parallel arrays, each of at least numProperties
		/// elements.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetAllChannelGroupPropertiesInternalUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetAllChannelGroupPropertiesInternalUtf8(ChannelGroup channelGroup, nuint numProperties, nint[] propertyNames, TdmsPropertyDataType[] dataTypes, nint[] values);

		/// <summary>
		/// Parallel-array group read through a second export, with the same sizing rule as the
		/// previous declaration.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelGroupPropertiesInternalUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelGroupPropertiesInternalUtf8(ChannelGroup channelGroup, nuint numProperties, nint[] propertyNames, TdmsPropertyDataType[] dataTypes, nint[] values);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelGroupPropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelGroupPropertyUtf8(ChannelGroup channelGroup, byte[] propertyName, out ComplexSingle value, nuint valueSize);

		/// <summary>
		/// Reads a double-complex group property into the struct. It sits after the bulk getters
		/// but belongs to the scalar getter set.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelGroupPropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelGroupPropertyUtf8(ChannelGroup channelGroup, byte[] propertyName, out ComplexDouble value, nuint valueSize);

		/// <summary>
		/// Writes the byte length needed for a group string property into the ref parameter.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelGroupStringPropertyLengthUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelGroupStringPropertyLengthUtf8(ChannelGroup channelGroup, byte[] propertyName, ref uint length);

		/// <summary>
		/// Reports as an int flag whether the named group property exists.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_ChannelGroupPropertyExistsUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_ChannelGroupPropertyExistsUtf8(ChannelGroup channelGroup, byte[] propertyName, ref int exists);

		/// <summary>
		/// Returns the group's property count, which sizes the name array in the next call.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetNumChannelGroupProperties", CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_GetNumChannelGroupProperties(ChannelGroup channelGroup, ref uint numProperties);

		/// <summary>
		/// Fills up to numNames native pointers with property names. The array must hold at least
		/// that many entries.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelGroupPropertyNames", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelGroupPropertyNames(ChannelGroup channelGroup, nint[] propertyNames, nuint numNames);

		/// <summary>
		/// Returns the stored type of a group property.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelGroupPropertyTypeUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelGroupPropertyTypeUtf8(ChannelGroup channelGroup, byte[] propertyName, out TdmsPropertyDataType dataType);

		/// <summary>
		/// First of the channel-property setters. They follow the file and group pattern for a
		/// channel handle, and params turns a single value into a one-element array.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetChannelPropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetChannelPropertyUtf8V(ChannelHandle channel, byte[] propertyName, TdmsPropertyDataType dataType, params sbyte[] value);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetChannelPropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetChannelPropertyUtf8V(ChannelHandle channel, byte[] propertyName, TdmsPropertyDataType dataType, params byte[] value);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetChannelPropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetChannelPropertyUtf8V(ChannelHandle channel, byte[] propertyName, TdmsPropertyDataType dataType, params short[] value);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetChannelPropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetChannelPropertyUtf8V(ChannelHandle channel, byte[] propertyName, TdmsPropertyDataType dataType, params ushort[] value);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetChannelPropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetChannelPropertyUtf8V(ChannelHandle channel, byte[] propertyName, TdmsPropertyDataType dataType, params int[] value);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetChannelPropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetChannelPropertyUtf8V(ChannelHandle channel, byte[] propertyName, TdmsPropertyDataType dataType, params uint[] value);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetChannelPropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetChannelPropertyUtf8V(ChannelHandle channel, byte[] propertyName, TdmsPropertyDataType dataType, params long[] value);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetChannelPropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetChannelPropertyUtf8V(ChannelHandle channel, byte[] propertyName, TdmsPropertyDataType dataType, params ulong[] value);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetChannelPropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetChannelPropertyUtf8V(ChannelHandle channel, byte[] propertyName, TdmsPropertyDataType dataType, params float[] value);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetChannelPropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetChannelPropertyUtf8V(ChannelHandle channel, byte[] propertyName, TdmsPropertyDataType dataType, params double[] value);

		/// <summary>
		/// Sets a channel property from a byte array through a Cdecl export, matching the other
		/// levels.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetChannelPropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetChannelPropertyUtf8(ChannelHandle channel, byte[] propertyName, TdmsPropertyDataType dataType, byte[] value);

		/// <summary>
		/// Public 32-bit by-value timestamp declaration for channels. SetChannelProperty chooses it
		/// when pointers are 4 bytes.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetChannelPropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetChannelPropertyUtf8V2(ChannelHandle channel, byte[] propertyName, TdmsPropertyDataType dataType, params TdmsTimestamp[] value);

		/// <summary>
		/// 64-bit by-ref timestamp declaration for channels.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetChannelPropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetChannelPropertyUtf8V4(ChannelHandle channel, byte[] propertyName, TdmsPropertyDataType dataType, ref TdmsTimestamp[] value);

        /// <summary>
        /// Single-precision complex channel properties pass a plain array with no width split.
        /// </summary>
        [DllImport("cvitdms.dll", EntryPoint = "TDMS_SetChannelPropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
        public static extern int TDMS_SetChannelPropertyUtf8V(ChannelHandle channel, byte[] propertyName, TdmsPropertyDataType dataType, params ComplexSingle[] value);

		/// <summary>
		/// 32-bit by-value double-complex declaration for channels.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetChannelPropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetChannelPropertyUtf8V3(ChannelHandle channel, byte[] propertyName, TdmsPropertyDataType dataType, params ComplexDouble[] value);

		/// <summary>
		/// 64-bit by-ref double-complex declaration for channels.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_SetChannelPropertyUtf8V", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_SetChannelPropertyUtf8V5(ChannelHandle channel, byte[] propertyName, TdmsPropertyDataType dataType, ref ComplexDouble[] value);

		/// <summary>
		/// First of the channel-property getters. Each writes a scalar through the out parameter,
		/// and valueSize describes the storage.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelPropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelPropertyUtf8(ChannelHandle channel, byte[] propertyName, out sbyte value, nuint valueSize);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelPropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelPropertyUtf8(ChannelHandle channel, byte[] propertyName, out byte value, nuint valueSize);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelPropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelPropertyUtf8(ChannelHandle channel, byte[] propertyName, out short value, nuint valueSize);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelPropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelPropertyUtf8(ChannelHandle channel, byte[] propertyName, out ushort value, nuint valueSize);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelPropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelPropertyUtf8(ChannelHandle channel, byte[] propertyName, out int value, nuint valueSize);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelPropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelPropertyUtf8(ChannelHandle channel, byte[] propertyName, out uint value, nuint valueSize);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelPropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelPropertyUtf8(ChannelHandle channel, byte[] propertyName, out long value, nuint valueSize);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelPropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelPropertyUtf8(ChannelHandle channel, byte[] propertyName, out ulong value, nuint valueSize);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelPropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelPropertyUtf8(ChannelHandle channel, byte[] propertyName, out float value, nuint valueSize);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelPropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelPropertyUtf8(ChannelHandle channel, byte[] propertyName, out double value, nuint valueSize);

		/// <summary>
		/// Reads a channel string property into a caller-sized byte buffer.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelPropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelPropertyUtf8(ChannelHandle channel, byte[] propertyName, byte[] value, nuint valueSize);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelPropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelPropertyUtf8(ChannelHandle channel, byte[] propertyName, out TdmsTimestamp value, nuint valueSize);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelPropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelPropertyUtf8(ChannelHandle channel, byte[] propertyName, out ComplexSingle value, nuint valueSize);

		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelPropertyUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelPropertyUtf8(ChannelHandle channel, byte[] propertyName, out ComplexDouble value, nuint valueSize);

		/// <summary>
		/// Writes the byte length of a channel string property into the ref parameter.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelStringPropertyLengthUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelStringPropertyLengthUtf8(ChannelHandle channel, byte[] propertyName, ref uint length);

		/// <summary>
		/// Reports as an int flag whether the named channel property exists.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_ChannelPropertyExistsUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_ChannelPropertyExistsUtf8(ChannelHandle channel, byte[] propertyName, ref int exists);

		/// <summary>
		/// Returns the channel's property count, which sizes the arrays for the bulk channel
		/// getters.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetNumChannelProperties", CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_GetNumChannelProperties(ChannelHandle channel, ref uint numProperties);

		/// <summary>
		/// Returns the stored type of a channel property.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelPropertyTypeUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelPropertyTypeUtf8(ChannelHandle channel, byte[] propertyName, out TdmsPropertyDataType dataType);

		/// <summary>
		/// Bulk channel-property read into three parallel arrays, each of at least numProperties
		/// elements.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetAllChannelPropertiesInternalUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetAllChannelPropertiesInternalUtf8(ChannelHandle channel, nuint numProperties, nint[] propertyNames, TdmsPropertyDataType[] dataTypes, nint[] values);

		/// <summary>
		/// Parallel-array channel read through a second export, with the same sizing rule.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetChannelPropertiesInternalUtf8", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern int TDMS_GetChannelPropertiesInternalUtf8(ChannelHandle channel, nuint numProperties, nint[] propertyNames, TdmsPropertyDataType[] dataTypes, nint[] values);

		/// <summary>
		/// Maps a type code to a second code plus an int of flags, both through out parameters. The
		/// meaning of the codes is defined on the native side.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_ConvertToFullType", CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_ConvertToFullType(uint type, out uint fullType, out int flags);

		/// <summary>
		/// Returns a native pointer rather than a managed string, so the caller has to read the
		/// text from that address itself.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetLibraryErrorDescription", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern nint TDMS_GetLibraryErrorDescription(int errorCode);

		/// <summary>
		/// Hands a native pointer back to the library's own release routine. It returns nothing, so
		/// it reports no status.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_FreeMemory", ExactSpelling = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
		public static extern void TDMS_FreeMemory(nint memory);

		/// <summary>
		/// Reports the installed library's four version components. The static constructor calls it
		/// before any other member of this class can run.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetLibraryVersion", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_GetLibraryVersion(out uint major, out uint minor, out uint build, out uint revision);

		/// <summary>
		/// Returns the byte size of one element of a data type through the out parameter, as a
		/// native-sized unsigned integer.
		/// </summary>
		[DllImport("cvitdms.dll", EntryPoint = "TDMS_GetDataTypeSize", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		public static extern int TDMS_GetDataTypeSize(TdmsDataType dataType, out nuint size);

		/// <summary>
		/// Runs once, on first use of any member. Any exception thrown here, including a missing
		/// library or the version check failing, reaches callers wrapped in a
		/// TypeInitializationException, and the class stays unusable for the rest of the process.
		/// </summary>
		static TdmsNativeMethods()
		{
			// Is64Bit must be set before anything else. The property wrappers read it to choose
			// between by-value and by-ref declarations.
			Is64Bit = IntPtr.Size == 8;
			// Calls into the native library during type initialization, so the version requirement
			// is enforced before any other import is used.
			CheckLibraryVersion();
		}

		private static void CheckLibraryVersion()
		{
			// Builds the minimum acceptable version from the four components of
			// TdmsLibraryVersion.
			Version requiredVersion = new Version(TdmsLibraryVersion.Major, TdmsLibraryVersion.Minor, TdmsLibraryVersion.Build, TdmsLibraryVersion.Revision);
			uint major;
			uint minor;
			uint build;
			uint revision;
			// Fills the four components from the native library.
			int status = TDMS_GetLibraryVersion(out major, out minor, out build, out revision);
			// The uint components are cast to int. In an unchecked context a value above
			// int.MaxValue wraps to a negative number, and the Version constructor throws
			// ArgumentOutOfRangeException for negative components.
			Version foundVersion = new Version((int)major, (int)minor, (int)build, (int)revision);
			if (foundVersion.CompareTo(requiredVersion) < 0)
			{
				// The message names the library and shows both the found and the expected
				// versions. The exception comes from ExceptionBuilderBase.DllNotFound and is
				// thrown from the static constructor.
				throw ExceptionBuilderBase.DllNotFound(string.Format("Required version of \"{0}\" not found on the system.\n\tFound: {1}\n\tExpected: {2} or newer.", "cvitdms.dll", foundVersion, requiredVersion));
			}
		}

		/// <summary>
		/// Sets a timestamp file property by choosing the native declaration that matches the
		/// pointer width. Callers should use this rather than the width-specific declarations,
		/// which are private for file timestamps.
		/// </summary>
		public static int SetFileProperty(TdmsFileHandle file, byte[] propertyName, TdmsPropertyDataType dataType, params TdmsTimestamp[] value)
		{
			// With 4-byte pointers the array goes through the by-value declaration.
			if (!Is64Bit)
			{
				return TDMS_SetFilePropertyUtf8V2(file, propertyName, dataType, value);
			}
			// With 8-byte pointers the same export is reached through the by-ref declaration, so
			// the array arrives with one more level of indirection.
			return TDMS_SetFilePropertyUtf8V4(file, propertyName, dataType, ref value);
		}

		/// <summary>
		/// Applies the same width test to double-complex file properties, using the public V3 and
		/// V5 declarations.
		/// </summary>
		public static int SetFileProperty(TdmsFileHandle file, byte[] propertyName, TdmsPropertyDataType dataType, params ComplexDouble[] value)
		{
			if (!Is64Bit)
			{
				return TDMS_SetFilePropertyUtf8V3(file, propertyName, dataType, value);
			}
			return TDMS_SetFilePropertyUtf8V5(file, propertyName, dataType, ref value);
		}

		/// <summary>
		/// Group-level counterpart of the timestamp wrapper. It picks V2 on 32-bit and V4 on
		/// 64-bit.
		/// </summary>
		public static int SetChannelGroupProperty(ChannelGroup channelGroup, byte[] propertyName, TdmsPropertyDataType dataType, params TdmsTimestamp[] value)
		{
			if (!Is64Bit)
			{
				return TDMS_SetChannelGroupPropertyUtf8V2(channelGroup, propertyName, dataType, value);
			}
			return TDMS_SetChannelGroupPropertyUtf8V4(channelGroup, propertyName, dataType, ref value);
		}

		/// <summary>
		/// Group-level double-complex wrapper. It picks V3 by value on 32-bit and V5 by ref on
		/// 64-bit.
		/// </summary>
		public static int SetChannelGroupProperty(ChannelGroup channelGroup, byte[] propertyName, TdmsPropertyDataType dataType, params ComplexDouble[] value)
		{
			if (!Is64Bit)
			{
				return TDMS_SetChannelGroupPropertyUtf8V3(channelGroup, propertyName, dataType, value);
			}
			return TDMS_SetChannelGroupPropertyUtf8V5(channelGroup, propertyName, dataType, ref value);
		}

		/// <summary>
		/// Channel-level timestamp wrapper, using the same Is64Bit test as the file and group
		/// versions.
		/// </summary>
		public static int SetChannelProperty(ChannelHandle channel, byte[] propertyName, TdmsPropertyDataType dataType, params TdmsTimestamp[] value)
		{
			if (!Is64Bit)
			{
				return TDMS_SetChannelPropertyUtf8V2(channel, propertyName, dataType, value);
			}
			return TDMS_SetChannelPropertyUtf8V4(channel, propertyName, dataType, ref value);
		}

		/// <summary>
		/// Channel-level double-complex wrapper. Together with the other five wrappers it gives one
		/// entry per level and type that hides the pointer-width choice.
		/// </summary>
		public static int SetChannelProperty(ChannelHandle channel, byte[] propertyName, TdmsPropertyDataType dataType, params ComplexDouble[] value)
		{
			if (!Is64Bit)
			{
				return TDMS_SetChannelPropertyUtf8V3(channel, propertyName, dataType, value);
			}
			return TDMS_SetChannelPropertyUtf8V5(channel, propertyName, dataType, ref value);
		}
	}
}
