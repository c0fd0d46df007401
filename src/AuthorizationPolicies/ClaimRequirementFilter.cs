using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using System.Security.Claims;

namespace Mythic.Repo.Api.Common.AuthorizationPolicies
{
    /// <summary>
    /// Class used to look for a specific claim in the token of the client
    /// </summary>
    public class ClaimRequirementFilter : IAuthorizationFilter
    {
        private readonly Claim _claim;

        public ClaimRequirementFilter(Claim claim)
        {
            _claim = claim;
        }

        public void OnAuthorization(AuthorizationFilterContext context)
        {
            // Type and value must both match exactly, with ordinal and case-sensitive comparison.
            // The claim may come from any identity on the user.
            var hasClaim = context.HttpContext.User.Claims.Any(c => c.Type == _claim.Type 
                && c.Value == _claim.Value);

            if (!hasClaim)
            {
                // Setting Result stops the request with a 403; leaving it null lets the request
                // continue.
                context.Result = new ForbidResult();
            }
        }
    }
}
