/*
 * These tests check channel data by writing it through one file handle and then reading it back,
 * either through a fresh read-only handle or through the same open handle. The first test adds one
 * channel for each TdmsDataType except Void, fills each with three values that include the type's
 * extremes, closes the file and reads a slice starting from a chosen index. The second checks that
 * the texts given to AddChannel come back as channel properties and that channels are listed in
 * the order they were added. The third checks how AppendDataValues splits one buffer among several
 * channels in each layout.
 */
using System;
using System.Linq;
using Xunit;

namespace NationalInstruments.Tdms.Internal.Tests
{
	public class ChannelDataTests
	{
		/// <summary>
		/// The added 1234567 ticks are 0.1234567 s, so the round trip must keep the time down to a
		/// single tick.
		/// </summary>
		private static readonly DateTime When = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc).AddTicks(1234567);

		// A time 12345 * 2^-64 s past a whole second: far finer than a DateTime tick.
		private static readonly PrecisionDateTime Precise = new PrecisionDateTime(63_850_000_000, 12345, DateTimeKind.Utc);

		[Fact]
		public void ValuesOfEveryTypeComeBackThroughNewHandlesFromAStartIndex()
		{
			using var folder = new TempFolder();
			string path = folder.File("types.tdms");
			using (TdmsFileHandle file = TdmsFileOperations.CreateFile(path, new TdmsFileOptions(), null, null, null, null))
			{
				ChannelGroup group = TdmsFileOperations.AddChannelGroup(file, "all types", null);
				// Each channel is named after its type, so the reopened group lists the channels
				// in the order of the Add calls below.
				ChannelHandle Add(TdmsDataType type) => ChannelOperations.AddChannel(group, type, type.ToString(), null, null);
				TdmsChannelAccess.AppendSByteValues(Add(TdmsDataType.Int8), new sbyte[] { -1, 2, -128 }, false);
				TdmsChannelAccess.AppendInt16Values(Add(TdmsDataType.Int16), new short[] { -1, 2, short.MinValue }, false);
				TdmsChannelAccess.AppendInt32Values(Add(TdmsDataType.Int32), new int[] { -1, 2, int.MinValue }, false);
				TdmsChannelAccess.AppendInt64Values(Add(TdmsDataType.Int64), new long[] { -1, 2, long.MinValue }, false);
				TdmsChannelAccess.AppendByteValues(Add(TdmsDataType.UInt8), new byte[] { 1, 2, 255 }, false);
				TdmsChannelAccess.AppendUInt16Values(Add(TdmsDataType.UInt16), new ushort[] { 1, 2, ushort.MaxValue }, false);
				TdmsChannelAccess.AppendUInt32Values(Add(TdmsDataType.UInt32), new uint[] { 1, 2, uint.MaxValue }, true);
				TdmsChannelAccess.AppendUInt64Values(Add(TdmsDataType.UInt64), new ulong[] { 1, 2, ulong.MaxValue }, false);
				TdmsChannelAccess.AppendSingleValues(Add(TdmsDataType.Float), new float[] { 1.5f, -2.25f, float.MaxValue }, false);
				TdmsChannelAccess.AppendDoubleValues(Add(TdmsDataType.Double), new double[] { 1.5, -2.25, Math.PI }, false);
				TdmsChannelAccess.AppendStringValues(Add(TdmsDataType.String), new[] { "one", "", "grüße" }, false);
				TdmsChannelAccess.AppendBooleanValues(Add(TdmsDataType.Boolean), new[] { false, true, false }, false);
				// The time channel is filled by two calls, two DateTime values and then one
				// PrecisionDateTime, which gives it the same count of 3 as every other channel.
				ChannelHandle times = Add(TdmsDataType.DateTime);
				TdmsChannelAccess.AppendDateTimeValues(times, new[] { When, When.AddDays(1) }, false);
				TdmsChannelAccess.AppendPrecisionDateTimeValues(times, new[] { Precise }, false);
				TdmsChannelAccess.AppendComplexSingleValues(Add(TdmsDataType.ComplexSingle), new[] { new ComplexSingle(1, -1), new ComplexSingle(2, 3), new ComplexSingle(-4, 5) }, false);
				TdmsChannelAccess.AppendComplexDoubleValues(Add(TdmsDataType.ComplexDouble), new[] { new ComplexDouble(1, -1), new ComplexDouble(2, 3), new ComplexDouble(-4, 5) }, false);
				// CloseFile writes the file before the reopen below; the using then releases the
				// already-closed handle.
				TdmsFileOperations.CloseFile(file);
			}

			using (TdmsFileHandle file = TdmsFileOperations.OpenFile(path, TempFolder.ReadOnly()))
			{
				ChannelHandle[] channels = ChannelOperations.GetChannels(TdmsFileOperations.GetChannelGroups(file)[0]);
				// TdmsDataType has 16 members and every one except Void was added, which gives 15.
				Assert.Equal(15, channels.Length);
				Assert.All(channels, channel => Assert.Equal(3ul, TdmsChannelAccess.GetNumDataValues(channel)));
				Assert.Equal(new[] { TdmsDataType.Int8, TdmsDataType.Int16, TdmsDataType.Int32 }, channels.Take(3).Select(TdmsChannelAccess.GetDataType));
				// Start index 1 with count 2 returns the second and third values: from -1, 2, -128
				// that is 2 and -128.
				TdmsChannelAccess.GetSByteValues(channels[0], 1, 2, out sbyte[] int8);
				Assert.Equal(new sbyte[] { 2, -128 }, int8);
				TdmsChannelAccess.GetInt16Values(channels[1], 1, 2, out short[] int16);
				Assert.Equal(new short[] { 2, short.MinValue }, int16);
				TdmsChannelAccess.GetInt32Values(channels[2], 1, 2, out int[] int32);
				Assert.Equal(new[] { 2, int.MinValue }, int32);
				TdmsChannelAccess.GetInt64Values(channels[3], 1, 2, out long[] int64);
				Assert.Equal(new[] { 2, long.MinValue }, int64);
				TdmsChannelAccess.GetByteValues(channels[4], 1, 2, out byte[] uint8);
				Assert.Equal(new byte[] { 2, 255 }, uint8);
				TdmsChannelAccess.GetUInt16Values(channels[5], 1, 2, out ushort[] uint16);
				Assert.Equal(new ushort[] { 2, ushort.MaxValue }, uint16);
				TdmsChannelAccess.GetUInt32Values(channels[6], 1, 2, out uint[] uint32);
				Assert.Equal(new uint[] { 2, uint.MaxValue }, uint32);
				TdmsChannelAccess.GetUInt64Values(channels[7], 1, 2, out ulong[] uint64);
				Assert.Equal(new ulong[] { 2, ulong.MaxValue }, uint64);
				TdmsChannelAccess.GetSingleValues(channels[8], 1, 2, out float[] singles);
				Assert.Equal(new[] { -2.25f, float.MaxValue }, singles);
				TdmsChannelAccess.GetDoubleValues(channels[9], 1, 2, out double[] doubles);
				Assert.Equal(new[] { -2.25, Math.PI }, doubles);
				TdmsChannelAccess.GetStringValues(channels[10], 1, 2, out string[] strings);
				// An empty string and a string with non-ASCII letters must both survive the UTF-8
				// round trip.
				Assert.Equal(new[] { "", "grüße" }, strings);
				TdmsChannelAccess.GetBooleanValues(channels[11], 1, 2, out bool[] flags);
				Assert.Equal(new[] { true, false }, flags);
				// The times are read as local times, but converting them back to UTC must give
				// exactly the times that were written.
				TdmsChannelAccess.GetDateTimeValues(channels[12], 0, 2, DateTimeKind.Local, out DateTime[] local);
				Assert.Equal(new[] { DateTimeKind.Local, DateTimeKind.Local }, local.Select(t => t.Kind));
				Assert.Equal(new[] { When, When.AddDays(1) }, local.Select(t => t.ToUniversalTime()));
				// Start index 2 with count 1 picks the value added by the second append. The
				// equality is exact, so the fraction of 12345 must come back unchanged.
				TdmsChannelAccess.GetPrecisionDateTimeValues(channels[12], 2, 1, DateTimeKind.Utc, out PrecisionDateTime[] precise);
				Assert.Equal(Precise, precise[0]);
				TdmsChannelAccess.GetComplexSingleValues(channels[13], 1, 2, out ComplexSingle[] complexSingles);
				Assert.Equal(new[] { new ComplexSingle(2, 3), new ComplexSingle(-4, 5) }, complexSingles);
				TdmsChannelAccess.GetComplexDoubleValues(channels[14], 1, 2, out ComplexDouble[] complexDoubles);
				Assert.Equal(new[] { new ComplexDouble(2, 3), new ComplexDouble(-4, 5) }, complexDoubles);
			}
		}

