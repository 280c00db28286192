// Stand-in for the maker's ComplexDouble: a blittable pair of double-precision parts.
using System.Runtime.InteropServices;

namespace NationalInstruments
{
	[StructLayout(LayoutKind.Sequential)]
	public readonly struct ComplexDouble
	{
		public ComplexDouble(double real, double imaginary)
		{
			Real = real;
			Imaginary = imaginary;
		}

		public double Real { get; }

		public double Imaginary { get; }

		public override string ToString()
		{
			return Real + (Imaginary < 0 ? " - " : " + ") + System.Math.Abs(Imaginary) + "i";
		}
	}
}
