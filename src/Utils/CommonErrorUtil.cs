/*
 * Defines shared Error instances whose codes are six-digit strings starting with "103". The
 * summary comments split them into ranges: general, mythic, CAB, CCQ, casefile, player, record,
 * vote and internal errors. Each field is a static readonly reference created once, so every
 * caller that uses a field such as PlayerNotExist gets the same object. Within a block, codes rise
 * by one from the start of the range, and a new entry takes the next unused number.
 */
using Mythic.Core.Log.Errors;

namespace Mythic.Repo.Api.Common.Utils
{
    /// <summary>
    /// Utility for handled error
    /// </summary>
    public static class CommonErrorUtil
    {
        /// <summary>
        /// 103000-103099 for general error
        /// </summary>
        public static readonly Error InsufficientParams = new()
        {
            code = "103000",
            message = "Insufficient Parameter"
        };

        /// <summary>
        /// This is the next general code after InsufficientParams; the general codes run from
        /// 103000 to 103006 with no gaps.
        /// </summary>
        public static readonly Error PlayerIDNotFound = new()
        {
            code = "103001",
            message = "Player ID Not Found"
        };

        /// <summary>
        /// Authorization failures use the general range and have no block of their own.
        /// </summary>
        public static readonly Error AuthTokenInvalid = new()
        {
            code = "103002",
            message = "Authorization Token Invalid"
        };

        public static readonly Error InvalidOperation = new()
        {
            code = "103003",
            message = "Invalid Operation"
        };

        /// <summary>
        /// This is 103004, the last general code before the health-check pair.
        /// </summary>
        public static readonly Error InvalidRequestDetected = new()
        {
            code = "103004",
            message = "Invalid Request Detected"
        };

        /// <summary>
        /// The health-check pair differs only in the Get or Create suffix of its message and in its
        /// code, 103005 or 103006.
        /// </summary>
        public static readonly Error HealthCheckGetFailed = new()
        {
            code = "103005",
            message = "Health Check Failed - Get"
        };

        /// <summary>
        /// This is the last general code in use, so the next general error would take 103007, and
        /// the block ends at 103099.
        /// </summary>
        public static readonly Error HealthCheckCreateFailed = new()
        {
            code = "103006",
            message = "Health Check Failed - Create"
        };

        /// <summary>
        /// 103100-103199 for Mythic error service
        /// </summary>
        public static readonly Error BaseArticleNotExist = new()
        {
            code = "103100",
            message = "Base article does not exist or malformed"
        };

        /// <summary>
        /// This has the same message as BaseArticleNotExist, so only code 103101 tells a list
        /// failure from a single-item one.
        /// </summary>
        public static readonly Error BaseArticleListNotExist = new()
        {
            code = "103101",
            message = "Base article does not exist or malformed"
        };

        /// <summary>
        /// Mythic records take the next single-then-list pair, starting at 103102.
        /// </summary>
        public static readonly Error MythicRecordNotExist = new()
        {
            code = "103102",
            message = "Mythic record does not exist or malformed"
        };

        /// <summary>
        /// This has the same message as MythicRecordNotExist; only code 103103 marks the list case.
        /// </summary>
        public static readonly Error MythicRecordListNotExist = new()
        {
            code = "103103",
            message = "Mythic record does not exist or malformed"
        };

        /// <summary>
        /// The casefile pair continues the single-then-list pattern, starting at 103104.
        /// </summary>
        public static readonly Error MythicCasefileNotExist = new()
        {
            code = "103104",
            message = "Mythic casefile does not exist or malformed"
        };

        /// <summary>
        /// This has the same message as MythicCasefileNotExist; only the code differs.
        /// </summary>
        public static readonly Error MythicCasefileListNotExist = new()
        {
            code = "103105",
            message = "Mythic casefile does not exist or malformed"
        };

        /// <summary>
        /// This list error has no single-item partner, and 103106 is the last mythic code, so the
        /// next one would be 103107.
        /// </summary>
        public static readonly Error BaseMythicListNotExist = new()
        {
            code = "103106",
            message = "Base mythic list does not exist or malformed"
        };

        /// <summary>
        /// 103200-103299 for Article(CAB) error service
        /// </summary>
        public static readonly Error CabNotExist = new()
        {
            code = "103200",
            message = "CAB does not exist or malformed"
        };

