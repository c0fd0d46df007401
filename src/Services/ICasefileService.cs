/*
 * Casefile version of the generic contract, adding a full listing and a many-by-predicate query
 * that takes an expression tree.
 */
using Mythic.Repo.Api.Common.Models.MythicCasefile;

namespace Mythic.Repo.Api.Common.Services
{
    public interface ICasefileService : IBaseService<MythicCasefileModel>
    {
        Task<IEnumerable<MythicCasefileModel>> GetAll();
        Task<IEnumerable<MythicCasefileModel>> GetManyByPredicate(System.Linq.Expressions.Expression<Func<MythicCasefileModel, bool>> predicate);
    }
}
