/*
 * Drives a WebView2 for a FrmWithCallBack: it sets the browser up once, answers filtered requests
 * with 403, keeps the body of the navigated URL's response and, when navigation ends, gives the
 * form that URL with the page text or null.
 */
using System.IO;
using System.Threading.Tasks;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;

namespace Obsalin
{
    public class xBrowser
    {
        private readonly FrmWithCallBack form;
        private readonly WebView2 view;
        private CoreWebView2Environment environment;
        private string url;
        private Task<Stream> content;

        public xBrowser(FrmWithCallBack form, WebView2 view)
        {
            this.form = form;
            this.view = view;
        }

        public async Task InitDriver(string userDataFolder)
        {
            if (environment == null)
            {
                environment = await CoreWebView2Environment.CreateAsync(null, userDataFolder == "" ? null : userDataFolder);
                await view.EnsureCoreWebView2Async(environment);
                view.CoreWebView2.WebResourceRequested += (s, e) => e.Response = environment.CreateWebResourceResponse(null, 403, "Blocked", "");
                // Only the response whose request URI equals the navigated URL is kept; other
                // resources never replace it.
                view.CoreWebView2.WebResourceResponseReceived += (s, e) => { if (e.Request.Uri == url) content = e.Response.GetContentAsync(); };
                view.CoreWebView2.NavigationCompleted += async (s, e) =>
                    form.OnPageLoaded(url, e.IsSuccess && content != null ? new StreamReader(await content).ReadToEnd() : null);
            }
            form.OnDriverReady();
        }

        public void InitFilterUrl(string[] urls, CoreWebView2WebResourceContext context)
        {
            foreach (var filter in urls)
                if (filter != "") view.CoreWebView2.AddWebResourceRequestedFilter(filter, context);
        }

        public async void Navigate(string url)
        {
            // Navigating first sets the browser up with the default user data folder, which also
            // calls OnDriverReady.
            if (view.CoreWebView2 == null) await InitDriver("");
            this.url = url;
            // Cleared before navigating so that a body from an earlier page is never reported for
            // this one.
            content = null;
            view.CoreWebView2.Navigate(url);
        }
    }
}
