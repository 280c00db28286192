namespace NationalInstruments.Tdms.Internal
{
	/// <summary>
	/// The oldest native library version that these wrappers accept.
	/// </summary>
	internal static class TdmsLibraryVersion
	{
		public const int Major = 19;

		public const int Minor = 0;

		public const int Build = 0;

		public const int Revision = 0;
	}
}
