using System.Collections.Generic;

namespace NationalInstruments.Tdms.Internal
{
	/// <summary>
	/// One lock object per file path, shared by every handle that releases that file, and kept
	/// while any of them holds it.
	/// </summary>
	internal static class FileLocks
	{
		private static readonly Dictionary<string, KeyValuePair<object, int>> locks = new Dictionary<string, KeyValuePair<object, int>>();

		/// <summary>
		/// Takes the lock object of the path. A null path has a lock of its own.
		/// </summary>
		internal static object Acquire(string path)
		{
			string key = path ?? string.Empty;
			lock (locks)
			{
				KeyValuePair<object, int> entry;
				if (!locks.TryGetValue(key, out entry))
				{
					entry = new KeyValuePair<object, int>(new object(), 0);
				}
				locks[key] = new KeyValuePair<object, int>(entry.Key, entry.Value + 1);
				return entry.Key;
			}
		}

		/// <summary>
		/// Gives back the lock object of the path; the last one given back is forgotten.
		/// </summary>
		internal static void Release(string path)
		{
			string key = path ?? string.Empty;
			lock (locks)
			{
				KeyValuePair<object, int> entry;
				if (!locks.TryGetValue(key, out entry))
				{
					return;
				}
				if (entry.Value <= 1)
				{
					locks.Remove(key);
				}
				else
				{
					locks[key] = new KeyValuePair<object, int>(entry.Key, entry.Value - 1);
				}
			}
		}
	}
}
