/*
 * Carries one sign-in dialog's outcome back to its caller: joined roles, the success flag, the
 * LoginResult that holds error details, and four values copied from token claims.
 */
using Duende.IdentityModel.OidcClient;

namespace SelroVan {
    public class UserAuthenticationResults {
        public string userRoles { get; private set; }
        public bool isLoggedIn { get; private set; }   
        public LoginResult loginResults { get; private set; }
        public string accPassword { get; set; }
        public string accCryptoPassword { get; set; }
        public string accCryptoPasswordTemp { get; set; }
        public string jsonSecureKey { get; set; }

        /// <summary>
        /// On failure PerformAuthentication passes only the first three arguments, so the four
        /// claim values stay null; on success each holds its claim's value or an empty string.
        /// </summary>
        public UserAuthenticationResults(string userRoles, bool isLoggedIn, LoginResult loginResults, string accPassword = null, string accCryptoPassword = null, string accCryptoPasswordTemp = null, string jsonSecureKey = null) {
            this.userRoles = userRoles;
            this.isLoggedIn = isLoggedIn;
            this.loginResults = loginResults;
            this.accPassword = accPassword;
            this.accCryptoPassword = accCryptoPassword;
            this.accCryptoPasswordTemp = accCryptoPasswordTemp;
            this.jsonSecureKey = jsonSecureKey;
        }
    }
}