		[Fact]
		public void ChannelsAreAddedWithTypeDescriptionAndUnitAndListedInCreationOrder()
		{
			using var folder = new TempFolder();
			string path = folder.File("channels.tdms");
			using (TdmsFileHandle file = TdmsFileOperations.CreateFile(path, new TdmsFileOptions(), null, null, null, null))
			{
				ChannelGroup group = TdmsFileOperations.AddChannelGroup(file, "group", null);
				ChannelOperations.AddChannel(group, TdmsDataType.Double, "voltage", "input 1", "V");
				ChannelOperations.AddChannel(group, TdmsDataType.String, "label", null, null);
			}

			using TdmsFileHandle reopened = TdmsFileOperations.OpenFile(path, TempFolder.ReadOnly());
			ChannelGroup listed = TdmsFileOperations.GetChannelGroups(reopened)[0];
			Assert.Equal(2u, ChannelOperations.GetChannelCount(listed));
			ChannelHandle[] channels = ChannelOperations.GetChannels(listed);
			Assert.Equal(new[] { TdmsDataType.Double, TdmsDataType.String }, channels.Select(TdmsChannelAccess.GetDataType));
			// The description and unit passed to AddChannel are stored as the properties
			// description and unit_string, next to name.
			TdmsChannelAccess.GetChannelPropertyValues(channels[0], new[] { "name", "description", "unit_string" }, DateTimeKind.Utc, out object[] values);
			Assert.Equal(new object[] { "voltage", "input 1", "V" }, values);
			TdmsChannelAccess.GetAllChannelPropertyValues(channels[1], DateTimeKind.Utc, out object[] label);
			// A channel added with a null description and unit has only its name property.
			Assert.Equal(new object[] { "label" }, label);
		}

