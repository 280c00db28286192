// Stand-in for the maker's ComplexSingle: a blittable pair of single-precision parts.
using System.Runtime.InteropServices;

namespace NationalInstruments
{
	[StructLayout(LayoutKind.Sequential)]
	public readonly struct ComplexSingle
	{
		public ComplexSingle(float real, float imaginary)
		{
			Real = real;
			Imaginary = imaginary;
		}

		public float Real { get; }

		public float Imaginary { get; }

		public override string ToString()
		{
			return Real + (Imaginary < 0 ? " - " : " + ") + System.Math.Abs(Imaginary) + "i";
		}
	}
}
