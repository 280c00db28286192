/*
 * These tests cover whole-file operations. Each one builds files under a TempFolder, releases them
 * and reopens them to check what reached the disk. CreateWithValues makes a file with one group
 * holding one double channel named "values" and returns the still-open handle, which the caller
 * must dispose or close. ReadValues reopens a path read-only, checks the channel's name and reads
 * every value. The tests cover saving, flushing and closing; releasing handles; access modes;
 * groups; byte order and format conversion; fragmentation; and the creation options.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Xunit;

namespace NationalInstruments.Tdms.Internal.Tests
{
	public class FileTests
	{
		private static TdmsFileHandle CreateWithValues(string path, TdmsFileOptions options, params double[] values)
		{
			// All four file texts are null, so the file gets no name, description, title or
			// author.
			TdmsFileHandle file = TdmsFileOperations.CreateFile(path, options, null, null, null, null);
			ChannelGroup group = TdmsFileOperations.AddChannelGroup(file, "group", null);
			TdmsChannelAccess.AppendDoubleValues(ChannelOperations.AddChannel(group, TdmsDataType.Double, "values", null, null), values, false);
			return file;
		}

		private static double[] ReadValues(string path)
		{
			using TdmsFileHandle file = TdmsFileOperations.OpenFile(path, TempFolder.ReadOnly());
			ChannelHandle channel = ChannelOperations.GetChannels(TdmsFileOperations.GetChannelGroups(file)[0])[0];
			TdmsChannelAccess.GetChannelPropertyString(channel, "name", out string name);
			Assert.Equal("values", name);
			TdmsChannelAccess.GetDoubleValues(channel, 0, (uint)TdmsChannelAccess.GetNumDataValues(channel), out double[] values);
			return values;
		}

		[Fact]
		public void CreatedFileKeepsItsTextsAndIsSavedFlushedAndClosed()
		{
			using var folder = new TempFolder();
			string path = folder.File("created.tdms");
			using (TdmsFileHandle file = CreateWithValues(path, new TdmsFileOptions(), 1, 2))
			{
				// The value 3 is appended after the save, so only FlushFile and CloseFile can
				// bring it to disk; all three values must read back.
				TdmsFileOperations.SaveFile(file);
				TdmsChannelAccess.AppendDoubleValues(ChannelOperations.GetChannels(TdmsFileOperations.GetChannelGroups(file)[0])[0], new double[] { 3 }, false);
				TdmsFileOperations.FlushFile(file);
				TdmsFileOperations.CloseFile(file);
			}
			Assert.Equal(new double[] { 1, 2, 3 }, ReadValues(path));

			string named = folder.File("named.tdms");
			TdmsFileOperations.CloseFile(TdmsFileOperations.CreateFile(named, new TdmsFileOptions(), "name", "description", "title", "author"));
			using TdmsFileHandle reopened = TdmsFileOperations.OpenFile(named, TempFolder.ReadOnly());
			// The four texts given to CreateFile come back, in order, as the properties name,
			// description, title and author.
			TdmsFileOperations.GetFileProperties(reopened, new[] { "name", "description", "title", "author" }, DateTimeKind.Utc, out object[] texts);
			Assert.Equal(new object[] { "name", "description", "title", "author" }, texts);
		}

		[Fact]
		public void ReleasingTheHandleClosesTheFileAndAClosedHandleIsReleasedAgainQuietly()
		{
			using var folder = new TempFolder();
			string path = folder.File("released.tdms");
			TdmsFileHandle file = CreateWithValues(path, new TdmsFileOptions(), 5, 6);
			ChannelHandle channel = ChannelOperations.GetChannels(TdmsFileOperations.GetChannelGroups(file)[0])[0];
			// The file handle is disposed before the channel taken from it, with no SaveFile or
			// CloseFile, and the values must still read back.
			file.Dispose();
			channel.Dispose();
			Assert.Equal(new double[] { 5, 6 }, ReadValues(path));

			TdmsFileHandle closed = TdmsFileOperations.OpenFile(path, new TdmsFileOptions());
			TdmsFileOperations.CloseFile(closed);
			// After CloseFile any call on the handle fails with a negative native status, yet the
			// Dispose that follows must not throw.
			Assert.Throws<ExternalException>(() => TdmsFileOperations.GetChannelGroupCount(closed));
			closed.Dispose();
		}

		[Fact]
		public void OpenedFileIsReadOnlyOrWritableAsAsked()
		{
			using var folder = new TempFolder();
			string path = folder.File("open.tdms");
			CreateWithValues(path, new TdmsFileOptions(), 1).Dispose();

			using (TdmsFileHandle readOnly = TdmsFileOperations.OpenFile(path, TempFolder.ReadOnly()))
			{
				ExternalException refused = Assert.Throws<ExternalException>(() => TdmsFileOperations.AddChannelGroup(readOnly, "more", null));
				// The native status is passed on as the exception's ErrorCode, so a refusal shows
				// up as a negative code.
				Assert.True(refused.ErrorCode < 0);
				Assert.Equal(1u, TdmsFileOperations.GetChannelGroupCount(readOnly));
			}
			// Default options open the file for writing, so the group added here persists.
			using (TdmsFileHandle writable = TdmsFileOperations.OpenFile(path, new TdmsFileOptions()))
			{
				TdmsFileOperations.AddChannelGroup(writable, "more", "added later");
				TdmsFileOperations.CloseFile(writable);
			}
			using TdmsFileHandle reopened = TdmsFileOperations.OpenFile(path, TempFolder.ReadOnly());
			Assert.Equal(2u, TdmsFileOperations.GetChannelGroupCount(reopened));
		}

		[Fact]
		public void GroupsAreAddedCountedAndListedInCreationOrder()
		{
			using var folder = new TempFolder();
			string path = folder.File("groups.tdms");
			using (TdmsFileHandle file = TdmsFileOperations.CreateFile(path, new TdmsFileOptions(), null, null, null, null))
			{
				Assert.Empty(TdmsFileOperations.GetChannelGroups(file));
				TdmsFileOperations.AddChannelGroup(file, "first", "1st");
				TdmsFileOperations.AddChannelGroup(file, "second", "2nd");
				// A second group with an existing name is refused.
				Assert.Throws<ExternalException>(() => TdmsFileOperations.AddChannelGroup(file, "first", null));
			}

			using TdmsFileHandle reopened = TdmsFileOperations.OpenFile(path, TempFolder.ReadOnly());
			ChannelGroup[] groups = TdmsFileOperations.GetChannelGroups(reopened);
			Assert.Equal(2u, TdmsFileOperations.GetChannelGroupCount(reopened));
			ChannelOperations.GetGroupProperties(groups[0], new[] { "name", "description" }, DateTimeKind.Utc, out object[] first);
			ChannelOperations.GetGroupProperties(groups[1], new[] { "name", "description" }, DateTimeKind.Utc, out object[] second);
			Assert.Equal(new object[] { "first", "1st", "second", "2nd" }, first.Concat(second));
			// Asking for 3 groups gives an array of length 3, even though the file holds only 2.
			Assert.Equal(3, TdmsFileOperations.GetChannelGroups(reopened, 3).Length);
		}

		[Fact]
		public void BigEndianAndVersion10FilesReadBackAndConvertToTheOtherFormat()
		{
			using var folder = new TempFolder();
			string bigEndian = folder.File("big.tdms");
			string version10 = folder.File("old.tdms");
			CreateWithValues(bigEndian, new TdmsFileOptions { ByteOrder = TdmsByteOrder.BigEndian }, 1.25, -7).Dispose();
			CreateWithValues(version10, new TdmsFileOptions { FileFormat = TdmsFileFormat.Version10 }, 3.5).Dispose();

			Assert.Equal(new[] { 1.25, -7 }, ReadValues(bigEndian));
			// The byte-order choice is also checked in the raw file bytes: the fifth byte must
			// have bit 0x40 set.
			Assert.Equal(0x40, File.ReadAllBytes(bigEndian)[4] & 0x40);
			Assert.Equal(TdmsFileFormat.Version20, TdmsFileOperations.GetFileFormat(bigEndian));
			Assert.Equal(TdmsFileFormat.Version10, TdmsFileOperations.GetFileFormat(version10));
			// The conversion works on the path and rewrites the file in place; its values must
			// survive.
			TdmsFileOperations.ConvertFileFormat(version10, TdmsFileFormat.Version20);
			Assert.Equal(TdmsFileFormat.Version20, TdmsFileOperations.GetFileFormat(version10));
			Assert.Equal(new[] { 3.5 }, ReadValues(version10));
		}

		[Fact]
		public void FileSavedManyTimesIsFragmentedUntilDefragmented()
		{
			using var folder = new TempFolder();
			string path = folder.File("fragments.tdms");
			using (TdmsFileHandle file = CreateWithValues(path, new TdmsFileOptions(), 0))
			{
				ChannelHandle channel = ChannelOperations.GetChannels(TdmsFileOperations.GetChannelGroups(file)[0])[0];
				// Each append passes true, so the file holds 0 and then 1 to 4, written out over
				// five appends.
				for (int i = 1; i < 5; i++)
				{
					TdmsChannelAccess.AppendDoubleValues(channel, new double[] { i }, true);
				}
			}
			// With these five appends, a count of 3 reports fragmented and 5 does not, unless the
			// ratio is lowered to 0.01.
			Assert.True(TdmsFileOperations.IsFileFragmented(path, 3, 1.0, 0));
			Assert.False(TdmsFileOperations.IsFileFragmented(path, 5, 1.0, 0));
			Assert.True(TdmsFileOperations.IsFileFragmented(path, 5, 0.01, 0));

			TdmsFileOperations.DefragmentFile(path);
			// After defragmenting, even a count of 1 reports no fragmentation, and the values keep
			// their order.
			Assert.False(TdmsFileOperations.IsFileFragmented(path, 1, 1.0, 0));
			Assert.Equal(new double[] { 0, 1, 2, 3, 4 }, ReadValues(path));
		}

		[Fact]
		public void CreateOptionsDecideIndexFileExtensionAndBuffering()
		{
			using var folder = new TempFolder();
			string indexed = folder.File("indexed.tdms");
			string plain = folder.File("plain.tdms");
			CreateWithValues(indexed, new TdmsFileOptions(), 1).Dispose();
			CreateWithValues(plain, new TdmsFileOptions { CreateIndexFile = false }, 1).Dispose();
			// The index file sits next to the data file, named by adding "_index" to the path.
			Assert.True(File.Exists(indexed + "_index"));
			Assert.False(File.Exists(plain + "_index"));

			// A .bin extension is refused unless AllowAnyFileExtension is set, and creating over
			// an existing file is refused too.
			Assert.Throws<ExternalException>(() => TdmsFileOperations.CreateFile(folder.File("data.bin"), new TdmsFileOptions(), null, null, null, null));
			Assert.Throws<ExternalException>(() => TdmsFileOperations.CreateFile(indexed, new TdmsFileOptions(), null, null, null, null));
			string unbuffered = folder.File("data.bin");
			using TdmsFileHandle writing = CreateWithValues(unbuffered, new TdmsFileOptions { AllowAnyFileExtension = true, BufferingDisabled = true }, 8, 9);
			// The writing handle is still open, and without buffering its values are already
			// readable from the file.
			Assert.Equal(new double[] { 8, 9 }, ReadValues(unbuffered));
		}
	}
}
