using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Serves one page at the address the tests' App.config names, with a Last-Modified date when
    /// one is given. The tests that use it share its port, so they run one at a time.
    /// </summary>
    public sealed class LocalServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string body;
        private readonly DateTime? lastModified;

        public LocalServer(string body, DateTime? lastModified = null)
        {
            this.body = body;
            this.lastModified = lastModified;
            listener.Prefixes.Add("http://localhost:8917/");
            listener.Start();
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
                if (lastModified.HasValue)
                    context.Response.Headers[HttpResponseHeader.LastModified] = lastModified.Value.ToUniversalTime().ToString("R");
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.ContentType = "text/html; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    [CollectionDefinition("LocalServer", DisableParallelization = true)]
    public class LocalServerCollection { }
}
