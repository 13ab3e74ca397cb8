// Stand-in for the WebView2 control (Microsoft.Web.WebView2.WinForms and .Core), whose real package
// needs the Edge runtime that Linux lacks. It renders nothing: a plain Windows Forms control with the
// members the news window uses. Setting Source raises NavigationStarting, which may cancel it, then
// loads the page over HTTP in the background, as a browser does, and raises NavigationCompleted, with
// IsSuccess false when the page could not be loaded; the control paints the page's text.
// ExecuteScriptAsync answers "document.lastModified;" alone, from the document loaded so far: the
// page's Last-Modified header, or now for the blank first document.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.Core
{
    public class CoreWebView2Environment { }

    public class CoreWebView2CreationProperties { }

    public class CoreWebView2NavigationCompletedEventArgs : EventArgs
    {
        public CoreWebView2NavigationCompletedEventArgs(bool isSuccess)
        {
            IsSuccess = isSuccess;
        }

        public bool IsSuccess { get; }
    }

    public class CoreWebView2NavigationStartingEventArgs : EventArgs
    {
        public CoreWebView2NavigationStartingEventArgs(string uri)
        {
            Uri = uri;
        }

        public string Uri { get; }
        public bool Cancel { get; set; }
    }

    /// <summary>
    /// Raised by a page's script or link that opens a new window; the stand-in runs no page script.
    /// </summary>
    public class CoreWebView2NewWindowRequestedEventArgs : EventArgs
    {
        public string Uri { get; }
        public bool Handled { get; set; }
    }

    public class CoreWebView2
    {
        public event EventHandler<CoreWebView2NavigationStartingEventArgs> NavigationStarting;
#pragma warning disable CS0067
        public event EventHandler<CoreWebView2NewWindowRequestedEventArgs> NewWindowRequested;
#pragma warning restore CS0067

        internal void OnNavigationStarting(CoreWebView2NavigationStartingEventArgs e)
        {
            NavigationStarting?.Invoke(this, e);
        }
    }
}

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : Control, ISupportInitialize
    {
        private Uri source;
        private DateTime? lastModified;

        public bool AllowExternalDrop { get; set; }
        public CoreWebView2CreationProperties CreationProperties { get; set; }
        public double ZoomFactor { get; set; }
        public CoreWebView2 CoreWebView2 { get; private set; }

        public Color DefaultBackgroundColor
        {
            get { return BackColor; }
            set { BackColor = value; }
        }

        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;

        public void BeginInit() { }

        public void EndInit() { }

        public Task EnsureCoreWebView2Async(CoreWebView2Environment environment)
        {
            if (CoreWebView2 == null)
                CoreWebView2 = new CoreWebView2();
            return Task.CompletedTask;
        }

        public Uri Source
        {
            get { return source; }
            set
            {
                var starting = new CoreWebView2NavigationStartingEventArgs(value.AbsoluteUri);
                CoreWebView2?.OnNavigationStarting(starting);
                if (starting.Cancel)
                    return;
                source = value;
                Navigate(value);
            }
        }

        public Task<string> ExecuteScriptAsync(string script)
        {
            if (script != "document.lastModified;")
                throw new NotSupportedException("The WebView2 stand-in runs no script but document.lastModified.");
            string date = (lastModified ?? DateTime.Now).ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            return Task.FromResult("\"" + date + "\"");
        }

        private async void Navigate(Uri uri)
        {
            string page;
            DateTime? pageDate = null;
            bool isSuccess = true;
            try
            {
                using (var client = new WebClient())
                {
                    page = await client.DownloadStringTaskAsync(uri);
                    string header = client.ResponseHeaders[HttpResponseHeader.LastModified];
                    if (header != null)
                        pageDate = DateTime.Parse(header, CultureInfo.InvariantCulture);
                }
            }
            catch (WebException ex)
            {
                // A browser shows its error page, whose date is the time it was made.
                page = ex.Message;
                isSuccess = false;
            }
            lastModified = pageDate ?? DateTime.Now;
            Text = WebUtility.HtmlDecode(Regex.Replace(page, @"<head.*?</head>|<[^>]*>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase)).Trim();
            Invalidate();
            NavigationCompleted?.Invoke(this, new CoreWebView2NavigationCompletedEventArgs(isSuccess));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, TextFormatFlags.WordBreak);
        }
    }
}
