/*
 * Runs asynchronous create, read, update and delete operations for any entity type in one SQLite
 * file, using one asynchronous connection per repository instance. Each write runs in its own
 * transaction, so a batch either applies fully or rolls back, and it returns the number of rows
 * affected. Reads query the entity's table by id, by a list of ids, or by a property named at
 * runtime.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace TachoDataAccess.DAL
{
    public class Repository<T> : IRepository<T>, IDisposable
        where T : IEntity, new()
    {
        private SQLiteAsyncConnection _conn;

        public SQLiteAsyncConnection Connection
        {
            get { return _conn; }
        }

        public Repository()
        {
            // The false argument makes sqlite-net store DateTime values as text instead of ticks.
            _conn = new SQLiteAsyncConnection(Properties.Settings.Default.DataFilePath, false);
        }

        public async Task<List<T>> GetList()
        {
            return (await _conn.Table<T>().ToListAsync()).ToList();
        }

        public async Task<int> AddAllAsync(List<T> entities)
        {
            int res = 0;
            // res is set inside the transaction callback and read only after the await, so it
            // holds the inserted row count.
            await _conn.RunInTransactionAsync(conn => { res = conn.InsertAll(entities); });
            return res;
        }

        public async Task<int> AddAsync(T entity)
        {
            int res = 0;
            await _conn.RunInTransactionAsync(conn => { res = conn.Insert(entity); });
            return res;
        }

        public async Task<int> DeleteAllAsync(List<T> entities)
        {
            int res = 0;
            await _conn.RunInTransactionAsync(conn => {
                // The counts are summed per entity, so deleting three existing rows returns 3, and
                // a row that is already gone adds 0.
                entities.ForEach(e => res += conn.Delete(e));
            });
            return res;
        }

        public async Task<int> DeleteAsync(T entity)
        {
            int res = 0;
            await _conn.RunInTransactionAsync(conn => { res = conn.Delete(entity); });
            return res;
        }

        public async Task<T> FindByIdAsync(int id)
        {
            // Returns default(T) when no row has this id.
            return await _conn.Table<T>().Where(e => e.Id == id).FirstOrDefaultAsync();
        }

        public async Task<List<T>> FindByIdsAsync(List<int> ids)
        {
            return await _conn.Table<T>().Where(e => ids.Contains(e.Id)).ToListAsync();
        }

        public async Task<List<T>> FindByValueAsync(string property, object value)
        {
            var param = Expression.Parameter(typeof(T), "x");
            var prop = Expression.Property(param, property);
            // Builds x => x.property == value, so ("Name", "A") keeps only the rows whose Name is
            // "A". The constant takes the property's type, so a value that does not fit that type
            // makes the call throw.
            var val = Expression.Constant(value, prop.Type);
            var exp = Expression.Lambda<Func<T, bool>>(Expression.Equal(prop, val), param);

            return (await _conn.Table<T>().Where(exp).ToListAsync());
        }

        public async Task<int> UpdateAllAsync(List<T> entities)
        {
            int res = 0;
            await _conn.RunInTransactionAsync(conn => { res = conn.UpdateAll(entities); });
            return res;
        }

        public async Task<int> UpdateAsync(T entity)
        {
            int res = 0;
            await _conn.RunInTransactionAsync(conn => { res = conn.Update(entity); });
            return res;
        }

        public void Dispose()
        {
            _conn = null;
        }
    }
}
