using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace NationalInstruments.Tdms.Internal
{
	/// <summary>
	/// The handle of a channel, released through TDMS_CloseChannel. It keeps the property storage
	/// reference of the group it came from.
	/// </summary>
	internal class ChannelHandle : SafeHandleZeroOrMinusOneIsInvalid
	{
		private readonly TdmsFileHandle propertyStorage;

		private ChannelHandle() : base(true)
		{
		}

		internal ChannelHandle(IntPtr nativeHandle, TdmsFileHandle propertyStorage) : this()
		{
			base.SetHandle(nativeHandle);
			this.propertyStorage = propertyStorage;
		}

		protected override bool ReleaseHandle()
		{
			int status = TdmsNativeMethods.TDMS_CloseChannel(new HandleRef(this, base.handle));
			base.handle = IntPtr.Zero;
			return status >= 0;
		}
	}
}
