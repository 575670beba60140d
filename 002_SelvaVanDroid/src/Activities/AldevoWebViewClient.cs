/*
 * Handles every link the web view opens by loading it into the same view, and mirrors page start
 * and finish into ILoadableViewModel.IsLoading. Disclosure-key links and ".pdf" links are wrapped
 * in the Google Docs viewer address unless they are already wrapped or are HTML disclosures. The
 * string overload and the request overload apply this same rule, and both report the navigation as
 * handled.
 */
using System;
using Android.Webkit;
using Android.Graphics;

using SelvaVan.Core.ViewModels;

namespace SelvaVan.Droid.Activities
{
    public class AldevoWebViewClient : WebViewClient
    {
        /// <summary>
        /// Prefix for the public Google Docs viewer; the target address is appended directly after
        /// "url=".
        /// </summary>
        public const string GoogleDrive = "https://docs.google.com/viewer?url=";

        private ILoadableViewModel _viewModel;

        public AldevoWebViewClient(ILoadableViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public override void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
            base.OnPageStarted(view, url, favicon);
            _viewModel.IsLoading = true;
        }

        public override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);
            _viewModel.IsLoading = false;
        }

        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
                // The HtmlDisclosure test must come first, because "HtmlDisclosure?key=" also
                // contains "Disclosure?key=" and would otherwise be sent to the viewer.
                if (url.Contains("HtmlDisclosure?key=") || (url.Contains(GoogleDrive)))
                {
                    view.LoadUrl(url);
                }
                else if (url.Contains("Disclosure?key=") || url.EndsWith(".pdf"))
                {
                    view.LoadUrl(GoogleDrive + url);
                }
                else
                {
                    view.LoadUrl(url);
                }

            // Returning true tells the WebView that the client handled the navigation, since
            // LoadUrl has already been called above.
            return true;
        }
        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            var url = request.Url.ToString();
            if (url.Contains("Disclosure?key=") || url.EndsWith(".pdf"))
            {
                // The same exclusion as the string overload, written as a nested check: only
                // unwrapped, non-HTML disclosure or PDF links get the viewer prefix.
                if (!url.Contains(GoogleDrive) && !url.Contains("HtmlDisclosure?key="))
                {
                    view.LoadUrl(GoogleDrive + url);
                }
                else
                {
                    view.LoadUrl(url);
                }
            }
            else
            {
                view.LoadUrl(url);
            }

            return true;
        }
    }

}
