/*
 * Internal contract for creating and reading HealthModel documents, which the registration hands
 * to MongoHealthService.
 */
using System.Linq.Expressions;
using Mythic.Repo.Api.Common.Models.HealthModel;

namespace Mythic.Repo.Api.Common.Repositories;

internal interface IMongoHealthRepository
{
    Task<bool> Create(HealthModel model);
    Task<HealthModel> Get(Expression<Func<HealthModel, bool>> predicate);
}
