/*
 * Fetches a model by question id, at random for a first question, or as a random bouncer between
 * minProgress and maxProgress.
 */
using Mythic.Repo.Api.Common.Models.CCQ;

namespace Mythic.Repo.Api.Common.Services
{
    public interface ICcqService
    {
        Task<CcqModel> Get(string questionId);
        Task<CcqModel> GetRandomForFirstQuestion();
        Task<CcqModel> GetRandomBouncer(int minProgress, int maxProgress);
    }
}
