/*
 * Runs one interactive sign-in as a modal window and leaves the outcome in
 * userAuthenticationResults for the code that called ShowDialog. The constructor picks the
 * development or production domain from an environment variable, takes the client id and registry
 * key from the requested product, and builds the Auth0 client. The Loaded handler then starts
 * PerformAuthentication. Before login, that method checks a shared session file against a digest
 * kept under the product's registry key and logs out when the digest differs or the session has
 * expired. After login it joins the role claims, keeps or removes the session file, copies four
 * claims into the result and closes the window, and the Closing handler turns that result into a
 * true or false dialog outcome.
 */
using Auth0.OidcClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Serilog;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Win32;
using System.IO;
using static SelroVan.Constants;
using Newtonsoft.Json;
using Duende.IdentityModel;
using Duende.IdentityModel.OidcClient;

namespace SelroVan {
    /// <summary>
    /// Interaction logic for Auth0Window.xaml
    /// </summary>
    public partial class UserControl1 : Window {
        /// <summary>
        /// Built at the end of the constructor; it stays null if the constructor fails before that
        /// point, and Logout_User checks for this.
        /// </summary>
        Auth0Client client;
        /// <summary>
        /// Set only when the session file passes the digest check or a new session is written, so
        /// null means there is no usable earlier session.
        /// </summary>
        userSessionInfo sessionInfo;

        // The root key plus this dialog's product, so each dialog has its own key.
        private string applicationKey = Constants.ApplicationKey;

        /// <summary>
        /// Raw values of TORVIDEX_DEVELOPMENT and TORVIDEXCloud; either is null when the variable
        /// is unset.
        /// </summary>
        private string envDevValue;
        private string envCloudValue;

        public UserControl1(Constants.Clients requestedClient) {
            InitializeComponent();

            try {
                // Must run before the branch below, which reads envDevValue.
                ParseEnvVariables();

                string domain = String.Empty;
                string clientIdFM = String.Empty;
                string clientIdPW = String.Empty;
                string clientIdDC = String.Empty;
                string clientIdPRGStartPro = String.Empty;
                string clientIdFG = String.Empty;
                // ToLower makes the test ignore case, so "True" or "TRUE" selects development,
                // while null, "false" or "yes" selects production.
                if (envDevValue != null && envDevValue.ToLower().Equals("true")) {
                    domain = Constants.DevDomainID;
                    clientIdFM = Constants.DevFMClientID;
                    clientIdPW = Constants.DevPWClientID;
                    clientIdDC = Constants.DevDCClientID;
                    clientIdPRGStartPro = Constants.DevPRGStartProClientID;
                    clientIdFG = Constants.DevFGClientID;
                } else {
                    domain = Constants.ProdDomainID;
                    clientIdFM = Constants.ProdFMClientID;
                    clientIdPW = Constants.ProdPWClientID;
                    clientIdDC = Constants.ProdDCClientID;
                    clientIdPRGStartPro = Constants.ProdPRGStartProClientID;
                    clientIdFG = Constants.ProdFGClientID;
                }

                string clientId = string.Empty;
                // Example: ProWriteD1 takes the PW client id it shares with ProWriteS9 and adds
                // "ProWrite D1" to the root key, so the two products sign in with the same client
                // but keep separate session digests.
                switch (requestedClient) {
                    case Constants.Clients.Fabrication_Manager:
                        clientId = clientIdFM;
                        applicationKey += "FabricationManager";
                        break;
                    case Constants.Clients.ProWriteS9:
                        clientId = clientIdPW;
                        applicationKey += "ProWrite S9";
                        break;
                    case Constants.Clients.ProWriteD1:
                        clientId = clientIdPW;
                        applicationKey += "ProWrite D1";
                        break;
                    case Constants.Clients.DesignCalcs:
                        clientId = clientIdDC;
                        applicationKey += "DesignCalc";
                        break;
                    case Constants.Clients.PRGStartPro:
                        clientId = clientIdPRGStartPro;
                        applicationKey += "PRG";
                        break;
                    case Constants.Clients.Finglow:
                        clientId = clientIdFG;
                        applicationKey += "Finglow";
                        break;
                    default:
                        Log.Error("An unsupported client is requesting authorization, client: " + requestedClient.ToString());
                        // The window cannot close before it is shown, so the catch below ends
                        // the dialog as failed.
                        throw new ArgumentException("Unsupported client: " + requestedClient.ToString());
                }

                // clientOptions is a field set up before the constructor body runs, so it already
                // exists here; Domain, ClientId and Browser are all set before the Auth0Client is
                // built from them.
                clientOptions.Domain = domain;
                clientOptions.ClientId = clientId;
                // The sign-in page is shown inside the window that GetAuth0Window returns.
                clientOptions.Browser = new WebBrowserBrowser(GetAuth0Window, false);
                client = new Auth0Client(clientOptions);
                 
                clientOptions.PostLogoutRedirectUri = clientOptions.RedirectUri;
            } catch (Exception ex) {
                Log.Error("An unexpected error occured attempting to start user authentication, error message: " + ex.Message);
                MessageBox.Show("An unexpected error occured attempting to start user authentication. Please contact support at support@helpdesk.example", "Authentication Error", MessageBoxButton.OK, MessageBoxImage.Error);
                // DialogResult can only be set once ShowDialog has shown the window, so it is set
                // when the window loads, in place of starting the sign-in.
                Loaded -= Auth0Window_Loaded;
                Loaded += (sender, args) => DialogResult = false;
            }
        }
        private Window GetAuth0Window() {
            return auth0Window;
        }

