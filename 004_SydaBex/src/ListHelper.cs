/*
 * Splits a list into consecutive chunks of chunkSize items, with the remainder in the last chunk;
 * for example, 5 items with size 2 give 2, 2, 1.
 */
using System.Collections.Generic;
using System.Linq;

namespace SydaBex
{
	public static class ListHelper
	{
		public static List<List<T>> ChunkBy<T>(this List<T> source, int chunkSize)
		{
			return source
				.Select((x, i) => new { Index = i, Value = x })
				.GroupBy(x => x.Index / chunkSize)
				.Select(x => x.Select(v => v.Value).ToList())
				.ToList();
		}
	}
}
