/*
 * Shows a web page in a modal activity and loads it only once the view model holds a URL, a unique
 * id and a token. OnCreate sets up the toolbar and the window background, attaches a web view
 * client built from the view model, sets IsLoading, and subscribes to property changes. OnDestroy
 * unsubscribes. Every change to Url, UniqueId or Token re-runs CheckParametersAndLoad, which
 * clears the web view's UrlString or loads the URL with the token and unique id sent as request
 * headers.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Android.App;
using Android.Content.PM;
using Android.OS;
using SelvaVan.Core.ViewModels;
using SelvaVan.Droid.Activities;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.Views;

namespace SelvaVan.Droid
{
    [Activity(Name="selvavan.droid.activities.AuthenticationWebViewActivity", Theme = "@style/TransparentStatusBar", ScreenOrientation = ScreenOrientation.Behind)]
    public class AuthenticationWebViewActivity : AldevoActivity<AuthenticationWebViewModel>
    {
        private AldevoWebView webview;

        protected override int LayoutResource => Resource.Layout.modal_webview;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            this.BindToolbarTitle();
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            this.SetWindowBackgroundDrawable(Resource.Drawable.canvas_touchpoint);

            webview = FindViewById<AldevoWebView>(Resource.Id.WebView);
            webview.SetWebViewClient(new AldevoWebViewClient(ViewModel));
            ViewModel.IsLoading = true;
            ViewModel.PropertyChanged += OnPropertyChanged;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Unsubscribing drops the handler's reference to this activity, so later view-model
            // changes no longer reach a destroyed web view.
            ViewModel.PropertyChanged -= OnPropertyChanged;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the three load inputs count. Because each one raises its own event, the page
            // loads on the first change that leaves all three non-empty and loads again on any
            // later change to one of them.
            if (e.PropertyName.Equals(nameof(ViewModel.Url)) || e.PropertyName.Equals(nameof(ViewModel.UniqueId)) || e.PropertyName.Equals(nameof(ViewModel.Token)))
            {
                CheckParametersAndLoad(ViewModel.Url, ViewModel.UniqueId, ViewModel.Token);
            }
        }

        /// <summary>
        /// Checks to see if parameters are not null or empty, then loads the web view.
        /// </summary>
        public void CheckParametersAndLoad(string url, string uniqueId, string token)
        {
            // Any null or empty input clears UrlString and returns without requesting anything.
            if (string.IsNullOrEmpty(url) || url.Length == 0 || string.IsNullOrEmpty(uniqueId) || uniqueId.Length == 0 || string.IsNullOrEmpty(token) || token.Length == 0)
            {
                webview.UrlString = null;
                return;
            }

            // Header names go out exactly as written: "token" in lower case and "UniqueId" in
            // mixed case.
            var headers = new Dictionary<string, string> { { "token", token }, {"UniqueId", uniqueId }};
            webview.LoadUrl(url, headers);
        }
    }
}