        /// <summary>
        /// This method is async void, so it cannot pass failures back to the Loaded handler that
        /// calls it; the catch below handles every exception and ends the dialog as failed.
        /// </summary>
        private async void PerformAuthentication() {
            LoginResult loginResult = null;

            try {
                //This checks for the session file and makes sure it hasn't been tampered with
                if (File.Exists(SessionInfoFile)) {
                    string sessionInfoData = File.ReadAllText(SessionInfoFile);
                    // The digest covers the exact file text, so any change, even to whitespace,
                    // alters it.
                    string sessionHash = sessionInfoData.ToSha256();
                    // Every product uses the same file path, but each keeps the digest under its
                    // own key. A file written by another product finds no value here and takes the
                    // logout branch.
                    string regHash = GetValueFromRegistry(applicationKey, SessionInfoKeyName);

                    //Session file has been tampered with, end session
                    if (regHash == null || sessionHash != regHash) {
                        // Ends the existing session before the login below. sessionInfo stays
                        // null, so after login a new session file is written if a timeout claim is
                        // present.
                        await client.LogoutAsync();
                    }
                    //Session file hasn't been tampered with, now check if the session is still valid
                    else {
                        sessionInfo = JsonConvert.DeserializeObject<userSessionInfo>(sessionInfoData);
                        //If the session has timed out, log the user out
                        if ((DateTime.Now - sessionInfo.initialLoginDate).TotalMinutes > sessionInfo.timeoutMinutes) {
                            await client.LogoutAsync();
                        }
                    }
                }

                // Runs whether or not a logout happened above and waits until the login shown in
                // the window completes.
                loginResult = await Get_Login_Result();

                //Login failed
                if (loginResult.IsError || loginResult.User == null || loginResult.User.Identity == null || !loginResult.User.Identity.IsAuthenticated) {
                    if (loginResult.IsError) {
                        Log.Error("Login result returned an error, login error: " + loginResult.Error);
                    } else {
                        Log.Error("User could not be successfully logged in.");
                    }

                    userAuthenticationResults = new UserAuthenticationResults(null, false, loginResult);
                } else {
                    //Create Roles list
                    string roleVal = String.Empty;
                    var userRoles = from x in loginResult.User.Claims where x.Type == "https://tormerio.com/roles" select x;
                    if (userRoles != null) {
                        // Values are joined with commas in claim order, so roles "admin" and
                        // "viewer" give "admin,viewer". A blank first value leaves roleVal empty,
                        // so the next value is added with no leading comma.
                        foreach (var role in userRoles) {
                            if (String.IsNullOrEmpty(roleVal) || String.IsNullOrWhiteSpace(roleVal)) {
                                roleVal += role.Value;
                            } else {
                                roleVal += "," + role.Value;
                            }
                        }
                    } else {
                        Log.Error("No roles found for this user");
                        DialogResult = false;
                    }

                    //Handle session length
                    var sessionTimeout = from x in loginResult.User.Claims where x.Type == "https://tormerio.com/session_timeout" select x;

                    // The session file is kept only when the token has a timeout claim; without
                    // one, the file and this product's digest are removed.
                    if (sessionTimeout != null && sessionTimeout.Count() > 0) {
                        var sid = from x in loginResult.User.Claims where x.Type == "sid" select x;

                        Directory.CreateDirectory(Path.GetDirectoryName(SessionInfoFile));
                        // sessionInfo is non-null only when the file passed the digest check, so a
                        // file that failed it goes to the else branch and is overwritten. A
                        // matching session id leaves the file as it is, so the timeout keeps
                        // counting from the first login.
                        if (File.Exists(SessionInfoFile) && sessionInfo != null) {
                            //If the session id doesn't match then a new session has been created. Delete the old file and create a new file with the new info
                            if (sessionInfo.sessionId != sid.FirstOrDefault().Value) {
                                // Convert.ToInt32 throws if the timeout claim is not an integer,
                                // and the catch then ends the dialog as failed.
                                sessionInfo = new userSessionInfo(sid.FirstOrDefault().Value, DateTime.Now, Convert.ToInt32(sessionTimeout.FirstOrDefault().Value));
                                //The object is serialized
                                string jsonData = JsonConvert.SerializeObject(sessionInfo);
                                //The object is written to the file
                                File.WriteAllText(SessionInfoFile, jsonData);
                                // The digest is taken from the exact JSON just written, so the
                                // next run's check of the file text matches it.
                                SetValueToRegistry(applicationKey, SessionInfoKeyName, jsonData.ToSha256());
                            }
                        } else {
                            // Reached when no file exists or the existing one failed its check;
                            // the new session's timeout starts now.
                            sessionInfo = new userSessionInfo(sid.FirstOrDefault().Value, DateTime.Now, Convert.ToInt32(sessionTimeout.FirstOrDefault().Value));
                            //The object is serialized
                            string jsonData = JsonConvert.SerializeObject(sessionInfo);
                            //The object is written to the file
                            File.WriteAllText(SessionInfoFile, jsonData);
                            SetValueToRegistry(applicationKey, SessionInfoKeyName, jsonData.ToSha256());
                        }
                    } else {
                        if (File.Exists(SessionInfoFile)) {
                            File.Delete(SessionInfoFile);
                            // The registry value may be missing, e.g. when another product wrote the file.
                            DeleteValueFromRegistry(applicationKey, SessionInfoKeyName);
                        }
                    }

                    //Updating initial password during login
                    string accessPassword = String.Empty;
                    // Each of these four claims is optional: a missing claim leaves an empty
                    // string, and only the first matching claim is used.
                    var accPwd = (from x in loginResult.User.Claims where x.Type == "https://tormerio.com/accPwd" select x).FirstOrDefault();
                    if (accPwd != null) {
                        accessPassword = accPwd.Value;
                    }
                    string accCryptoPwd = String.Empty;
                    var accCryptoPwdVal = (from x in loginResult.User.Claims where x.Type == "https://tormerio.com/accCryptoPwd" select x).FirstOrDefault();
                    if (accCryptoPwdVal != null) {
                        accCryptoPwd = accCryptoPwdVal.Value;
                    }
                    string accTmpCryptoPasswd = String.Empty;
                    var accCryptoPwdTemp = (from x in loginResult.User.Claims where x.Type == "https://tormerio.com/accCryptoPwdTemp" select x).FirstOrDefault();
                    if (accCryptoPwdTemp != null) {
                        accTmpCryptoPasswd = accCryptoPwdTemp.Value;
                    }
                    string jsonKey = String.Empty;
                    var jsonPwd = (from x in loginResult.User.Claims where x.Type == "https://tormerio.com/jsonPwd" select x).FirstOrDefault();
                    if (jsonPwd != null) {
                        jsonKey = jsonPwd.Value;
                    }
                    // isLoggedIn is true here, so the Closing handler sets DialogResult to true.
                    userAuthenticationResults = new UserAuthenticationResults(roleVal, true, loginResult, accessPassword, accCryptoPwd, accTmpCryptoPasswd, jsonKey);
                }
                // Closing raises Auth0Window_Closing, which sets the dialog outcome from
                // userAuthenticationResults.
                this.Close();
            } catch (Exception ex) {
                Log.Error("An unexpected error occured during user authentication, error message: " + ex.Message);
                MessageBox.Show("An unexpected error occured during user authentication. Please contact support at support@helpdesk.example, exception: " + ex.Message, "Authentication Error", MessageBoxButton.OK, MessageBoxImage.Error);
                // userAuthenticationResults may still be null here, and then the caller gets no
                // error description.
                DialogResult = false;
                this.Close();
            }
        }

