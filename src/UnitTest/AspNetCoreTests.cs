/*
 * Runs an in-memory ASP.NET Core host to test the library's id-token handling, its
 * ClaimRequirement attribute and its view renderer. Each request carries a bearer access token
 * signed with WebHost.Key, plus an optional id_token header. The tests check that a valid id
 * token's entitlement reaches the principal, and that a wrong type, key or subject gives 401. They
 * also check that ClaimRequirement gives 403 without the exact claim, and that
 * CsHtmlToStringRenderer renders a view or names the locations it searched. All facts in the class
 * share one WebHost fixture.
 */
using System.Net;
using System.Security.Claims;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;
using Mythic.Repo.Api.Common.AuthorizationPolicies;
using Mythic.Repo.Api.Common.Models.Player;
using Mythic.Repo.Api.Common.Services.Utils.Renderer;
using Xunit;

namespace Mythic.Repo.Api.Common.UnitTest
{
    /// <summary>
    /// The caller's controller: a bearer-authenticated user's entitlements, and an action that
    /// requires the premium entitlement.
    /// </summary>
    [Authorize]
    public sealed class EntitlementController : Controller
    {
        [HttpGet("entitlement")]
        public string Entitlement() => string.Join(",", User.FindAll("entitlement").Select(c => c.Value));

        [HttpGet("premium")]
        [ClaimRequirement("entitlement", "premium")]
        public string Premium() => "premium content";
    }

    /// <summary>
    /// An ASP.NET Core host as a caller sets one up: JWT bearer authentication whose events are
    /// IdTokenEventHandler.Instance, MVC with the views of this assembly, and the renderer.
    /// </summary>
    public sealed class WebHost : IAsyncLifetime
    {
        /// <summary>
        /// One fixed 64-byte key is used both to sign tokens in Token and to validate them, so a
        /// token verifies unless another key is passed.
        /// </summary>
        public static readonly SymmetricSecurityKey Key = new(Enumerable.Range(1, 64).Select(i => (byte)i).ToArray());
        public WebApplication App = null!;
        public HttpClient Client = null!;

