/*
 * Main checks and parses the command line. Write builds a file with one group and four channels,
 * then releases it. Print reopens the same path read-only, lists every property and value, and
 * then checks and defragments the file by its path alone. Write must run first, because Print
 * reads only what Write saved. Native failures arrive as ExternalException and bad numbers as
 * FormatException; both end the run with status 1, while a short command line ends it with 2.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using NationalInstruments.Tdms.Internal;

namespace NationalInstruments.Tdms.Example
{
	/// <summary>
	/// Writes the numbers and words of its command line into a new TDMS file, then reads the file
	/// back and prints all of it.
	/// </summary>
	internal static class Program
	{
		private static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: TdmsExample <new file.tdms> <numbers, comma-separated> [words...]");
				return 2;
			}
			try
			{
				// Split always yields at least one piece, so numbers is never empty and the later
				// Max cannot throw. An empty or malformed piece, as in "1,,2", makes double.Parse
				// throw FormatException. The invariant culture makes "1.5" mean one and a half on
				// every machine.
				double[] numbers = args[1].Split(',').Select(n => double.Parse(n, CultureInfo.InvariantCulture)).ToArray();
				string[] words = args.Skip(2).ToArray();
				Write(args[0], numbers, words);
				Print(args[0]);
				return 0;
			}
			catch (Exception e) when (e is ExternalException || e is FormatException)
			{
				Console.Error.WriteLine("error: " + e.Message);
				return 1;
			}
		}

		private static void Write(string path, double[] numbers, string[] words)
		{
			using TdmsFileHandle file = TdmsFileOperations.CreateFile(path, new TdmsFileOptions(), "example", "numbers and words from the command line", "TDMS example", Environment.UserName);
			TdmsFileOperations.SetFileProperty(file, "number count", numbers.Length);
			ChannelGroup group = TdmsFileOperations.AddChannelGroup(file, "input", "what the command line gave");
			ChannelOperations.SetGroupProperty(group, "written", DateTime.UtcNow);
			// The last three texts become the channel's name, description and unit_string
			// properties; the channel tests show that a null text leaves its property out.
			ChannelHandle number = ChannelOperations.AddChannel(group, TdmsDataType.Double, "number", "the numbers", "1");
			ChannelHandle time = ChannelOperations.AddChannel(group, TdmsDataType.DateTime, "time", "when each number was written", null);
			ChannelHandle[] text = { ChannelOperations.AddChannel(group, TdmsDataType.String, "word", "the words", null), ChannelOperations.AddChannel(group, TdmsDataType.String, "upper", "the words in capitals", null) };
			TdmsChannelAccess.SetChannelProperty(number, "maximum", typeof(double), numbers.Max());

			// The fragmentation test passes true on every append to produce a fragmented file; the
			// two later appends pass false.
			TdmsChannelAccess.AppendDoubleValues(number, numbers, true);
			// One timestamp per number, each taken as Select reaches it, so the time channel holds
			// as many values as the number channel.
			TdmsChannelAccess.AppendDateTimeValues(time, numbers.Select(_ => DateTime.UtcNow).ToArray(), false);
			// Each word is followed by its capitals: the words a and b give a, A, b, B. The
			// interleaved layout splits this into a, b for the word channel and A, B for the upper
			// channel.
			string[] interleaved = words.SelectMany(w => new[] { w, w.ToUpperInvariant() }).ToArray();
			ChannelOperations.AppendDataValues(text, interleaved, TdmsDataLayout.Interleaved, false);
			TdmsFileOperations.SaveFile(file);
			// The file tests show that a handle closed here is released again by the using without
			// error.
			TdmsFileOperations.CloseFile(file);
		}

		private static void Print(string path)
		{
			using (TdmsFileHandle file = TdmsFileOperations.OpenFile(path, new TdmsFileOptions { Access = TdmsFileAccess.Read }))
			{
				// Names come from this call and values from the next; Properties pairs them by
				// index, so both calls must list the properties in the same order.
				TdmsFileOperations.GetAllFileProperties(file, out string[] names, out TdmsPropertyDataType[] _);
				TdmsFileOperations.GetAllFileProperties(file, DateTimeKind.Local, out object[] values);
				Console.WriteLine("file " + path + Properties(names, values));
				foreach (ChannelGroup group in TdmsFileOperations.GetChannelGroups(file))
				{
					ChannelOperations.GetGroupPropertyNames(group, out names, out TdmsPropertyDataType[] _);
					ChannelOperations.GetAllGroupProperties(group, DateTimeKind.Local, out values);
					Console.WriteLine("  group" + Properties(names, values));
					foreach (ChannelHandle channel in ChannelOperations.GetChannels(group))
					{
						TdmsChannelAccess.GetAllChannelProperties(channel, out names, out TdmsPropertyDataType[] _);
						TdmsChannelAccess.GetAllChannelPropertyValues(channel, DateTimeKind.Local, out values);
						// The data type prints as its enum name, such as Double.
						Console.WriteLine("    " + TdmsChannelAccess.GetDataType(channel) + " channel" + Properties(names, values));
						Console.WriteLine("      values: " + string.Join(", ", Values(channel)));
					}
				}
			}
			// These calls take the path, not a handle, and run after the using block has released
			// the file.
			Console.WriteLine("format: " + TdmsFileOperations.GetFileFormat(path));
			Console.WriteLine("fragmented: " + TdmsFileOperations.IsFileFragmented(path, 1, 1.0, 0));
			// The file tests expect the check after defragmenting to report false, even with the
			// strictest count of 1.
			TdmsFileOperations.DefragmentFile(path);
			Console.WriteLine("fragmented after defragmenting: " + TdmsFileOperations.IsFileFragmented(path, 1, 1.0, 0));
		}

		private static string Properties(string[] names, object[] values)
		{
			// Each property goes on its own indented line as name = value; with no names the
			// result is an empty string.
			return string.Concat(names.Select((name, i) => Environment.NewLine + "      " + name + " = " + values[i]));
		}

		private static object[] Values(ChannelHandle channel)
		{
			// The count comes back as an unsigned 64-bit number, while the readers take a uint
			// count.
			uint count = (uint)TdmsChannelAccess.GetNumDataValues(channel);
			switch (TdmsChannelAccess.GetDataType(channel))
			{
				case TdmsDataType.Double:
					TdmsChannelAccess.GetDoubleValues(channel, 0, count, out double[] numbers);
					return numbers.Cast<object>().ToArray();
				case TdmsDataType.DateTime:
					TdmsChannelAccess.GetDateTimeValues(channel, 0, count, DateTimeKind.Local, out DateTime[] times);
					return times.Cast<object>().ToArray();
				// In a file made by Write, only the two string channels reach this case.
				default:
					TdmsChannelAccess.GetStringValues(channel, 0, count, out string[] words);
					return words;
			}
		}
	}
}
