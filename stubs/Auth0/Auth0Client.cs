// Stand-in for the Auth0 OIDC client for WPF (assembly Auth0.OidcClient) and the Auth0 sign-in
// service behind it, which is not served here and is not rebuilt. It shows no sign-in page: LoginAsync
// signs in the user whose claims the file auth0-user.json beside this assembly lists (a claim type
// with a list of values gives one claim a value), and answers an error result when there is no such
// file. LogoutAsync has no session to end.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using System.Windows;
using Duende.IdentityModel.OidcClient;
using Newtonsoft.Json.Linq;

namespace Auth0.OidcClient
{
    public class Auth0ClientOptions
    {
        public string Domain { get; set; }
        public string ClientId { get; set; }
        public WebBrowserBrowser Browser { get; set; }
        public string RedirectUri { get; set; }
        public string PostLogoutRedirectUri { get; set; }
    }

    /// <summary>
    /// Would show the sign-in pages in the window that the factory gives; the stand-in shows none.
    /// </summary>
    public class WebBrowserBrowser
    {
        public WebBrowserBrowser(Func<Window> windowFactory, bool shouldCloseWindow) { }
    }

    public class Auth0Client
    {
        private static readonly string UserFile = Path.Combine(Path.GetDirectoryName(typeof(Auth0Client).Assembly.Location), "auth0-user.json");

        public Auth0Client(Auth0ClientOptions options) { }

        public Task<LoginResult> LoginAsync(IDictionary<string, string> extraParameters = null)
        {
            if (!File.Exists(UserFile))
                return Task.FromResult(new LoginResult("login_required", "No user is signed in to the sign-in service."));

            var claims = new List<Claim>();
            foreach (var property in JObject.Parse(File.ReadAllText(UserFile)).Properties())
            {
                var values = property.Value is JArray list ? list.Values<string>() : new[] { (string)property.Value };
                claims.AddRange(values.Select(value => new Claim(property.Name, value)));
            }
            return Task.FromResult<LoginResult>(new SignedInResult(new ClaimsPrincipal(new ClaimsIdentity(claims, "Auth0"))));
        }

        public Task LogoutAsync()
        {
            return Task.CompletedTask;
        }

        private class SignedInResult : LoginResult
        {
            private readonly ClaimsPrincipal user;

            public SignedInResult(ClaimsPrincipal user)
            {
                this.user = user;
            }

            public override ClaimsPrincipal User => user;
        }
    }
}
