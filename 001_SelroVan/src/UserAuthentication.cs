using System;
using System.Security.Authentication;
using System.Windows;
using Serilog;

namespace SelroVan {
    /// <summary>
    /// Holds the secrets from the most recent successful login only; a failed login leaves the
    /// previous values in place.
    /// </summary>
    public class UserAuthentication : IUserAuthentication {
        private string accPassword { get; set; }
        private string accCryptoPassword { get; set; }
        private string accCryptoPasswordTemp { get; set; }
        private string jsonSecureKey { get; set; }

        private UserControl1 Auth0Window;

        /// <summary>
        /// A logging setup failure is shown to the user but not rethrown, so authentication still
        /// proceeds with whatever logger was configured before.
        /// </summary>
        public UserAuthentication() {
            try {
                //Setup logging
                Serilog.Log.Logger = new Serilog.LoggerConfiguration()
                                                     .MinimumLevel.Debug()
                                                     .WriteTo.File(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TORVIDEX_Authorization.txt"), outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 1000000000, rollingInterval: RollingInterval.Day, rollOnFileSizeLimit: true, retainedFileCountLimit: 1)
                                                     .CreateLogger();
            } catch (Exception ex) {
                MessageBox.Show("An exception Occurred during authentication when setting up logging please contact support at support@helpdesk.example, exception: " + ex.Message, "Logging Exception", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Shows the login dialog modally and copies the claim-derived secrets out of it. Returns
        /// isLoggedIn, not the dialog result, on success.
        /// </summary>
        private bool Authenticate(Constants.Clients selectedApp, out string role, out string errorDescription) {
            role = String.Empty;
            errorDescription = String.Empty;

            Auth0Window = new UserControl1(selectedApp);
            var result = Auth0Window.ShowDialog();

            UserAuthenticationResults authResults = Auth0Window.userAuthenticationResults;
            // The dialog result is true only when the Closing handler saw a logged-in result, so
            // both checks guard against a window closed by the user or by an error.
            if (result == true && authResults != null) {
                role = authResults.userRoles;
                accCryptoPasswordTemp = authResults.accCryptoPasswordTemp;
                accCryptoPassword = authResults.accCryptoPassword;
                accPassword = authResults.accPassword;
                jsonSecureKey = authResults.jsonSecureKey;
                Log.Information("User was successfully logged into the system");
                return authResults.isLoggedIn;
            } else {
                // loginResults is null only if results were never set; a cancelled or failed
                // dialog with no results leaves errorDescription empty.
                if (authResults != null && authResults.loginResults.IsError == true) {
                    errorDescription = authResults.loginResults.ErrorDescription;
                }
                Log.Information("User was not successfully logged into the system");
                return false;
            }
        }

        //This function sends a call to the authentication portal requesting authentication for the Fab Manager client id.
        //The user will be given the option to login, logout, select forgot password, or cancel login. Once the action is completed 
        //the authentication portal will return info regarding the user and their login status.
        public bool AuthenticateFabricationManager(out string roles, out string errorDescription) {
            return Authenticate(Constants.Clients.Fabrication_Manager, out roles, out errorDescription);
        }

        //This function sends a call to the authentication portal requesting authentication for the ProWrite S9 client id.
        //The user will be given the option to login, logout, select forgot password, or cancel login. Once the action is completed 
        //the authentication portal will return info regarding the user and their login status.
        public bool AuthenticateProWriteS9(out string roles, out string errorDescription) {
            return Authenticate(Constants.Clients.ProWriteS9, out roles, out errorDescription);
        }

        //This function sends a call to the authentication portal requesting authentication for the ProWrite D1 client id.
        //The user will be given the option to login, logout, select forgot password, or cancel login. Once the action is completed 
        //the authentication portal will return info regarding the user and their login status.
        public bool AuthenticateProWriteD1(out string roles, out string errorDescription) {
            return Authenticate(Constants.Clients.ProWriteD1, out roles, out errorDescription);
        }

        //This function sends a call to the authentication portal requesting authentication for the Design Calculations client id.
        //The user will be given the option to login, logout, select forgot password, or cancel login. Once the action is completed 
        //the authentication portal will return info regarding the user and their login status.
        public bool AuthenticateDesignCalcs(out string roles, out string errorDescription) {
            return Authenticate(Constants.Clients.DesignCalcs, out roles, out errorDescription);
        }

        public bool AuthenticateFinglow(out string roles, out string errorDescription) {
            return Authenticate(Constants.Clients.Finglow, out roles, out errorDescription);
        }

        public bool AuthenticatePRGStartPro(out string roles, out string errorDescription) {
            return Authenticate(Constants.Clients.PRGStartPro, out roles, out errorDescription);
        }

        //This function calls the code to log a user out of their credentials.
        public void LogoutUser() {
            // Logout needs the Auth0 client held by the last dialog; before any Authenticate call
            // there is nothing to log out of, so this does nothing.
            if (Auth0Window != null) {
                Log.Information("Logging user out");
                Auth0Window.Logout_User();
            }
        }

        public string GetAccPassword() {
            return accPassword;
        }

        public string GetAccCryptoPassword() {
            return accCryptoPassword;
        }

        public string GetAccCryptoPasswordTemp() {
            return accCryptoPasswordTemp;
        }

        public string GetJsonSecureKey() {
            return jsonSecureKey;
        }
    }
}
