using System;
using System.IO;

namespace NationalInstruments.Tdms.Internal.Tests
{
	/// <summary>
	/// A fresh folder for one test's files, deleted afterwards.
	/// </summary>
	internal sealed class TempFolder : IDisposable
	{
		private readonly string folder = Directory.CreateTempSubdirectory("tdms-tests-").FullName;

		public string File(string name)
		{
			return Path.Combine(folder, name);
		}

		public static TdmsFileOptions ReadOnly()
		{
			return new TdmsFileOptions { Access = TdmsFileAccess.Read };
		}

		public void Dispose()
		{
			Directory.Delete(folder, true);
		}
	}
}
