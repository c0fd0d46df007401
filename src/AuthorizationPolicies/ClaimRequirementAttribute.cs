using Microsoft.AspNetCore.Mvc;
using System.Security.Claims;

namespace Mythic.Repo.Api.Common.AuthorizationPolicies
{
    /// <summary>
    /// Attribute to add to the actions to require
    /// </summary>
    public class ClaimRequirementAttribute : TypeFilterAttribute
    {
        public ClaimRequirementAttribute(string claimType, string claimValue) : base(typeof(ClaimRequirementFilter))
        {
            // TypeFilterAttribute passes these arguments to ClaimRequirementFilter's constructor,
            // so this single Claim must match its parameter.
            Arguments = new object[] {new Claim(claimType, claimValue) };
        }
    }
}
