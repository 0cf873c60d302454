/*
 * Extends the generic repository with file queries by a pair of optional dates, by a FileId list
 * or by a LINQ expression predicate; T needs a parameterless constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace TachoDataAccess.DAL
{
    public interface IFileRepository<T> : IRepository<T>, IDisposable where T : IFileEntity, new()
    {
        Task<List<T>> FindByDatesAsync(DateTime? date1, DateTime? date2);
        Task<List<T>> FindByFileIdsAsync(List<int> ids);
        Task<List<T>> FindByPredicateAsync(Expression<Func<T, bool>> predExp);
    }
}
