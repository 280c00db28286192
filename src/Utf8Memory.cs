using System;
using System.Runtime.InteropServices;
using System.Text;

namespace NationalInstruments.Tdms.Internal
{
	internal static class Utf8Memory
	{
		/// <summary>
		/// The path as the native library receives it: the text after its round trip through UTF-8.
		/// </summary>
		internal static string RoundTrip(string path)
		{
			return path == null ? null : Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(path));
		}

		/// <summary>
		/// Frees the buffers made by TdmsDataConverter.StringArrayToUtf8EncodedIntPtrArray.
		/// </summary>
		internal static void Free(IntPtr[] buffers)
		{
			for (int i = 0; i < buffers.Length; i++)
			{
				Marshal.FreeHGlobal(buffers[i]);
				buffers[i] = IntPtr.Zero;
			}
		}
	}
}
