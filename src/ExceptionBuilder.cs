using System;
using System.Runtime.InteropServices;

namespace NationalInstruments.Tdms.Internal
{
	internal static class ExceptionBuilder
	{
		/// <summary>
		/// A negative status is a native error: it is thrown with the library's description of it
		/// and the code itself. Zero and positive values pass.
		/// </summary>
		internal static void CheckErrorAndThrow(int status)
		{
			if (status < 0)
			{
				string description = Marshal.PtrToStringUTF8(TdmsNativeMethods.TDMS_GetLibraryErrorDescription(status));
				throw new ExternalException(string.Format("{0} (TDMS error {1})", description, status), status);
			}
		}

		internal static Exception UnknownDataType()
		{
			return new ArgumentException("The data type is not one of the TDMS value types.");
		}
	}
}
