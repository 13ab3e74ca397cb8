using System;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using ProWriteHydraWPFPlugin;
using Xunit;

namespace Tests
{
    [Collection("LocalServer")]
    public class NewsWindowTests
    {
        private const string Page = "<html><head><title>News</title></head><body><p>Release 9.2</p></body></html>";
        private const string S9Key = @"SOFTWARE\Fabrikam Systems\ProWrite S9";
        private const string DateValue = "CEINewsLastModifyingDate";

        /// <summary>
        /// Loads the news window as the plug-in does and pumps Windows Forms messages until it shows
        /// or its page has loaded, and a little longer for LoadWindow to decide.
        /// </summary>
        private static RSS_Feed LoadWindow(bool isOnStartup)
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var feed = new RSS_Feed();
            feed.LoadWindow(isOnStartup, true);
            Control page = feed.Controls[0];
            DateTime stop = DateTime.Now.AddSeconds(10);
            // Stops once the window shows or any text arrives, whether success or failure, or
            // after 10 seconds.
            while (!feed.Visible && page.Text == "" && DateTime.Now < stop)
                Pump();
            for (int i = 0; i < 20; i++)
                Pump();
            return feed;
        }

        private static void Pump()
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }

        private static DateTime? StoredS9Date()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(S9Key))
            {
                object value = key?.GetValue(DateValue);
                // Null when either the key or the value is absent.
                return value == null ? (DateTime?)null : Convert.ToDateTime(value);
            }
        }

        [Fact]
        public void OnRequestTheWindowShowsThePage()
        {
            using (new LocalServer(Page))
            using (RSS_Feed feed = LoadWindow(false))
            {
                Assert.True(feed.Visible);
                Assert.Equal("Fabrikam News", feed.Text);
                Assert.Equal("Release 9.2", feed.Controls[0].Text);

                // Closing by the user only hides the window.
                feed.Close();
                Assert.False(feed.Visible);
                Assert.False(feed.IsDisposed);
            }
        }

        [Fact]
        public void AtS9StartupTheWindowShowsOnlyForANewerPage()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(S9Key))
                key.DeleteValue(DateValue, false);
            var first = new DateTime(2026, 11, 2, 9, 30, 0);
            var newer = first.AddDays(3);

            // A page that fails to load neither shows nor stores a date.
            using (RSS_Feed feed = LoadWindow(true))
                Assert.False(feed.Visible);
            // No server is listening yet, so the download fails.
            Assert.Null(StoredS9Date());

            using (new LocalServer(Page, first))
            {
                using (RSS_Feed feed = LoadWindow(true))
                    Assert.True(feed.Visible);
                Assert.Equal(first, StoredS9Date());

                // The same date a second time is not newer, so the window stays hidden.
                using (RSS_Feed feed = LoadWindow(true))
                    Assert.False(feed.Visible);
            }
            using (new LocalServer(Page, newer))
            using (RSS_Feed feed = LoadWindow(true))
                Assert.True(feed.Visible);
            Assert.Equal(newer, StoredS9Date());
        }
    }
}