        public async Task InitializeAsync()
        {
            // ApplicationName decides which assembly MVC scans for controllers and views; naming
            // this assembly lets EntitlementController and the PlayerCard view be found.
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ApplicationName = typeof(WebHost).Assembly.GetName().Name });
            // UseTestServer swaps Kestrel for an in-memory server, which the client from
            // GetTestClient talks to.
            builder.WebHost.UseTestServer();
            builder.Services.AddControllersWithViews();
            builder.Services.AddHttpContextAccessor();
            builder.Services.AddTransient<CsHtmlToStringRenderer>();
            builder.Services.AddAuthentication(JwtBearerDefaults.AuthenticationScheme).AddJwtBearer(options =>
            {
                // Issuer and audience checks are off because tokens from Token carry neither;
                // signatures are still checked against Key.
                options.TokenValidationParameters = new TokenValidationParameters { ValidateIssuer = false, ValidateAudience = false, IssuerSigningKey = Key };
                // The tests show these events reading the id_token header and adding its
                // entitlement claims, or failing authentication when that token is invalid.
                options.Events = IdTokenEventHandler.Instance;
            });
            App = builder.Build();
            // Authentication must run before authorization so that User is set when the Authorize
            // and ClaimRequirement checks run.
            App.UseAuthentication();
            App.UseAuthorization();
            App.MapControllers();
            await App.StartAsync();
            Client = App.GetTestClient();
        }

        public Task DisposeAsync() => App.DisposeAsync().AsTask();

        /// <summary>
        /// The type argument becomes the typ header; the token always has a sub claim (default
        /// "ayu") and has an entitlement claim only when one is given.
        /// </summary>
        public static string Token(string type, string? entitlement = null, SecurityKey? key = null, string subject = "ayu")
        {
            var claims = new List<Claim> { new("sub", subject) };
            if (entitlement != null) claims.Add(new("entitlement", entitlement));
            return new JsonWebTokenHandler().CreateToken(new SecurityTokenDescriptor
            {
                TokenType = type,
                Subject = new ClaimsIdentity(claims),
                SigningCredentials = new SigningCredentials(key ?? Key, SecurityAlgorithms.HmacSha256),
            });
        }

        public async Task<HttpResponseMessage> Send(string path, string? idToken)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, path);
            // The access token is always valid, with typ "JWT", the default key and subject "ayu";
            // only the id token varies between tests.
            request.Headers.Authorization = new("Bearer", Token("JWT"));
            if (idToken != null) request.Headers.Add("id_token", idToken);
            return await Client.SendAsync(request);
        }
    }

    public class AspNetCoreTests : IClassFixture<WebHost>
    {
        private readonly WebHost _host;

        public AspNetCoreTests(WebHost host)
        {
            _host = host;
        }

        [Fact]
        public async Task ValidIdTokenAddsItsEntitlementToThePrincipal()
        {
            var response = await _host.Send("/entitlement", WebHost.Token("at+jwt", "premium"));

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Equal("premium", await response.Content.ReadAsStringAsync());
            // Without an id_token header, no entitlement claim reaches the principal, so the body
            // is empty.
            Assert.Equal("", await (await _host.Send("/entitlement", null)).Content.ReadAsStringAsync());
        }

        /// <summary>
        /// Each case changes one thing from a valid id token: typ JWT instead of at+jwt, a
        /// different signing key, or a subject other than the access token's "ayu".
        /// </summary>
        [Theory]
        [InlineData("JWT", false, "ayu")]
        [InlineData("at+jwt", true, "ayu")]
        [InlineData("at+jwt", false, "another player")]
        public async Task IdTokenOfAnotherTypeSignatureOrSubjectFailsAuthentication(string type, bool otherKey, string subject)
        {
            // A key that differs from WebHost.Key, so the id token's signature fails validation.
            var key = otherKey ? new SymmetricSecurityKey(new byte[64]) : null;

            var response = await _host.Send("/entitlement", WebHost.Token(type, "premium", key, subject));

            // The access token is valid, yet the bad id token fails the whole authentication and
            // gives 401.
            Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
        }

        [Fact]
        public async Task ClaimRequirementForbidsAUserWithoutTheClaim()
        {
            var allowed = await _host.Send("/premium", WebHost.Token("at+jwt", "premium"));
            Assert.Equal("premium content", await allowed.Content.ReadAsStringAsync());

            Assert.Equal(HttpStatusCode.Forbidden, (await _host.Send("/premium", WebHost.Token("at+jwt", "basic"))).StatusCode);
            Assert.Equal(HttpStatusCode.Forbidden, (await _host.Send("/premium", WebHost.Token("at+jwt", "nonpremium"))).StatusCode);
            // With no id token the user is authenticated but has no entitlement claim, so the
            // result is 403 rather than 401.
            Assert.Equal(HttpStatusCode.Forbidden, (await _host.Send("/premium", null)).StatusCode);
        }

        private CsHtmlToStringRenderer Renderer(IServiceScope scope)
        {
            // Outside a real request there is no HttpContext, so one whose RequestServices is this
            // scope is placed on the accessor before the renderer is resolved.
            scope.ServiceProvider.GetRequiredService<IHttpContextAccessor>().HttpContext = new DefaultHttpContext { RequestServices = scope.ServiceProvider };
            return scope.ServiceProvider.GetRequiredService<CsHtmlToStringRenderer>();
        }

        [Fact]
        public async Task RendersAViewWithItsModelToAString()
        {
            using var scope = _host.App.Services.CreateScope();

            // With Nickname "Ayu" and Stage 3 the view yields "<p>Ayu is at stage 3</p>"; Trim
            // removes the whitespace around the view's markup.
            var html = await Renderer(scope).RenderViewToStringAsync("PlayerCard", new PlayerModel { Nickname = "Ayu", Stage = 3 });

            Assert.Equal("<p>Ayu is at stage 3</p>", html.Trim());
        }

        [Fact]
        public async Task UnknownViewThrowsWithTheSearchedLocations()
        {
            using var scope = _host.App.Services.CreateScope();

            var exception = await Assert.ThrowsAsync<InvalidOperationException>(() => Renderer(scope).RenderViewToStringAsync("Missing", new PlayerModel()));

            // The InvalidOperationException message names the view and lists the searched
            // locations, including the shared views folder.
            Assert.Contains("Unable to find view 'Missing'", exception.Message);
            Assert.Contains("/Views/Shared/Missing.cshtml", exception.Message);
        }
    }
}
