/*
 * Adds file-specific queries on top of the base repository's async SQLite connection.
 * FindByFileIdsAsync splits the id list into chunks of IdChunk.Size and runs one raw query per
 * chunk, concatenating the results. The other two methods build LINQ table queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using TachoDataAccess.Utils;

namespace TachoDataAccess.DAL
{
	public class FileRepository<T> : Repository<T>, IFileRepository<T>, IRepository<T> where T : IFileEntity, new()
	{
		public async Task<List<T>> FindByFileIdsAsync(List<int> ids)
		{
			List<T> list = new List<T>();
			foreach (IEnumerable<int> item in ids.Split(IdChunk.Size))
			{
				// The integer ids are formatted as literals into the IN list, and each chunk's
				// rows are appended after the previous chunk's.
				list.AddRange((await base.Connection.QueryAsync<T>(string.Format("select * from [{0}] where [{1}] in ({2})", "RenmemexDataFileHistory", "FileId", string.Join(", ", item.Select(x => x.ToString()).ToArray())))).ToList());
			}
			return list;
		}

		public async Task<List<T>> FindByPredicateAsync(Expression<Func<T, bool>> predExp)
		{
			return await base.Connection.Table<T>().Where(predExp).ToListAsync();
		}

		public async Task<List<T>> FindByDatesAsync(DateTime? date1, DateTime? date2)
		{
			// A missing bound leaves that side open, and with neither date every row is returned;
			// for example, only date2 set gives DownloadDateUtc <= date2.
			if (!date1.HasValue || !date2.HasValue)
			{
				if (!date1.HasValue)
				{
					if (!date2.HasValue)
					{
						return await base.Connection.Table<T>().ToListAsync();
					}
					return await base.Connection.Table<T>().Where((T f) => f.DownloadDateUtc <= date2).ToListAsync();
				}
				return await base.Connection.Table<T>().Where((T f) => f.DownloadDateUtc >= date1.Value).ToListAsync();
			}
			return await base.Connection.Table<T>().Where((T f) => f.DownloadDateUtc >= date1.Value && f.DownloadDateUtc <= date2).ToListAsync();
		}
	}
}
