using System.Runtime.InteropServices;

namespace NationalInstruments.Tdms.Internal
{
	/// <summary>
	/// Byte sizes of the value types that are not primitives, as the native side sees them.
	/// </summary>
	internal static class NativeSizes
	{
		internal static readonly int ComplexSingleSize = Marshal.SizeOf<ComplexSingle>();

		internal static readonly int ComplexDoubleSize = Marshal.SizeOf<ComplexDouble>();
	}
}
