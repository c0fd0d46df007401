/*
 * Probes MongoDB by writing a HealthModel record with a time-stamped test string, then reading it
 * back by that string. A write or read exception is logged with its own health-check code and
 * rethrown as ErrorException with the DbException error. A read that finds nothing is logged and
 * returns false.
 */
using Mythic.Core.ProjectCore.Errors;
using Mythic.Core.ProjectCore.Extensions;
using Mythic.Repo.Api.Common.Repositories;
using Mythic.Repo.Api.Common.Utils;

namespace Mythic.Repo.Api.Common.Services;

public sealed class MongoHealthService : IMongoHealthService
{
    private readonly Serilog.ILogger _logger;
    private readonly IMongoHealthRepository _mongoHealthRepository;

    internal MongoHealthService(IMongoHealthRepository mongoHealthRepository, Serilog.ILogger logger)
    {
        _logger = logger;
        _mongoHealthRepository = mongoHealthRepository;
    }

    public async Task<bool> CheckMongoDB()
    {
        // The value is local time in the current culture's format, to whole seconds, so two checks
        // in the same second write equal strings and the read may match either record.
        var test = new Models.HealthModel.HealthModel
        {
            Test = $"test-{DateTime.Now}"
        };
            
        try
        {
            await _mongoHealthRepository.Create(test);
        }
        catch (Exception ex)
        {
            _logger.AgateLogError(CommonErrorUtil.HealthCheckCreateFailed, "Health check CREATE cannot be executed because an exception has occurred.", "", ex);
            // Only the error code reaches the caller; the original exception survives only in the
            // log entry above.
            throw new ErrorException(CommonErrorUtil.DbException);
        }
            
        try
        {
            var result = await _mongoHealthRepository.Get(models => models.Test == test.Test);

            // A null read is logged, and the check fails.
            if (result == null)
            {
                _logger.AgateLogError(CommonErrorUtil.HealthCheckGetFailed, "Health check GET result is null.");
                return false;
            }
        }
        catch (Exception ex)
        {
            _logger.AgateLogError(CommonErrorUtil.HealthCheckGetFailed, "Health check GET cannot be executed because an exception has occurred.", "", ex);
            throw new ErrorException(CommonErrorUtil.DbException);
        }
            
        // Reached only when the write and the read raised no exception and the record was read back.
        return true;
    }
}
