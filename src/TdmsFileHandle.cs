using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace NationalInstruments.Tdms.Internal
{
	// Token: 0x020000D5 RID: 213
	internal class TdmsFileHandle : SafeHandle
	{
		// Token: 0x04000497 RID: 1175
		private string filePath;

		// Token: 0x0600071E RID: 1822 RVA: 0x0020AA24 File Offset: 0x00208C24
		private TdmsFileHandle() : base(IntPtr.Zero, true)
		{
		}

		// Token: 0x0600071F RID: 1823 RVA: 0x0020AA38 File Offset: 0x00208C38
		internal TdmsFileHandle(IntPtr nativeHandle) : this()
		{
			base.SetHandle(nativeHandle);
		}

		// Token: 0x06000720 RID: 1824 RVA: 0x0020AA4C File Offset: 0x00208C4C
		internal string GetFilePath()
		{
			return this.filePath;
		}

		// Token: 0x06000721 RID: 1825 RVA: 0x0020AA64 File Offset: 0x00208C64
		[System.Runtime.CompilerServices.SpecialName]
		internal void SetFilePath(string path)
		{
			this.filePath = path;
		}

		// Token: 0x17000088 RID: 136
		// (get) Token: 0x06000722 RID: 1826 RVA: 0x0020AA78 File Offset: 0x00208C78
		public override bool IsInvalid
		{
			get 
			{
				return handle == IntPtr.Zero; 
			}
		}

        // Token: 0x06000723 RID: 1827 RVA: 0x0020AA9C File Offset: 0x00208C9C
        protected override bool ReleaseHandle()
        {
            int status = 0;
            object fileLock;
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
            return status >= 0;
        }
	}
}
