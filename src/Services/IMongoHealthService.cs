namespace Mythic.Repo.Api.Common.Services;

public interface IMongoHealthService
{
    /// <summary>
    /// Returns true or throws ErrorException; the shown implementation never returns false.
    /// </summary>
    Task<bool> CheckMongoDB();
}
