using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.Web.WebView2.Core;

namespace ProWriteHydraWPFPlugin
{
    public partial class RSS_Feed : Form
    {
        /// <summary>
        /// Set only by CoreWebView2_NavigationStarting on the first allowed navigation; once true,
        /// every later navigation in this form is sent to the external browser.
        /// </summary>
        bool browserInitialized;
        bool initialLoad;
        /// <summary>
        /// Any exception from InitializeComponent is swallowed, so the form can exist without a
        /// usable browser control; LoadWindow's own catch then absorbs the failure.
        /// </summary>
        public RSS_Feed()
        {
            try
            {
                InitializeComponent();
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Name : LoadWindow()
        /// Description : This will load the RSS Feed form.
        /// Input : isOnStartup - show the form only if the news page has changed; isS9 - selects the product registry key
        /// Output: None
        /// </summary>
        public async void LoadWindow(bool isOnStartup, bool isS9)
        {
            try
            {
                // The browser must be initialized before Source is set and before the navigation
                // handlers exist, otherwise the first-load rule in NavigationStarting would never
                // run.
                await InitializeBrowser();
                bool isConfigValuesValid = false;
                Exception e = new Exception("Configuration file not found.");

                String RSS_URL = System.Configuration.ConfigurationManager.AppSettings.Get("rss_url") ?? "";

                // "#RSS_URL#" is treated like a missing setting, so an unreplaced value in the
                // config file counts as not configured.
                if (RSS_URL != "#RSS_URL#" && RSS_URL != "")
                    isConfigValuesValid = true;
                
             
                if (isConfigValuesValid == false)
                {
                    // e is always the "Configuration file not found." exception created above, so
                    // this message always has that text appended.
                    String stringToDisplay = "There was a problem loading the RSS News. Please contact support@fabrikam.example.";
                    if (e != null && e.Message != null)
                    {
                        stringToDisplay += "\n\n";
                        stringToDisplay += e.Message;
                    }

                    MessageBox.Show(
                         stringToDisplay,
                        "RSS News",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);

                    return;
                }

                // This tells CoreWebView2_NavigationStarting to allow 
                // the first load (happens below)
                initialLoad = true;
                // Setting Source starts the navigation without waiting for it, so the script below
                // waits for NavigationCompleted; before it, the script would read the blank first document.
                // A page that failed to load is not compared: its date is that of the error page.
                var pageLoaded = new TaskCompletionSource<bool>();
                browser.NavigationCompleted += (sender, args) => pageLoaded.TrySetResult(args.IsSuccess);
                browser.Source = new Uri(RSS_URL);
                bool isWebPageModified = false;
                if(isOnStartup)
                {
                    DateTime webPageLastModifiedDate = DateTime.MinValue;
                    if (!await pageLoaded.Task)
                        return;
                    var lastModifiedScript = await browser.ExecuteScriptAsync("document.lastModified;");                    
                    // ExecuteScriptAsync returns the result JSON-encoded, so a string comes back
                    // wrapped in quotes; this strips the first and last character. For example
                    // "\"01/15/2024 10:30:00\"" becomes "01/15/2024 10:30:00".
                    lastModifiedScript = lastModifiedScript.Substring(1, lastModifiedScript.Length - 2);
                    // A result that cannot be parsed throws here, and the outer catch then keeps
                    // the window hidden at startup.
                    webPageLastModifiedDate = DateTime.Parse(lastModifiedScript, CultureInfo.InvariantCulture);
                    string subKey = @"SOFTWARE\Fabrikam Systems\";
                    if (isS9)
                        subKey = subKey + "ProWrite S9";
                    else
                        subKey = subKey + "ProWrite D1";
                    string keyName = "CEINewsLastModifyingDate";
                    var registryLastModifiedDate = getLastModifiedDateFromRegistry(subKey, keyName);
                    // A missing key or value counts as never visited, so the window shows. The
                    // stored date is updated before the window is shown, so the same page will not
                    // show again at the next startup.
                    if (registryLastModifiedDate is null || webPageLastModifiedDate > registryLastModifiedDate)
                    {

                        // ToString() uses the current culture, and getLastModifiedDateFromRegistry
                        // reads it back with Convert.ToDateTime, also in the current culture. The
                        // round trip only holds while the culture stays the same.
                        setLastModifiedDateToRegistry(subKey, keyName, webPageLastModifiedDate.ToString());

                        isWebPageModified = true;
                    }
                }

                // A request from the user (isOnStartup false) always shows the window. A startup
                // call shows it only when the page date is newer than the stored one.
                if (!isOnStartup || isWebPageModified)
                {
                    // If the form is already visible it is restored and raised rather than shown a
                    // second time.
                    if (this.Visible == true)
                    {
                        this.WindowState = FormWindowState.Normal;
                        this.BringToFront();
                    }
                    else
                    {
                        base.Show();
                    }
                }

            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// Returns null when the key or the value is missing. A value that cannot be parsed throws,
        /// after the key has been closed.
        /// </summary>
        private DateTime? getLastModifiedDateFromRegistry(string subKey, string keyName)
        {
            var registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(subKey, true);
            if (registryKey is null)
                return null;
            var registryLastModifiedDateString = registryKey.GetValue(keyName)?.ToString();
            registryKey.Close();
            if (registryLastModifiedDateString is null)
            {
                return null;
            }
            var registryLastModifiedDate = Convert.ToDateTime(registryLastModifiedDateString);
            return registryLastModifiedDate;
        }

        /// <summary>
        /// Creates the HKCU subkey when it is missing, then writes the value as a string.
        /// </summary>
        private void setLastModifiedDateToRegistry(string subKey, string keyName, string keyValue)
        {
            var registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(subKey, true);
            if (registryKey is null)
                registryKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(subKey, true);
            registryKey.SetValue(keyName, keyValue);
            registryKey.Close();
        }

        async Task InitializeBrowser()
        {
            // WebView2 relies on the registry to find the temp folder.
            // When S9/D1 runs under Local System, the registry
            // value could point to an invalid temp path or have permission issue.
            //
            // Recommended approach from WebView2 team:
            //   Get temp path using the .NET API (works under Local System).
            //   Verify it exists (create if needed).
            //   Pass it to CreateAsync via env var or properties.
            // In C#, the .NET API is:
            // Path.GetTempPath()
            string path = Path.GetTempPath();
            // Any failure to create a folder leaves path empty. In that case the environment
            // variable is not set and WebView2 uses its default user data folder.
            if (!Directory.Exists(path))
            {
                try
                {
                    Directory.CreateDirectory(path);
                }
                catch
                {
                    path = "";
                }
            }

            //Now that the temp path has been obtained the next step is to create a subdirectory
            //in the temp directory.
            if (path != "")
            {
                path = path + "\\Fabrikam";
                if (!Directory.Exists(path))
                {
                    try
                    {
                        Directory.CreateDirectory(path);
                    }
                    catch
                    {
                        path = "";
                    }
                }
            }
            if(path != "")
            {
                // This is set for the whole process and must be set before
                // EnsureCoreWebView2Async, which reads it when the environment is created.
                Environment.SetEnvironmentVariable("WEBVIEW2_USER_DATA_FOLDER", path);
            }

            await browser.EnsureCoreWebView2Async(null);
            browser.CoreWebView2.NewWindowRequested += CoreWebView2_NewWindowRequested;
            browser.CoreWebView2.NavigationStarting += CoreWebView2_NavigationStarting;
        }

        void CoreWebView2_NavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e)
        {
            // For the first load, we don't want to cancel
            if (initialLoad && !browserInitialized)
            {
                initialLoad = false;
                browserInitialized = true;
                return;
            }

            // All links result in navigation. Cancel that navigation.
            e.Cancel = true;

            // Have the OS launch the right browser for this link.
            LaunchExternalLink(e.Uri);
        }

        void CoreWebView2_NewWindowRequested(object sender, CoreWebView2NewWindowRequestedEventArgs e)
        {
            // We want new windows to just do the same thing as
            // navigations in the current window.
            e.Handled = true;

            // Have the OS launch the right browser for this link.
            LaunchExternalLink(e.Uri);
        }

        /// <summary>
        /// Only absolute http, https and mailto links are handed to the shell; any other link is
        /// silently dropped.
        /// </summary>
        private static void LaunchExternalLink(string link)
        {
            Uri uri;
            if (!Uri.TryCreate(link, UriKind.Absolute, out uri))
                return;
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps && uri.Scheme != Uri.UriSchemeMailto)
                return;
            Process.Start(new ProcessStartInfo(uri.AbsoluteUri) { UseShellExecute = true });
        }

        private void RSS_Load(object sender, EventArgs e)
        {
            try
            {
                this.FormClosing += new FormClosingEventHandler(this.RSS_FormClosing);          //To close the window.           
            }
            catch (System.Exception ex)
            {
            }


        }

        private void RSS_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // A user close only hides the form, so the same instance and its browser can be
                // shown again. Other close reasons, such as shutdown, go ahead.
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    this.Hide();
                }
            }
            catch (System.Exception ex)
            {
            }
        }
        
    }

}
