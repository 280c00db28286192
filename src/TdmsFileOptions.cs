namespace NationalInstruments.Tdms.Internal
{
	/// <summary>
	/// How a file is created or opened. The defaults make a buffered TDMS 2.0 little-endian file
	/// with an index file, opened for reading and writing.
	/// </summary>
	internal class TdmsFileOptions
	{
		public bool BufferingDisabled { get; set; }

		public bool CreateIndexFile { get; set; } = true;

		public bool AllowAnyFileExtension { get; set; }

		public TdmsFileFormat FileFormat { get; set; } = TdmsFileFormat.Version20;

		public TdmsByteOrder ByteOrder { get; set; } = TdmsByteOrder.LittleEndian;

		public TdmsFileAccess Access { get; set; } = TdmsFileAccess.ReadWrite;
	}
}
