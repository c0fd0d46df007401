/*
 * Holds shared Error values, each pairing a numeric code string with a message about a database
 * failure.
 */
using Mythic.Core.ProjectCore.Errors;

namespace Mythic.Repo.Api.Common.Utils;

public static class ErrorUtil
{
    public static readonly Error DbExecutionFailed = new()
    {
        code = "003001",
        message = "Database execution failed during operation."
    };
        
    public static readonly Error DbFailedToGetData = new()
    {
        code = "003002",
        message = "MongoDB failed to get data"
    };
}
