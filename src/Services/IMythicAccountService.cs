/*
 * Fetches player data for a list of account ids from a user info endpoint, using an access token.
 */
using Mythic.Repo.Api.Common.Data;

namespace Mythic.Repo.Api.Common.Services
{
    public interface IMythicAccountService
    {
        Task<List<PlayerDataFromMythicAccount>> GetPlayerDataFromMythicAccount(string userInfoUri, string accessToken, List<string> accountIds);
    }
}