        /// <summary>
        /// Returns null when the key or the value is missing, and PerformAuthentication treats that
        /// as a failed digest check.
        /// </summary>
        private string GetValueFromRegistry(string subKey, string keyName) {
            var key = Registry.CurrentUser.OpenSubKey(subKey, true);
            string value = key?.GetValue(keyName)?.ToString();
            key?.Close();
            return value;
        }

        /// <summary>
        /// Creates the product key under the current-user hive the first time it is needed, then
        /// writes or replaces the value.
        /// </summary>
        private void SetValueToRegistry(string subKey, string keyName, string keyValue) {
            var key = Registry.CurrentUser.OpenSubKey(subKey, true);
            if (key == null) {
                key = Registry.CurrentUser.CreateSubKey(subKey, true);
            }
            key.SetValue(keyName, keyValue);
            key.Close();
        }

        /// <summary>
        /// Does nothing when the key is missing; passing false to DeleteValue also lets a missing
        /// value pass without an error.
        /// </summary>
        private void DeleteValueFromRegistry(string subKey, string keyName) {
            var key = Registry.CurrentUser.OpenSubKey(subKey, true);
            if (key != null) {
                key.DeleteValue(keyName, false);
            }
            key?.Close();
        }

        private async Task<LoginResult> Get_Login_Result() {
            LoginResult loginResult;

            // The "Cloud" connection is requested only when TORVIDEXCloud is "true" and
            // TORVIDEX_DEVELOPMENT is explicitly "false"; an unset dev variable falls to the plain
            // login.
            if (envCloudValue != null && envCloudValue.ToLower().Equals("true") && envDevValue != null && envDevValue.ToLower().Equals("false")) {
                //This occurs on an official build whereby the app is called by an EXE passed via cmd line arguments.                
                Dictionary<string, string> addlArgs = new Dictionary<string, string>() { { "connection", "Cloud" } };
                // The dictionary is sent as extra parameters on the login request and names the
                // connection to use.
                loginResult = await client.LoginAsync(addlArgs);
            } else {
                //This occurs when debugging after calling the login app exe via VS                
                loginResult = await client.LoginAsync();
            }
            return loginResult;
        }