		[Fact]
		public void OneBufferIsSplitAmongSeveralChannelsInterleavedOrNot()
		{
			using var folder = new TempFolder();
			using TdmsFileHandle file = TdmsFileOperations.CreateFile(folder.File("multi.tdms"), new TdmsFileOptions(), null, null, null, null);
			ChannelGroup group = TdmsFileOperations.AddChannelGroup(file, "group", null);
			ChannelHandle[] numbers = { ChannelOperations.AddChannel(group, TdmsDataType.Int32, "a", null, null), ChannelOperations.AddChannel(group, TdmsDataType.Int32, "b", null, null) };
			ChannelHandle[] words = { ChannelOperations.AddChannel(group, TdmsDataType.String, "c", null, null), ChannelOperations.AddChannel(group, TdmsDataType.String, "d", null, null) };

			// The interleaved buffer 1, 10, 2, 20 gives a the values 1, 2 and b the values 10, 20.
			ChannelOperations.AppendDataValues(numbers, new[] { 1, 10, 2, 20 }, TdmsDataLayout.Interleaved, false);
			// The non-interleaved buffer 3, 4, 30, 40 gives a the values 3, 4 and b the values 30,
			// 40, appended after the first call's values.
			ChannelOperations.AppendDataValues(numbers, new[] { 3, 4, 30, 40 }, TdmsDataLayout.NonInterleaved, true);
			ChannelOperations.AppendDataValues(words, new[] { "c1", "c2", "d1", "d2" }, TdmsDataLayout.NonInterleaved, false);

			// The values are read through the same open handle that wrote them, with no reopen.
			TdmsChannelAccess.GetInt32Values(numbers[0], 0, 4, out int[] a);
			TdmsChannelAccess.GetInt32Values(numbers[1], 0, 4, out int[] b);
			TdmsChannelAccess.GetStringValues(words[1], 0, 2, out string[] d);
			Assert.Equal(new[] { 1, 2, 3, 4 }, a);
			Assert.Equal(new[] { 10, 20, 30, 40 }, b);
			Assert.Equal(new[] { "d1", "d2" }, d);
		}
	}
}
