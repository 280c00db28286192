using System.Runtime.InteropServices;

namespace NationalInstruments.Tdms.Internal
{
	/// <summary>
	/// The native TDMS time: fractions of a second in units of 2^-64 s, then whole seconds since
	/// 1904-01-01 00:00:00 UTC, in the file's own order.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct TdmsTimestamp
	{
		public ulong Fractions;

		public long Seconds;
	}
}