        /// <summary>
        /// Reads both variables once per dialog, so later changes to the environment do not affect
        /// this instance.
        /// </summary>
        private void ParseEnvVariables() {
            envDevValue = Environment.GetEnvironmentVariable("TORVIDEX_DEVELOPMENT");
            envCloudValue = Environment.GetEnvironmentVariable("TORVIDEXCloud");
        }

        //This function sends a logout call to the client and the 
        //user will be logged out of their session.
        public async void Logout_User() {
            // UserAuthentication calls this on the last dialog it created; client is null only
            // when the constructor failed before building it.
            if (client != null) {
                await client.LogoutAsync();
            } else {
                Log.Error("A call to log the user out prior to logging in occurred");
                this.Close();
            }
        }

        //This function is run once the control has been loaded. It
        //begins the authentication process.
        private void Auth0Window_Loaded(object sender, RoutedEventArgs e) {
            // Runs on the Loaded event, so the window exists to host the sign-in page before login
            // starts.
            PerformAuthentication();
        }

        private void Auth0Window_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            // This becomes the value ShowDialog returns to UserAuthentication.Authenticate: true
            // only when a result exists and records a successful login.
            if (userAuthenticationResults != null && userAuthenticationResults.isLoggedIn) {
                DialogResult = true;
            } else {
                DialogResult = false;
            }
        }

        /// <summary>
        /// Null until PerformAuthentication finishes, and it stays null if the constructor failed;
        /// the caller reads it after ShowDialog returns.
        /// </summary>
        public UserAuthenticationResults userAuthenticationResults { get; private set; }

        private Auth0ClientOptions clientOptions = new Auth0ClientOptions();
    }
}
