namespace NationalInstruments.Tdms.Internal
{
	/// <summary>
	/// How one buffer holds the values of several channels.
	/// </summary>
	internal enum TdmsDataLayout
	{
		/// <summary>All values of the first channel, then all of the next.</summary>
		NonInterleaved = 0,

		/// <summary>One value of each channel in turn, sample after sample.</summary>
		Interleaved = 1
	}
}
