/*
 * Checks a second JWT, sent in an id_token request header, after the bearer token itself has
 * validated, and copies that token's entitlement claim onto the request's principal. One shared
 * instance registers its handler as OnTokenValidated. The handler validates with a copy of the
 * bearer options' validation parameters, widened with the issuer and signing keys from the
 * configuration manager when one is set. Requests without the header pass unchanged. A header
 * token fails authentication if it does not validate, lacks an at+jwt typ header or carries a
 * different subject.
 */
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;

namespace Mythic.Repo.Api.Common.AuthorizationPolicies
{
    public class IdTokenEventHandler : JwtBearerEvents
    {
        static public IdTokenEventHandler Instance { get; } = new IdTokenEventHandler();

        /// <summary>
        /// The constructor is private, so the handler is reached only through Instance.
        /// </summary>
        private IdTokenEventHandler() => OnTokenValidated = TokenValidatedHandler;

        private async Task TokenValidatedHandler(TokenValidatedContext context)
        {
            if (context.Request.Headers.TryGetValue("id_token", out var jsonToken))
            {
                // Read and validate the JWT access token with the bearer token settings
                var validationParameters = context.Options.TokenValidationParameters.Clone();
                // Changes are made on the clone, so the shared bearer options keep their own
                // issuers and keys.
                if (context.Options.ConfigurationManager != null)
                {
                    var configuration = await context.Options.ConfigurationManager.GetConfigurationAsync(context.HttpContext.RequestAborted);
                    if (configuration != null)
                    {
                        var issuers = new[] { configuration.Issuer };
                        // Concat keeps any issuers already configured and appends the metadata
                        // issuer; with none configured, the metadata issuer is used alone.
                        validationParameters.ValidIssuers = validationParameters.ValidIssuers?.Concat(issuers) ?? issuers;
                        // Signing keys are merged the same way: configured keys first, then the
                        // keys from the metadata, or the metadata keys alone.
                        validationParameters.IssuerSigningKeys = validationParameters.IssuerSigningKeys?.Concat(configuration.SigningKeys) ?? configuration.SigningKeys;
                    }
                }

                JwtSecurityToken parsedToken;
                try
                {
                    new JwtSecurityTokenHandler().ValidateToken(jsonToken.ToString(), validationParameters, out var validatedToken);
                    parsedToken = validatedToken as JwtSecurityToken;
                }
                catch (Exception ex) when (ex is SecurityTokenException || ex is ArgumentException)
                {
                    // Only token and argument exceptions become a failed result; any other
                    // exception propagates out of the handler.
                    context.Fail("Invalid token");
                    return;
                }

                // A validated token of another type makes the cast give null, and that is rejected
                // as well.
                if (parsedToken == null)
                {
                    context.Fail("Invalid token");
                    return;
                }

                // Verify token header typ (JWT access tokens MUST use this setting)
                var typHeader = parsedToken.Header.Where(c => c.Key == "typ").FirstOrDefault().Value?.ToString();

                // Verify the id_token belongs to the subject of the bearer token
                var subject = (context.Principal.FindFirst(ClaimTypes.NameIdentifier) ?? context.Principal.FindFirst("sub"))?.Value;

                // Subjects are compared by exact string equality, so an id_token issued for
                // another user is rejected.
                if (typHeader != "at+jwt" || parsedToken.Subject != subject)
                {
                    context.Fail("Invalid token");
                    return;
                }

                // Extract entitlement
                var entitlement = parsedToken.Claims.Where(c => c.Type == "entitlement").FirstOrDefault();

                // Only the first entitlement claim is carried over; with none, the principal is
                // left as it was.
                if (entitlement != null)
                {
                    // Create a new list of claims
                    var claims = new List<Claim>()
                    {
                        new Claim("entitlement", entitlement.Value),
                    };

                    // The claim goes into its own identity, which is added only if no existing
                    // identity already holds the same type and value, so repeated values are not
                    // duplicated.
                    var newIdentity = new ClaimsIdentity(claims);

                    // Check if the Principal has the entitlement claim
                    if (!context.Principal.HasClaim("entitlement", entitlement.Value))
                    {
                        // Add the new ClaimsIdentity to the collection
                        context.Principal.AddIdentity(newIdentity);

                    }

                }

            }
        }
    }
}
