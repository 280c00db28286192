// Stand-in for the maker's DataConverter: the conversions src/ asks of it.
using System;

namespace NationalInstruments
{
	public static class DataConverter
	{
		/// <summary>
		/// Converts bool[] to byte[] (1 for true, 0 for false) and byte[] to bool[] (nonzero is true).
		/// </summary>
		public static T Convert<T>(object value)
		{
			if (typeof(T) == typeof(byte[]) && value is bool[] flags)
			{
				byte[] bytes = new byte[flags.Length];
				for (int i = 0; i < flags.Length; i++)
				{
					bytes[i] = flags[i] ? (byte)1 : (byte)0;
				}
				return (T)(object)bytes;
			}
			if (typeof(T) == typeof(bool[]) && value is byte[] source)
			{
				bool[] result = new bool[source.Length];
				for (int i = 0; i < source.Length; i++)
				{
					result[i] = source[i] != 0;
				}
				return (T)(object)result;
			}
			throw new InvalidCastException("Cannot convert " + (value == null ? "null" : value.GetType().Name) + " to " + typeof(T).Name + ".");
		}
	}
}
