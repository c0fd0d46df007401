/*
 * Generic data-access contract for model type T, covering counting, creation, lookup by id or
 * predicate, paging, random picks, updates and deletes. Predicates and field selectors are passed
 * as expression trees rather than delegates. An implementation can therefore inspect or translate
 * them instead of only invoking them.
 */
using Mythic.Repo.Api.Common.Models.Article;

namespace Mythic.Repo.Api.Common.Services
{
    public interface IBaseService<T>
    {
        #region Get methods
        Task<long> Count();
        Task<long> Count(System.Linq.Expressions.Expression<Func<T, bool>> predicate);
        Task<bool> Create(T model);
        Task<bool> CreateMany(IEnumerable<T> models);
        Task<T> Get(string id);
        Task<T> Get(string id, System.Linq.Expressions.Expression<Func<T, object>> excludeFields);
        Task<T> GetInclusion(string id, System.Linq.Expressions.Expression<Func<T, object>> includeFields);
        Task<T> GetInclusion(System.Linq.Expressions.Expression<Func<T, bool>> predicate, System.Linq.Expressions.Expression<Func<T, object>> includeFields);
        Task<T> Get(System.Linq.Expressions.Expression<Func<T, bool>> predicate);
        Task<T> Get(System.Linq.Expressions.Expression<Func<T, bool>> predicate, System.Linq.Expressions.Expression<Func<T, object>> excludeFields);
        /// <summary>
        /// Paging is given the current id and page, the target page and the sort direction; the
        /// second overload narrows the same paging with a predicate.
        /// </summary>
        Task<IEnumerable<T>> GetWithPagination(string currentId, int pageSize, int currentPage, int targetPage, bool isAscending);
        Task<IEnumerable<T>> GetWithPagination(string currentId, int pageSize, int currentPage, int targetPage, System.Linq.Expressions.Expression<Func<T, bool>> predicate, bool isAscending);
        Task<T> GetSingleRandom();
        Task<T> GetSingleRandom(System.Linq.Expressions.Expression<Func<T, bool>> predicate);
        Task<IEnumerable<T>> GetMany(System.Linq.Expressions.Expression<Func<T, bool>> predicate);        
        Task<IEnumerable<T>> GetMany(System.Linq.Expressions.Expression<Func<T, bool>> predicate, System.Linq.Expressions.Expression<Func<T, object>> excludeFields);
        #endregion

        #region Update methods
        Task<bool> Update(T model);
        Task<T> UpdateWithReturn(T model);
        #endregion

        #region Delete methods

        Task<bool> Delete(string id);
        Task<bool> DeleteMany(System.Linq.Expressions.Expression<Func<T, bool>> predicate);
        Task<bool> DeleteAll();
        #endregion
    }
}
