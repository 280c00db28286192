namespace NationalInstruments.Tdms.Internal
{
	/// <summary>
	/// The data type of a channel's values, with the TDMS format's own type codes.
	/// </summary>
	internal enum TdmsDataType
	{
		Void = 0,
		Int8 = 1,
		Int16 = 2,
		Int32 = 3,
		Int64 = 4,
		UInt8 = 5,
		UInt16 = 6,
		UInt32 = 7,
		UInt64 = 8,
		Float = 9,
		Double = 10,
		String = 0x20,
		Boolean = 0x21,
		DateTime = 0x44,
		ComplexSingle = 0x08000C,
		ComplexDouble = 0x10000D
	}
}
