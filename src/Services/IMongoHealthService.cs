namespace Mythic.Repo.Api.Common.Services;

public interface IMongoHealthService
{
    /// <summary>
    /// Returns true when the test record is written and read back, false when it is not read back,
    /// and throws ErrorException when either step fails.
    /// </summary>
    Task<bool> CheckMongoDB();
}
