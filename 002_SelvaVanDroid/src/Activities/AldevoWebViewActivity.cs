/*
 * Shows a web page for a WebViewModel and keeps its loading flag in step with the page through an
 * AldevoWebViewClient. Disclosure-key and PDF addresses are rewritten to go through the Google
 * Docs viewer prefix. Back presses step through the web history before the activity closes.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using SelvaVan.Core.ViewModels;
using SelvaVan.Droid.Views;
using MvvmCross.Droid.Views.Attributes;
using SelvaVan.Core.Utilities;
using SelvaVan.Droid.Extensions;

namespace SelvaVan.Droid.Activities
{
	[MvxActivityPresentation]
	[Activity(Theme = "@style/TransparentStatusBar", ScreenOrientation = ScreenOrientation.Behind, Name = "selvavan.droid.activities.AldevoWebViewActivity")]
    public class AldevoWebViewActivity : AldevoActivity<WebViewModel>
	{
		protected override int LayoutResource => Resource.Layout.WebView;

		public AldevoWebView WebView { get; set; }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			this.BindToolbarTitle<WebViewModel>();
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			this.SetWindowBackgroundDrawable(Resource.Drawable.common_bg_gradient);
			WebView = FindViewById<AldevoWebView>(Resource.Id.webView);
			WebView.SetWebViewClient(new AldevoWebViewClient(ViewModel));

			// Set before any page has started so the loading state shows from the outset; the
			// client's OnPageFinished clears it.
			ViewModel.IsLoading = true;

			if (ViewModel.Url.Contains("Disclosure?key=") || ViewModel.Url.EndsWith(".pdf")) 
			{
				if (!ViewModel.Url.Contains(AldevoWebViewClient.GoogleDrive)) 
				{
					ViewModel.Url = AldevoWebViewClient.GoogleDrive + ViewModel.Url;
				}
			}
		}

		public override void OnBackPressed()
		{
			// Only when the web view has no earlier page does the back press close the activity.
			if (WebView.CanGoBack())
			{
				WebView.GoBack();
			}
			else
			{
				base.OnBackPressed();
			}
		}
	}
}
