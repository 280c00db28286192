using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace NationalInstruments.Tdms.Internal
{
	/// <summary>
	/// The handle of a channel group, released through TDMS_CloseChannelGroup. It keeps the file
	/// handle that holds its properties, and hands that reference on to its channels.
	/// </summary>
	internal class ChannelGroup : SafeHandleZeroOrMinusOneIsInvalid
	{
		private TdmsFileHandle propertyStorage;

		private ChannelGroup() : base(true)
		{
		}

		internal ChannelGroup(IntPtr nativeHandle, TdmsFileHandle file) : this()
		{
			base.SetHandle(nativeHandle);
			this.propertyStorage = file;
		}

		internal TdmsFileHandle GetPropertyStorageRef()
		{
			return this.propertyStorage;
		}

		protected override bool ReleaseHandle()
		{
			int status = TdmsNativeMethods.TDMS_CloseChannelGroup(new HandleRef(this, base.handle));
			base.handle = IntPtr.Zero;
			return status >= 0;
		}
	}
}
