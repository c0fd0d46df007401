// Stand-in for Mythic.Core's logging (Mythic.Core is the maker's core library and is not served):
// ICoreLogger and its CoreLogger write coded errors to a Serilog logger, and ErrorFactory makes the
// database errors that the repositories' callers log.
using Mythic.Core.Interfaces.Log;
using Error = Mythic.Core.Log.Errors.Error;

namespace Mythic.Core.Interfaces.Log
{
    public interface ICoreLogger
    {
        void LogWarning(Error error, string message, string details, string methodName = "");
        void LogError(Error error, string message, string details, Exception exception, string methodName = "");
        void LogCritical(Error error, string message, string details, Exception? exception = null, string methodName = "");
    }

    public interface IErrorFactory
    {
        Error CreateDbFailedCountData();
        Error CreateDbExecutionFailed();
        Error CreateDbFailedToGetData();
    }
}

namespace Mythic.Core.Log.Logger
{
    public class CoreLogger : ICoreLogger
    {
        private const string Template = "[{Code}] {ErrorMessage}: {Message} ({Details}) in {MethodName}";
        private readonly Serilog.ILogger _logger;

        public CoreLogger(Serilog.ILogger logger)
        {
            _logger = logger;
        }

        public void LogWarning(Error error, string message, string details, string methodName = "") =>
            _logger.Warning(Template, error.code, error.message, message, details, methodName);

        public void LogError(Error error, string message, string details, Exception exception, string methodName = "") =>
            _logger.Error(exception, Template, error.code, error.message, message, details, methodName);

        public void LogCritical(Error error, string message, string details, Exception? exception = null, string methodName = "") =>
            _logger.Fatal(exception, Template, error.code, error.message, message, details, methodName);
    }
}

namespace Mythic.Core.Log.Utils
{
    public class ErrorFactory : IErrorFactory
    {
        public Error CreateDbFailedCountData() => new() { code = "003003", message = "Database failed to count data" };

        public Error CreateDbExecutionFailed() => new() { code = "003001", message = "Database execution failed during operation." };

        public Error CreateDbFailedToGetData() => new() { code = "003002", message = "Database failed to get data" };
    }
}
