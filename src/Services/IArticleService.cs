/*
 * Adds article queries to the generic contract: listing all articles, filtering by archetype or by
 * folder number, and a Create that returns the article.
 */
using Mythic.Repo.Api.Common.Enums;
using Mythic.Repo.Api.Common.Models.Article;

namespace Mythic.Repo.Api.Common.Services
{
    public interface IArticleService : IBaseService<ArticleModel>
    {
        Task<IEnumerable<ArticleModel>> GetAll();
        Task<IEnumerable<ArticleModel>> GetAllByArchetype(Archetype archetype);
        Task<IEnumerable<ArticleModel>> GetAllByFolder(int folder);
        Task<ArticleModel> Create(ArticleModel articleModel);
    }
}
