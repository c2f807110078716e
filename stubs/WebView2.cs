// Stand-in for the WebView2 control (Windows-only): Navigate fetches over HTTP; nothing renders, no script runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.Core
{
    public enum CoreWebView2WebResourceContext { All }

    public class CoreWebView2Environment
    {
        /// <summary>
        /// Both folders are ignored here; the real CreateAsync uses them for the browser and its
        /// user data.
        /// </summary>
        public static Task<CoreWebView2Environment> CreateAsync(string browserExecutableFolder, string userDataFolder) =>
            Task.FromResult(new CoreWebView2Environment());

        public CoreWebView2WebResourceResponse CreateWebResourceResponse(Stream Content, int StatusCode, string ReasonPhrase, string Headers) =>
            new CoreWebView2WebResourceResponse();
    }

    public class CoreWebView2WebResourceRequest { public string Uri { get; set; } }

    public class CoreWebView2WebResourceResponse { }

    public class CoreWebView2WebResourceResponseView
    {
        internal Stream Body;
        public Task<Stream> GetContentAsync() => Task.FromResult(Body);
    }

    public class CoreWebView2WebResourceRequestedEventArgs : EventArgs
    {
        public CoreWebView2WebResourceResponse Response { get; set; }
    }

    public class CoreWebView2WebResourceResponseReceivedEventArgs : EventArgs
    {
        public CoreWebView2WebResourceRequest Request { get; set; }
        public CoreWebView2WebResourceResponseView Response { get; set; }
    }

    public class CoreWebView2NavigationCompletedEventArgs : EventArgs { public bool IsSuccess { get; set; } }

    public class CoreWebView2
    {
        private readonly List<Regex> filters = new List<Regex>();
        public event EventHandler<CoreWebView2WebResourceRequestedEventArgs> WebResourceRequested;
        public event EventHandler<CoreWebView2WebResourceResponseReceivedEventArgs> WebResourceResponseReceived;
        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;

        public void AddWebResourceRequestedFilter(string uri, CoreWebView2WebResourceContext ResourceContext) =>
            filters.Add(new Regex("^" + Regex.Escape(uri).Replace(@"\*", ".*") + "$", RegexOptions.IgnoreCase));

        public async void Navigate(string uri)
        {
            var requested = new CoreWebView2WebResourceRequestedEventArgs();
            if (filters.Exists(f => f.IsMatch(uri))) WebResourceRequested?.Invoke(this, requested);
            // A response set by any handler counts as a block here: nothing is downloaded and
            // IsSuccess is false, whatever status it holds, where WebView2 would hand that
            // response to the page instead of fetching it.
            bool success = requested.Response == null;
            if (success)
                try
                {
                    var response = new CoreWebView2WebResourceResponseView { Body = new MemoryStream(await new WebClient().DownloadDataTaskAsync(uri)) };
                    var request = new CoreWebView2WebResourceRequest { Uri = uri };
                    WebResourceResponseReceived?.Invoke(this, new CoreWebView2WebResourceResponseReceivedEventArgs { Request = request, Response = response });
                }
                catch (Exception) { success = false; }
            NavigationCompleted?.Invoke(this, new CoreWebView2NavigationCompletedEventArgs { IsSuccess = success });
        }
    }
}

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : System.Windows.Forms.Control
    {
        public CoreWebView2 CoreWebView2 { get; private set; }

        /// <summary>
        /// The environment is ignored here, unlike WebView2, which starts its browser with it.
        /// </summary>
        public Task EnsureCoreWebView2Async(CoreWebView2Environment environment = null)
        {
            CoreWebView2 = CoreWebView2 ?? new CoreWebView2();
            return Task.CompletedTask;
        }
    }
}
