/*
 * Sends analytics to Firebase. Each event carries an Event_Category parameter, an optional Label
 * and any extra parameters. The action name and the extra keys pass through PrepareFirebaseString
 * first. A screen view sets Firebase's current screen against the presenter's current activity. It
 * also logs a separate event named VS_ plus the prepared screen name, with the prepared content
 * grouping as its category. The presenter is resolved on the first screen view and then reused.
 */
using Firebase.Analytics;
using SelvaVan.Core.Services;
using MvvmCross.Platform;
using MvvmCross.Droid.Views;
using Java.Util;
using System.Collections.Generic;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Droid;
using Android.Widget;
using Android.OS;

namespace SelvaVan.Droid.Services.Core
{
	public class FirebaseAnalyticsService : IAnalyticsService
	{
		FirebaseAnalytics _firebaseAnalytics;
		AldevoPresenter _presenter;

		public FirebaseAnalyticsService()
		{
			_firebaseAnalytics = FirebaseAnalytics.GetInstance(Android.App.Application.Context);
		}

		void SetPresenter()
		{
			if (_presenter == null)
			{
				_presenter = Mvx.Resolve<IMvxAndroidViewPresenter>() as AldevoPresenter;
			}
		}

		public void SetUserId(string userId)
		{
		}

		public void SendEvent(string Category, string Action, string Label = null, Dictionary<string, string> parametersOverride = null)
		{
			var finalAction = PrepareFirebaseString(Action);
			var paramBundles = CreateParameterBundle(Category, parametersOverride, Label);
			_firebaseAnalytics.LogEvent(finalAction, paramBundles);
		}

		public void SendScreenName(string ScreenName, string ContentGrouping)
		{
			SetPresenter();

			_firebaseAnalytics.SetCurrentScreen(_presenter.GetCurrentActivity(),
				ScreenName, ContentGrouping);

			var finalScreenName = PrepareFirebaseString(ScreenName);
			var finalContentGrouping = PrepareFirebaseString(ContentGrouping);


			var paramOverrides = new Dictionary<string, string>
				{
					{ "Screen_Name", finalScreenName },
					{ "Content_Group", finalContentGrouping }
				};
			SendEvent(finalContentGrouping, $"VS_{finalScreenName}", null, paramOverrides);
		}

		public void SetUserID(string id)
		{
			_firebaseAnalytics.SetUserId(id);
		}

		private Bundle CreateParameterBundle(string Category, Dictionary<string, string> existingParams, string Label = null)
		{
			var paramaterBundle = new Bundle();
			paramaterBundle.PutString("Event_Category", Category);

			if (existingParams != null)
			{
				foreach (var kvp in existingParams)
				{
					// Only keys are prepared; values are stored as given. An override key of
					// Event_Category replaces the category written above, and a non-null Label is
					// written last, so it wins over an override key named Label.
					paramaterBundle.PutString(PrepareFirebaseString(kvp.Key), kvp.Value);
				}
			}
			if (Label != null)
			{
				paramaterBundle.PutString("Label", Label);
			}

			return paramaterBundle;
		}

		private string PrepareFirebaseString(string input) {
			if(input == null) {
				return string.Empty;
			}
			// Spaces become underscores, then each "_-" pair is removed. For example, "Account -
			// Home" becomes "Account_-_Home" and then "Account_Home". A null input yields an empty
			// string.
			return input.Replace(" ", "_").Replace("_-", "");								 
		}
	}
}
