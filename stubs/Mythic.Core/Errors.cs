// Stand-in for Mythic.Core's error types (Mythic.Core is the maker's core library and is not
// served): an error is a code and a message, ErrorException carries one, and AgateLogError writes
// one to a Serilog logger.
using Serilog;

namespace Mythic.Core.ProjectCore.Errors
{
    public class Error
    {
        public string code = string.Empty;
        public string message = string.Empty;
    }

    public class ErrorException : Exception
    {
        public Error Error { get; }

        public ErrorException(Error error) : base(error.message)
        {
            Error = error;
        }
    }
}

namespace Mythic.Core.Log.Errors
{
    public class Error : ProjectCore.Errors.Error
    {
    }
}

namespace Mythic.Core.ProjectCore.Extensions
{
    using Mythic.Core.ProjectCore.Errors;

    public static class LoggerExtensions
    {
        public static void AgateLogError(this ILogger logger, Error error, string message, string details = "", Exception? exception = null)
        {
            logger.Error(exception, "[{Code}] {ErrorMessage}: {Message} {Details}", error.code, error.message, message, details);
        }
    }
}
