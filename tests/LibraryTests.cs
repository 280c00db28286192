/*
 * Checks four things about the native TDMS library. Native failures must surface as
 * ExternalException with a negative code and a message that starts with the library's own
 * description of that code. The full-type conversion helpers must report whether a type is
 * floating point. The loaded library must be at least the required version. The licence provider
 * must refuse to be constructed.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Xunit;

namespace NationalInstruments.Tdms.Internal.Tests
{
	public class LibraryTests
	{
		[Fact]
		public void NativeFailuresThrowWithTheLibrarysDescriptionAndCode()
		{
			using var folder = new TempFolder();
			string path = folder.File("errors.tdms");
			// The writable handle is scoped so that the file is closed before it is reopened
			// read-only for the last check.
			using (TdmsFileHandle file = TdmsFileOperations.CreateFile(path, new TdmsFileOptions(), null, null, null, null))
			{
				ChannelGroup group = TdmsFileOperations.AddChannelGroup(file, "group", null);
				ChannelHandle[] channels = { ChannelOperations.AddChannel(group, TdmsDataType.Int16, "a", null, null), ChannelOperations.AddChannel(group, TdmsDataType.Int16, "b", null, null) };
				TdmsChannelAccess.AppendInt16Values(channels[0], new short[] { 1, 2 }, true);

				// An empty channel name must be rejected by the native layer.
				AssertNativeError(() => ChannelOperations.AddChannel(group, TdmsDataType.Double, "", null, null));
				// Asks for two values starting at index 1 of a channel that holds only two values.
				AssertNativeError(() => TdmsChannelAccess.GetInt16Values(channels[0], 1, 2, out short[] _));
				// Three interleaved values cannot be split evenly across two channels.
				AssertNativeError(() => ChannelOperations.AppendDataValues(channels, new short[] { 1, 2, 3 }, TdmsDataLayout.Interleaved, false));
			}
			using TdmsFileHandle readOnly = TdmsFileOperations.OpenFile(path, TempFolder.ReadOnly());
			AssertNativeError(() => TdmsFileOperations.SetFileProperty(readOnly, "author", "someone"));
		}

		private static void AssertNativeError(Action call)
		{
			ExternalException error = Assert.Throws<ExternalException>(call);
			Assert.True(error.ErrorCode < 0);
			// The description is looked up by error code and decoded from a UTF-8 native string,
			// so the check does not depend on how the exception builds its message.
			string description = Marshal.PtrToStringUTF8(TdmsNativeMethods.TDMS_GetLibraryErrorDescription(error.ErrorCode));
			Assert.False(string.IsNullOrEmpty(description));
			Assert.StartsWith(description, error.Message);
		}

		[Fact]
		public void FullSizeTypesCarryTheValueSizeAndTellFloatingPoint()
		{
			// The returned bool is false here and true for Float and ComplexDouble below, matching
			// whether the type is floating point.
			Assert.False(TdmsChannelAccess.ConvertToFullDataType(TdmsDataType.Int32, out TdmsDataType int32));
			Assert.Equal((TdmsDataType)0x040003, int32);
			Assert.True(TdmsChannelAccess.ConvertToFullPropertyDataType(TdmsPropertyDataType.Float, out TdmsPropertyDataType single));
			Assert.Equal((TdmsPropertyDataType)0x040009, single);
			Assert.True(TdmsChannelAccess.ConvertToFullDataType(TdmsDataType.ComplexDouble, out TdmsDataType complex));
			Assert.Equal(TdmsDataType.ComplexDouble, complex);
			// Void has no full form, so the conversion fails natively.
			Assert.Throws<ExternalException>(() => TdmsChannelAccess.ConvertToFullDataType(TdmsDataType.Void, out TdmsDataType _));
		}

		[Fact]
		public void TheInstalledLibraryIsNotOlderThanRequired()
		{
			// Forces TdmsNativeMethods' static constructor to run before the first native call, so
			// any setup it does is finished before the version query.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TdmsNativeMethods).TypeHandle);
			TdmsNativeMethods.TDMS_GetLibraryVersion(out uint major, out uint minor, out uint build, out uint revision);
			Version required = new Version(TdmsLibraryVersion.Major, TdmsLibraryVersion.Minor, TdmsLibraryVersion.Build, TdmsLibraryVersion.Revision);
			Assert.True(new Version((int)major, (int)minor, (int)build, (int)revision) >= required);
		}

		[Fact]
		public void TheLicenceProviderIsRefused()
		{
			LicenseException refused = Assert.Throws<LicenseException>(() => new TdmsLicenseProvider());
			Assert.Contains("Tdms.Tests", refused.Message);
		}
	}
}
