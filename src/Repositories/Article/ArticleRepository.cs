/*
 * Gives ArticleModel documents a repository by passing the shared MythicRepository database name
 * and the literal "Article" to the generic Mongo base class.
 */
using Mythic.Core.Interfaces.Log;
using Mythic.Core.MongoDB;
using Mythic.Core.MongoDB.Repositories.Base;
using Mythic.Core.MongoDB.Utilities;
using Mythic.Repo.Api.Common.Interfaces.Article;
using Mythic.Repo.Api.Common.Models.Article;

namespace Mythic.Repo.Api.Common.Repositories.Article
{
    internal sealed class ArticleRepository : BaseMongoRepository<ArticleModel>, IArticleRepository
    {
        /// <summary>
        /// The connector, logger and error factory go unchanged to the base.
        /// </summary>
        public ArticleRepository(MongoDbConnector mongoDbConnector, ICoreLogger logger, IErrorFactory errorFactory) : base(mongoDbConnector, DatabaseNameUtility.MythicRepository, "Article", logger, errorFactory)
        {
        }
    }
}
