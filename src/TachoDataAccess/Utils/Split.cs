using System.Collections.Generic;
using System.Linq;

namespace TachoDataAccess.Utils
{
	/// <summary>
	/// Chunk size of the id lists that are sent to the database in one <c>in (...)</c> clause.
	/// </summary>
	public static class IdChunk
	{
		/// <summary>
		/// Stays below SQLite's classic limit of 999 bound parameters per statement.
		/// </summary>
		public const int Size = 500;
	}

	public static class EnumerableExtensions
	{
		/// <summary>
		/// Splits the sequence into consecutive chunks of at most <paramref name="size"/> items.
		/// </summary>
		public static IEnumerable<IEnumerable<T>> Split<T>(this IEnumerable<T> source, int size)
		{
			// The source is materialized once, so a lazy sequence is enumerated only once. size
			// must be positive, since 0 loops forever. Example: 1200 ids at 500 give chunks of
			// 500, 500 and 200. An empty source gives no chunks.
			List<T> items = source.ToList();
			for (int start = 0; start < items.Count; start += size)
			{
				yield return items.Skip(start).Take(size).ToList();
			}
		}
	}
}