        /// <summary>
        /// This is the list partner of CabNotExist; unlike the mythic pairs, its message names the
        /// list.
        /// </summary>
        public static readonly Error CabListNotExist = new()
        {
            code = "103201",
            message = "CAB list does not exist or malformed"
        };

        /// <summary>
        /// 103220-103239 for CCQ error service
        /// </summary>
        public static readonly Error CcqNotExist = new()
        {
            code = "103220",
            message = "CCQ does not exist or malformed"
        };

        /// <summary>
        /// This is the list partner of CcqNotExist at 103220, and each later block also pairs a
        /// single-item code with the code after it.
        /// </summary>
        public static readonly Error CcqListNotExist = new()
        {
            code = "103221",
            message = "CCQ list does not exist or malformed"
        };

        /// <summary>
        /// 103240-103259 for Casefile(CF) error service
        /// </summary>
        public static readonly Error CasefileNotExist = new()
        {
            code = "103240",
            message = "Casefile does not exist or malformed"
        };

        /// <summary>
        /// The casefile list code, 103241, follows CasefileNotExist at 103240.
        /// </summary>
        public static readonly Error CasefileListNotExist = new()
        {
            code = "103241",
            message = "Casefile list does not exist or malformed"
        };

        /// <summary>
        /// 103260-103279 for Player error service
        /// </summary>
        public static readonly Error PlayerNotExist = new()
        {
            code = "103260",
            message = "Player does not exist or malformed"
        };

        /// <summary>
        /// The player list code, 103261, follows the single-player code at 103260.
        /// </summary>
        public static readonly Error PlayerListNotExist = new()
        {
            code = "103261",
            message = "Player list does not exist or malformed"
        };

        /// <summary>
        /// 103280-103299 for record error service
        /// </summary>
        public static readonly Error RecordNotExist = new()
        {
            code = "103280",
            message = "Record does not exist or malformed"
        };

        /// <summary>
        /// The record list code, 103281, follows RecordNotExist at 103280.
        /// </summary>
        public static readonly Error RecordListNotExist = new()
        {
            code = "103281",
            message = "Record list does not exist or malformed"
        };

        /// <summary>
        /// 103300-103319 for vote error service
        /// </summary>
        public static readonly Error VoteNotExist = new()
        {
            code = "103300",
            message = "Vote does not exist or malformed"
        };

        /// <summary>
        /// This is the last vote code in use; the range ends at 103319, so 18 more vote errors fit,
        /// from 103302 to 103319.
        /// </summary>
        public static readonly Error VoteListNotExist = new()
        {
            code = "103301",
            message = "Vote list does not exist or malformed"
        };

        /// <summary>
        ///  103900 - 103999 For Internal Server Error
        /// </summary>
        public static readonly Error ContentNotFound = new()
        {
            code = "103900",
            message = "Content Not Found"
        };

        /// <summary>
        /// Internal codes rise by one from 103900 with no gaps.
        /// </summary>
        public static readonly Error MailServiceError = new()
        {
            code = "103901",
            message = "Email Service Error"
        };

        public static readonly Error ServiceUnavailable = new()
        {
            code = "103902",
            message = "Service Unavailable"
        };

        /// <summary>
        /// DbExecutionFailed and DbException are separate codes, 103903 and 103904: one message
        /// names a failed execution and the other an exception during a database operation.
        /// </summary>
        public static readonly Error DbExecutionFailed = new()
        {
            code = "103903",
            message = "Database execution failed during operation."
        };

        public static readonly Error DbException = new()
        {
            code = "103904",
            message = "Exception occured during database operation."
        };

        public static readonly Error FailedInitDatabase = new()
        {
            code = "103905",
            message = "Failed init database"
        };

        /// <summary>
        /// This is a generic internal code, 103906, placed among more specific service and database
        /// failures.
        /// </summary>
        public static readonly Error InternalServerError = new()
        {
            code = "103906",
            message = "Internal server error"
        };

        public static readonly Error CacheFailed = new()
        {
            code = "103907",
            message = "Failed to do caching operation."
        };

        /// <summary>
        /// This is the last internal code in use, so the next internal error would take 103909.
        /// </summary>
        public static readonly Error AccountServiceError = new()
        {
            code = "103908",
            message = "Account Service Error"
        };
    }
}
