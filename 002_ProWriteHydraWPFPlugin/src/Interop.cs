using System;
using System.Configuration;
using System.Net;
using Newtonsoft.Json.Linq;

namespace CEI_Interop
{
    /// <summary>
    /// Checks the maker's update information, the JSON at the host's config setting update_url, for
    /// the caller's entry, e.g. {"PrintWizard": {"version": "9.2.0", "message": "...",
    /// "releaseNotesLink": "...", "downloadLink": "..."}}.
    /// </summary>
    public class Interop
    {
        public enum CallerName
        {
            PrintWizard
        }

        /// <summary>
        /// Never 0: CEI_InteropWrapper reports a failed check as 0.
        /// </summary>
        public enum UpdateStatus
        {
            UpToDate = 1,
            UpdateAvailable = 2
        }

        /// <summary>
        /// An installed version older than the entry's gets UpdateAvailable and the entry's texts;
        /// otherwise UpToDate and empty texts. A missing setting, download, entry or version throws.
        /// </summary>
        public UpdateStatus CheckUpdateStatus(CallerName callerName, string installedVersion, out string updateMessage, out string releaseNotesLink, out string downloadLink)
        {
            string updateUrl = ConfigurationManager.AppSettings.Get("update_url");
            JToken entry;
            using (var client = new WebClient())
            {
                entry = JObject.Parse(client.DownloadString(updateUrl))[callerName.ToString()];
            }
            if (entry == null)
                throw new InvalidOperationException("The update information has no entry for " + callerName + ".");

            updateMessage = "";
            releaseNotesLink = "";
            downloadLink = "";
            if (new Version(installedVersion) >= new Version((string)entry["version"]))
                return UpdateStatus.UpToDate;

            updateMessage = (string)entry["message"];
            releaseNotesLink = (string)entry["releaseNotesLink"];
            downloadLink = (string)entry["downloadLink"];
            return UpdateStatus.UpdateAvailable;
        }
    }
}
