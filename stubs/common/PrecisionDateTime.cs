// Stand-in for the maker's PrecisionDateTime: a point in time finer than a DateTime tick.
using System;

namespace NationalInstruments
{
	/// <summary>
	/// Whole seconds since 0001-01-01 00:00:00 and the fraction of the next second in units of
	/// 2^-64 s, so a TDMS timestamp is kept without loss.
	/// </summary>
	public readonly struct PrecisionDateTime
	{
		public PrecisionDateTime(long wholeSeconds, ulong fractionalSeconds, DateTimeKind kind)
		{
			WholeSeconds = wholeSeconds;
			FractionalSeconds = fractionalSeconds;
			Kind = kind;
		}

		public long WholeSeconds { get; }

		public ulong FractionalSeconds { get; }

		public DateTimeKind Kind { get; }

		/// <summary>
		/// The nearest earlier DateTime tick.
		/// </summary>
		public DateTime ToDateTime()
		{
			long fractionTicks = (long)(((UInt128)FractionalSeconds * TimeSpan.TicksPerSecond) >> 64);
			return new DateTime(WholeSeconds * TimeSpan.TicksPerSecond + fractionTicks, Kind);
		}

		public override string ToString()
		{
			return ToDateTime().ToString("o");
		}
	}
}
