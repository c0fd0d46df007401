/*
 * Holds shared Error instances with five-digit codes, kept apart from the six-digit "103" codes in
 * CommonErrorUtil. The leading digit groups them: 1 for rejected input, 3 for CCQ completion state
 * and 5 for failed updates. Each field is static readonly, so it is built once and shared by every
 * caller.
 */
using Mythic.Core.Log.Errors;

namespace Mythic.Repo.Api.Common.Templates
{
    /// <summary>
    /// Template for handled error from catch operation
    /// </summary>
    public static class ErrorMythicTemplate
    {
        public static readonly Error IdNotValid = new()
        {
            code = "10001",
            message = "Id is not valid"
        };

        public static readonly Error FileNotValid = new()
        {
            code = "10002",
            message = "File uploaded is not valid"
        };

        public static readonly Error ParameterNotValid = new()
        {
            code = "10003",
            message = "Parameter is not valid"
        };

        /// <summary>
        /// This pair covers both outcomes of the completed-CCQ check, with codes 30001 and 30002.
        /// </summary>
        public static readonly Error CcqHasBeenFinished = new()
        {
            code = "30001",
            message = "Ccq has been finished before"
        };

        public static readonly Error CcqHasNotBeenFinished = new()
        {
            code = "30002",
            message = "Ccq has not been finished"
        };

        public static readonly Error UpdateDataFailed = new()
        {
            code = "50001",
            message = "Data Update in DB has failed"
        };
    }
}
