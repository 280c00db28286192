/*
 * Wraps a native TDMS file pointer in a SafeHandle so the runtime closes it, and keeps the file's
 * path so that the close can take the lock FileLocks holds for that path.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace NationalInstruments.Tdms.Internal
{
	internal class TdmsFileHandle : SafeHandle
	{
		private string filePath;

		private TdmsFileHandle() : base(IntPtr.Zero, true)
		{
		}

		internal TdmsFileHandle(IntPtr nativeHandle) : this()
		{
			base.SetHandle(nativeHandle);
		}

		internal string GetFilePath()
		{
			return this.filePath;
		}

		internal void SetFilePath(string path)
		{
			this.filePath = path;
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
            int status = 0;
            object fileLock;
            // The close runs under the lock for this path, so it is serialized with other code
            // that takes the same FileLocks entry. It relies on SetFilePath having been called
            // first.
            Monitor.Enter(fileLock = FileLocks.Acquire(GetFilePath()));
            try
            {
                var handleRef = new HandleRef(this, base.handle);
                status = TdmsNativeMethods.TDMS_CloseFile(handleRef);
                base.handle = IntPtr.Zero;
            }
            finally
            {
                FileLocks.Release(GetFilePath());
                Monitor.Exit(fileLock);
            }
            // A negative native status reports the release as failed to the runtime.
            return status >= 0;
        }
	}
}
