/*
 * Whether OpenFile gives a handle that may write or only read.
 */
namespace NationalInstruments.Tdms.Internal
{
	internal enum TdmsFileAccess
	{
		ReadWrite = 0,
		Read = 1
	}
}
