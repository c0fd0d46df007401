/*
 * Declares the repository contract for ArticleModel by inheriting IBaseMongoRepository.
 */
using Mythic.Core.Interfaces.MongoDB;
using Mythic.Repo.Api.Common.Models.Article;

namespace Mythic.Repo.Api.Common.Interfaces.Article
{
    public interface IArticleRepository : IBaseMongoRepository<ArticleModel>
    {
    }
}
