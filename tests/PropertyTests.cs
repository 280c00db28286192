/*
 * Writes one property of every supported value type to a file, a group or a channel, then reopens
 * the file read-only and reads the properties back. The reads check single values, the count, the
 * stored type, existence, bulk names and types, bulk values and a chosen subset, and then the
 * failure cases. Access bundles the eight operations as delegates, so the single RoundTrip method
 * serves all three targets. The target factory is called once on the writing handle and once on
 * the reopened handle.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Xunit;

namespace NationalInstruments.Tdms.Internal.Tests
{
	/// <summary>
	/// File, group and channel properties go through three wrappers over one native contract; each
	/// test runs the same round trip through one of them.
	/// </summary>
	public class PropertyTests
	{
		/// <summary>
		/// Index order matters: names are p0, p1 and so on by position, and the assertions refer to
		/// p3, p4, p5 and p10. The DateTime carries seven extra ticks, so sub-second precision must
		/// survive the round trip.
		/// </summary>
		private static readonly object[] Values =
		{
			(sbyte)-5, (byte)200, (short)-300, (ushort)60000, -70000, 4000000000u, long.MinValue, ulong.MaxValue, 1.5f, Math.E, "wert ü", true,
			new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc).AddTicks(7), new PrecisionDateTime(63_700_000_000, 99, DateTimeKind.Utc),
			new ComplexSingle(1, 2), new ComplexDouble(3, -4)
		};

		/// <summary>
		/// Matches Values index by index. DateTime and PrecisionDateTime are both stored as
		/// DateTime, which is why that type appears twice.
		/// </summary>
		private static readonly TdmsPropertyDataType[] StoredTypes =
		{
			TdmsPropertyDataType.Int8, TdmsPropertyDataType.UInt8, TdmsPropertyDataType.Int16, TdmsPropertyDataType.UInt16, TdmsPropertyDataType.Int32,
			TdmsPropertyDataType.UInt32, TdmsPropertyDataType.Int64, TdmsPropertyDataType.UInt64, TdmsPropertyDataType.Float, TdmsPropertyDataType.Double,
			TdmsPropertyDataType.String, TdmsPropertyDataType.Boolean, TdmsPropertyDataType.DateTime, TdmsPropertyDataType.DateTime,
			TdmsPropertyDataType.ComplexSingle, TdmsPropertyDataType.ComplexDouble
		};

		private sealed class Access
		{
			public Action<string, Type, object> Set;
			public Func<string, Type, object> Get;
			public Func<string, bool> Exists;
			public Func<uint> Count;
			public Func<string, TdmsPropertyDataType> TypeOf;
			public Func<(string[], TdmsPropertyDataType[])> NamesAndTypes;
			public Func<object[]> AllValues;
			public Func<string[], object[]> Chosen;
		}

		/// <summary>
		/// Every read passes DateTimeKind.Utc, so dates come back comparable to the UTC values that
		/// were written.
		/// </summary>
		private static Access OfFile(TdmsFileHandle file) => new Access
		{
			Set = (name, type, value) => TdmsFileOperations.SetFileProperty(file, name, type, value),
			Get = (name, type) => { TdmsFileOperations.GetFileProperty(file, name, type, DateTimeKind.Utc, out object value); return value; },
			Exists = name => TdmsFileOperations.FilePropertyExists(file, name),
			Count = () => TdmsFileOperations.GetFilePropertyCount(file),
			TypeOf = name => TdmsFileOperations.GetFilePropertyType(file, name),
			NamesAndTypes = () => { TdmsFileOperations.GetAllFileProperties(file, out string[] names, out TdmsPropertyDataType[] types); return (names, types); },
			AllValues = () => { TdmsFileOperations.GetAllFileProperties(file, DateTimeKind.Utc, out object[] values); return values; },
			Chosen = names => { TdmsFileOperations.GetFileProperties(file, names, DateTimeKind.Utc, out object[] values); return values; }
		};

		private static Access OfGroup(ChannelGroup group) => new Access
		{
			Set = (name, type, value) => ChannelOperations.SetGroupProperty(group, name, type, value),
			Get = (name, type) => { ChannelOperations.GetGroupProperty(group, name, type, DateTimeKind.Utc, out object value); return value; },
			Exists = name => ChannelOperations.GroupPropertyExists(group, name),
			Count = () => ChannelOperations.GetGroupPropertyCount(group),
			TypeOf = name => ChannelOperations.GetGroupPropertyType(group, name),
			NamesAndTypes = () => { ChannelOperations.GetGroupPropertyNames(group, out string[] names, out TdmsPropertyDataType[] types); return (names, types); },
			AllValues = () => { ChannelOperations.GetAllGroupProperties(group, DateTimeKind.Utc, out object[] values); return values; },
			Chosen = names => { ChannelOperations.GetGroupProperties(group, names, DateTimeKind.Utc, out object[] values); return values; }
		};

		private static Access OfChannel(ChannelHandle channel) => new Access
		{
			Set = (name, type, value) => TdmsChannelAccess.SetChannelProperty(channel, name, type, value),
			Get = (name, type) => { TdmsChannelAccess.GetChannelProperty(channel, name, type, DateTimeKind.Utc, out object value); return value; },
			Exists = name => TdmsChannelAccess.ChannelPropertyExists(channel, name),
			Count = () => TdmsChannelAccess.GetNumChannelProperties(channel),
			TypeOf = name => TdmsChannelAccess.GetChannelPropertyType(channel, name),
			NamesAndTypes = () => { TdmsChannelAccess.GetAllChannelProperties(channel, out string[] names, out TdmsPropertyDataType[] types); return (names, types); },
			AllValues = () => { TdmsChannelAccess.GetAllChannelPropertyValues(channel, DateTimeKind.Utc, out object[] values); return values; },
			Chosen = names => { TdmsChannelAccess.GetChannelPropertyValues(channel, names, DateTimeKind.Utc, out object[] values); return values; }
		};

		/// <summary>
		/// The test file has exactly one group, named "group".
		/// </summary>
		private static ChannelGroup FirstGroup(TdmsFileHandle file) => TdmsFileOperations.GetChannelGroups(file)[0];

		private static void RoundTrip(Func<TdmsFileHandle, Access> target, string objectName)
		{
			using var folder = new TempFolder();
			string path = folder.File("properties.tdms");
			string[] names = Enumerable.Range(0, Values.Length).Select(i => "p" + i).ToArray();
			// The third argument becomes the file's "name" property, which is read back as
			// objectName.
			using (TdmsFileHandle file = TdmsFileOperations.CreateFile(path, new TdmsFileOptions(), "file", null, null, null))
			{
				// The group and the channel are created even for the file test, so the group and
				// channel factories have objects to find after reopening.
				ChannelOperations.AddChannel(TdmsFileOperations.AddChannelGroup(file, "group", null), TdmsDataType.Int32, "channel", null, null);
				Access writing = target(file);
				// Writing "replaced" first and overwriting it later tests that a second write
				// changes the stored type but keeps the property's original position in the order.
				writing.Set("replaced", typeof(int), 1);
				for (int i = 0; i < Values.Length; i++)
				{
					// The value's runtime type selects the stored property type.
					writing.Set(names[i], Values[i].GetType(), Values[i]);
				}
				writing.Set("replaced", typeof(string), "text now");
				// Guid has no property type, so the wrapper rejects it with ArgumentException.
				Assert.Throws<ArgumentException>(() => writing.Set("unknown", typeof(Guid), Guid.Empty));
				TdmsFileOperations.CloseFile(file);
			}

			using TdmsFileHandle reopened = TdmsFileOperations.OpenFile(path, TempFolder.ReadOnly());
			Access reading = target(reopened);
			// Reading each value with its own CLR type returns a PrecisionDateTime as a
			// PrecisionDateTime, so it compares equal to the input.
			Assert.Equal(Values, names.Select((name, i) => reading.Get(name, Values[i].GetType())));
			// Sixteen values plus "name" and "replaced" give 18 properties.
			Assert.Equal((uint)Values.Length + 2, reading.Count());
			Assert.Equal(TdmsPropertyDataType.String, reading.TypeOf("replaced"));
			Assert.True(reading.Exists("p3"));
			Assert.False(reading.Exists("missing"));

			(string[] allNames, TdmsPropertyDataType[] allTypes) = reading.NamesAndTypes();
			Assert.Equal(names.Prepend("replaced").Prepend("name"), allNames);
			Assert.Equal(StoredTypes.Prepend(TdmsPropertyDataType.String).Prepend(TdmsPropertyDataType.String), allTypes);
			// Bulk reads return PrecisionDateTime values as DateTime, so the expected array
			// converts them first.
			object[] expected = Values.Select(v => v is PrecisionDateTime p ? p.ToDateTime() : v).ToArray();
			Assert.Equal(expected.Prepend("text now").Prepend(objectName), reading.AllValues());
			// A missing name yields null in its slot instead of throwing. Here p5 is Math.E and
			// p10 is "wert ü".
			Assert.Equal(new[] { expected[5], null, expected[10] }, reading.Chosen(new[] { "p5", "missing", "p10" }));

			// A missing property fails natively. So does reading the int stored in p4 as a double,
			// since no conversion is attempted.
			Assert.Throws<ExternalException>(() => reading.Get("missing", typeof(int)));
			Assert.Throws<ExternalException>(() => reading.Get("p4", typeof(double)));
			Assert.Throws<ArgumentException>(() => reading.Get("p4", typeof(Guid)));
		}

		[Fact]
		public void FilePropertiesOfEveryTypeRoundTripAndReadInBulk()
		{
			RoundTrip(OfFile, "file");
		}

		[Fact]
		public void GroupPropertiesOfEveryTypeRoundTripAndReadInBulk()
		{
			// The group is looked up from the handle each time, so the same factory works on both
			// the writing handle and the reopened one.
			RoundTrip(file => OfGroup(FirstGroup(file)), "group");
		}

		[Fact]
		public void ChannelPropertiesOfEveryTypeRoundTripAndReadInBulk()
		{
			// Uses the single channel added to the first group.
			RoundTrip(file => OfChannel(ChannelOperations.GetChannels(FirstGroup(file))[0]), "channel");
		}
	}
}
