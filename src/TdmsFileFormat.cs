namespace NationalInstruments.Tdms.Internal
{
	internal enum TdmsFileFormat
	{
		/// <summary>TDMS 1.0, version 4712.</summary>
		Version10 = 1,

		/// <summary>TDMS 2.0, version 4713.</summary>
		Version20 = 2
	}
}
