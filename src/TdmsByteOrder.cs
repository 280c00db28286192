/*
 * Byte order of a new file's data, chosen through TdmsFileOptions.
 */
namespace NationalInstruments.Tdms.Internal
{
	internal enum TdmsByteOrder
	{
		LittleEndian = 0,
		BigEndian = 1
	}
}
