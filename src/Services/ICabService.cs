/*
 * Fetches a single model either by question id or by numeric type.
 */
using Mythic.Repo.Api.Common.Models.CABModel;

namespace Mythic.Repo.Api.Common.Services
{
    public interface ICabService
    {
        Task<CabModel> Get(string questionId);
        Task<CabModel> GetByType(int type);
    }
}
