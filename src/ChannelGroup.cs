using System;
using System.Runtime.InteropServices;

namespace NationalInstruments.Tdms.Internal
{
	/// <summary>
	/// The handle of a channel group, released through TDMS_CloseChannelGroup. It keeps the file
	/// handle that holds its properties, and hands that reference on to its channels.
	/// </summary>
	internal class ChannelGroup : SafeHandle
	{
		private TdmsFileHandle propertyStorage;

		private ChannelGroup() : base(IntPtr.Zero, true)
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

		public override bool IsInvalid
		{
			get
			{
				return handle == IntPtr.Zero;
			}
		}

		protected override bool ReleaseHandle()
		{
			int status = TdmsNativeMethods.TDMS_CloseChannelGroup(new HandleRef(this, base.handle));
			base.handle = IntPtr.Zero;
			return status >= 0;
		}
	}
}
