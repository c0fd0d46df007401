/*
 * Pairs a shared BaseMythicModel record with an article payload of type T, held in MyhticArticle.
 */
using Mythic.Repo.Api.Common.Models.BaseMythic;


namespace Mythic.Repo.Api.Common.Data.MythicArticle
{
    public sealed class MythicArticleData<T>
    {
        public BaseMythicModel BaseMythic;
        public T MyhticArticle;
    }
}
