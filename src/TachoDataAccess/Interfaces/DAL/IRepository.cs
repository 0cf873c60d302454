/*
 * Asynchronous CRUD contract for any IEntity type, with single and list variants of add, delete
 * and update; the repository is disposable.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TachoDataAccess.DAL
{
    public interface IRepository<T> : IDisposable where T : IEntity
    {
        #region CRUD

        Task<List<T>> GetList();
        Task<int> AddAsync(T entity);
        Task<int> AddAllAsync(List<T> entity);
        Task<int> DeleteAsync(T entity);
        Task<int> DeleteAllAsync(List<T> entity);
        Task<int> UpdateAsync(T entity);
        Task<int> UpdateAllAsync(List<T> entity);

        Task<T> FindByIdAsync(int id);
        Task<List<T>> FindByIdsAsync(List<int> ids);
        /// <summary>
        /// The property is named by a string, so the compiler cannot check that it exists on T.
        /// </summary>
        Task<List<T>> FindByValueAsync(string property, object value);

        #endregion
    }
}
