/*
 * Extends the generic contract for base mythic models with a full listing, a Create that returns
 * the model, and a multi-fetch by predicate.
 */
using Mythic.Repo.Api.Common.Models.BaseMythic;

namespace Mythic.Repo.Api.Common.Services
{
    public interface IBaseMythicService: IBaseService<BaseMythicModel>
    {
        Task<IEnumerable<BaseMythicModel>> GetAll();
        Task<BaseMythicModel> Create(BaseMythicModel articleModel);
        Task<IEnumerable<BaseMythicModel>> GetManyByPredicate(System.Linq.Expressions.Expression<Func<BaseMythicModel, bool>> predicate);
    }
}
