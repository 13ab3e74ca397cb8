/*
 * Checks the update wrapper's answers against a feed served by LocalServer: an older, an equal and
 * an unparsable installed version.
 */
using ProWriteHydraWPFPlugin;
using Xunit;

namespace Tests
{
    [Collection("LocalServer")]
    public class UpdateCheckTests
    {
        private const string Feed = "{\"PrintWizard\": {\"version\": \"9.2.0\", \"message\": \"9.2.0 is out\", \"releaseNotesLink\": \"http://notes\", \"downloadLink\": \"http://download\"}}";

        private static bool Check(string installedVersion, out int status, out string message, out string releaseNotesLink, out string downloadLink)
        {
            ICEI_InteropWrapper interop = new CEI_InteropWrapper();
            // Starting values of null and -1 show whether the wrapper wrote each output, since it
            // writes "" and 0.
            message = releaseNotesLink = downloadLink = null;
            status = -1;
            return interop.CheckUpdateStatus(installedVersion, ref message, ref releaseNotesLink, ref downloadLink, ref status);
        }

        [Fact]
        public void OlderVersionGetsTheUpdateNewestIsUpToDateAndNoVersionFails()
        {
            using (new LocalServer(Feed))
            {
                Assert.True(Check("9.0.0", out int status, out string message, out string notes, out string download));
                Assert.Equal((int)CEI_Interop.Interop.UpdateStatus.UpdateAvailable, status);
                Assert.Equal(new[] { "9.2.0 is out", "http://notes", "http://download" }, new[] { message, notes, download });

                // Equal versions count as up to date because the comparison is >=.
                Assert.True(Check("9.2.0", out status, out message, out notes, out download));
                Assert.Equal((int)CEI_Interop.Interop.UpdateStatus.UpToDate, status);
                Assert.Equal(new[] { "", "", "" }, new[] { message, notes, download });

                // "no version" cannot be parsed as a Version, so the check throws and the wrapper
                // reports false with status 0.
                Assert.False(Check("no version", out status, out message, out notes, out download));
                Assert.Equal(0, status);
            }
        }
    }
}
