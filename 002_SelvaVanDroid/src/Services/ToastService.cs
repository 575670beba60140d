/*
 * Shows a message as a short Snackbar over the current top activity, styled as an error. The bar
 * has a red background, and its text is centred, white, in the lato_regular font resource, at the
 * MediumText dimension.
 */
using Android.Graphics;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Text;
using Android.Text.Method;
using Android.Widget;
using SelvaVan.Core.Services.Platform;
using MvvmCross.Platform.Droid.Platform;

namespace SelvaVan.Droid.Services
{
	public class ToastService : IToastService
	{
		private readonly IMvxAndroidCurrentTopActivity _activity;

		public ToastService(IMvxAndroidCurrentTopActivity activity)
		{
			_activity = activity;
		}

		public void ShowToast(string message, double duration = 2)
		{
			// The top activity's content view is the anchor; Snackbar.Make walks up from it to
			// find a parent to attach to.
			var snackbar = Snackbar.Make(_activity.Activity.FindViewById(Android.Resource.Id.Content), message, Snackbar.LengthShort);
			snackbar.View.SetBackgroundColor(new Android.Graphics.Color(ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.ErrorRed)));

			var textView = snackbar.View.FindViewById<TextView>(Resource.Id.snackbar_text);
			textView.Gravity = Android.Views.GravityFlags.Center;
			var typeface = Android.Support.V4.Content.Res.ResourcesCompat.GetFont(textView.Context, Resource.Font.lato_regular);
			textView.SetTypeface(typeface, TypefaceStyle.Normal);
			textView.SetTextColor(Android.Graphics.Color.White);
			// GetDimension already returns pixels scaled for the display, so the Px unit avoids
			// scaling the size a second time.
			textView.SetTextSize(Android.Util.ComplexUnitType.Px, Android.App.Application.Context.Resources.GetDimension(Resource.Dimension.MediumText));
			snackbar.Show();
		}
	}
}
