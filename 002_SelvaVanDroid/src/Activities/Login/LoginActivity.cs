/*
 * Runs the login screen: username and password fields, with the login command wired to the
 * keyboard's Done key. It plays an entrance animation on first creation and shows a dialog
 * fragment when a fingerprint check is requested. The username hint is bound to the view model's
 * placeholder; the binding is dropped while the field has focus and a saved username exists, then
 * restored when focus leaves. Handlers for focus, Done and failed logins are attached in OnCreate
 * and detached in OnDestroy.
 */
using System;
using System.Security.Cryptography;
using System.Threading.Tasks;

using Android.App;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.Animations;
using Android.Views.InputMethods;
using Android.Widget;
using SelvaVan.Core.Models;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Login;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.Fragments.Login;
using SelvaVan.Droid.Services;
using SelvaVan.Droid.Utilities;
using Android.Support.V4.Hardware.Fingerprint;
using SelvaVan.Core;
using global::Android.Animation;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using MvvmCross.Platform;
using Android.Support.V4.View;
using Android.Support.V4.View.Animation;
using Javax.Crypto;


using Android.Content.PM;

using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Plugins.Location;
using MvvmCross.Droid.Views;

using MvvmCross.Droid.Views.Attributes;
using Android.Locations;
using Android.Content;
using Android.Gms.Common;

namespace SelvaVan.Droid.Activities.Login
{
	[Activity(Theme = "@style/AppTheme.Blue"
		, ScreenOrientation = ScreenOrientation.Behind, WindowSoftInputMode = SoftInput.AdjustResize)]
	public sealed class LoginActivity : AldevoActivity<LoginViewModel>, ViewTreeObserver.IOnPreDrawListener
	{
		/// <summary>
		/// Tag under which the fingerprint dialog fragment is added to the support fragment
		/// manager.
		/// </summary>
		private const string FingerprintDialogTag = "fingerprint_dialog";
		/// <summary>
		/// Key that groups the username hint binding, so it can be cleared without touching any
		/// other binding.
		/// </summary>
		private const string UsernameBindingsKey = "UsernameBindingsKey";

		private EditText _usernameEditText;
		private EditText _passwordEditText;
		private Button _loginButton;
		private Button _troubleLoggingInButton;

		private View _logo;
		private View _bottomBubble;
		private View _rightBubble;

		/// <summary>
		/// Tracks whether the hint binding currently exists, so the focus handler does not bind it
		/// a second time.
		/// </summary>
		private bool _usernameHintBound;

		protected override int LayoutResource => Resource.Layout.screen_login;

		protected override bool HelpEnabled => false;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			this.WindowIgnoreSystemUI();

			// Passing zero for both animations turns off the window transition, leaving the custom
			// entrance animation as the only motion.
			OverridePendingTransition(0, 0);

			SetSupportActionBar(FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar));

			// Hide title on toolbar
			SupportActionBar.SetDisplayShowTitleEnabled(false);

			// Username/Password

			_usernameEditText = FindViewById<EditText>(Resource.Id.txtUsername);

			_passwordEditText = FindViewById<EditText>(Resource.Id.txtPassword);

			// Buttons

			_loginButton = FindViewById<Button>(Resource.Id.btnLogin); 

			_troubleLoggingInButton = FindViewById<Button>(Resource.Id.btnTroubleLoggingIn);

			// Register animation views

			_logo = FindViewById(Resource.Id.logo);

			_bottomBubble = FindViewById(Resource.Id.bottomLeftBubble);

			_rightBubble = FindViewById(Resource.Id.rightBubble);

			_usernameEditText.FocusChange += OnUsernameFocusChange;

			_passwordEditText.EditorAction += HandlePasswordSubmit;

			// The binding is registered under UsernameBindingsKey, so OnUsernameFocusChange can
			// later remove just this one.
			var set = this.CreateBindingSet<LoginActivity, LoginViewModel>();
			set.Bind(_usernameEditText)
				.For(v => v.Hint)
				.To(vm => vm.UsernamePlaceholder)
				.WithClearBindingKey(UsernameBindingsKey);
			set.Apply();

			_usernameHintBound = true;

			// Only animate on activity start (start/rotate/background)

			if (bundle == null)
			{
				// OnPreDraw then runs after layout, when view and parent sizes are known but
				// nothing has been drawn yet.
				_bottomBubble.ViewTreeObserver.AddOnPreDrawListener (this);
			}

			ViewModel.OnFailedLogin += OnFailedLogin;

			AppCenter.Start("APP_CENTER_APP_SECRET", typeof(Analytics), typeof(Crashes));
		}

		protected override void OnDestroy()
		{
			_usernameEditText.FocusChange -= OnUsernameFocusChange;

			_passwordEditText.EditorAction -= HandlePasswordSubmit;

			ViewModel.OnFailedLogin -= OnFailedLogin;

			// The handlers are detached before the base teardown runs.
			base.OnDestroy();
		}

		public override void OnBackPressed()
		{
			// HACK: On Android, the android overrides the back button
			// and doesn't respect the Mvx.PropertyChanged AppExiting event
			// so exit here, because we want to be able to exit the app
			// from the login screen.
			Finish ();
		}

		/// <summary>
		/// Gaining focus with a saved username clears the hint binding and blanks the hint.
		/// Otherwise, the binding is rebuilt only if it was cleared earlier. Example: focusing in
		/// with a saved name blanks the hint and sets the flag to false; focusing out then fails
		/// the first test and takes the second branch, which rebinds the hint.
		/// </summary>
		private void OnUsernameFocusChange(object sender, View.FocusChangeEventArgs args)
		{
			if (args.HasFocus && ViewModel.HasSavedUsername)
			{
				this.ClearBindings(UsernameBindingsKey);

				_usernameEditText.Hint = string.Empty;

				_usernameHintBound = false;
			}
			else if (!_usernameHintBound)
			{
				var set = this.CreateBindingSet<LoginActivity, LoginViewModel>();
				set.Bind(_usernameEditText)
				    .For(v => v.Hint)
				    .To(vm => vm.UsernamePlaceholder)
				    .WithClearBindingKey(UsernameBindingsKey);
				set.Apply();

				_usernameHintBound = true;
			}
		}

		/// <summary>
		/// After a failed login the whole password is selected and the keyboard shown, so typing
		/// replaces the old entry.
		/// </summary>
		private void OnFailedLogin()
		{
			_passwordEditText.SelectAll();

			_passwordEditText.ShowKeyboard();
		}

		/// <summary>
		/// Done runs LoginUserCommand only when that command is enabled and marks the event
		/// handled; any other action, or a disabled command, leaves the event unhandled.
		/// </summary>
		private void HandlePasswordSubmit(object sender, TextView.EditorActionEventArgs e)
		{
			e.Handled = false;

			if (e.ActionId == ImeAction.Done)
			{
				var command = ViewModel.LoginUserCommand;

				if (command.Enabled)
				{
					e.Handled = true;

					command.Action.Execute(null);
				}
			}
		}

		/// <summary>
		/// Registers the caller's completion source with the fingerprint result provider, so the
		/// result reaches the caller through the provider and not through this method's return. The
		/// cipher is wrapped in the dialog fragment's static CryptoObject before the dialog is
		/// shown.
		/// </summary>
		public void AuthenticateFingerprint(
			TaskCompletionSource<FingerprintCipherResult> fingerprintCallback
			, Cipher cipher
		)
		{
			// Register fingerprint task callback to providers to retrieve on result
			Mvx.Resolve<IFingerprintResultProvider>().Register(fingerprintCallback);
			
			// Show fingerprint authentication dialog
			var fragment = new FingerprintAuthenticationDialogFragment();

			// Register cipher
            FingerprintAuthenticationDialogFragment.CryptoObject = new FingerprintManagerCompat.CryptoObject(cipher);
			
			TimeMachine.Immediate(() => fragment.Show(SupportFragmentManager, FingerprintDialogTag));
		}

		/// <summary>
		/// The listener removes itself first, so the setup below runs only once. Returning true
		/// lets the current frame draw.
		/// </summary>
		public bool OnPreDraw()
		{
			_bottomBubble.ViewTreeObserver.RemoveOnPreDrawListener(this);

            // If the activity is finishing or the observer is no longer alive, the animation is
            // skipped and drawing goes ahead.
            if (IsFinishing || !_bottomBubble.ViewTreeObserver.IsAlive)
            {
                return true;
            }

			// Shifts the logo down so its centre sits at half the parent's bottom. Example: with
			// parent bottom 1000, logo bottom 400 and height 200, the shift is 500 - 400 + 100 =
			// 200, which moves the centre from 300 to 500.
			var halfShifted = ((View)_logo.Parent).Bottom / 2;

			var center = halfShifted - _logo.Bottom + _logo.Height / 2;

			_logo.TranslationY = center;

			// Each bubble starts pushed off by its parent's bottom or right edge, and the form
			// controls start fully transparent.
			_bottomBubble.TranslationY = ((View)_bottomBubble.Parent).Bottom;

			_rightBubble.TranslationX = ((View)_rightBubble.Parent).Right;

			_usernameEditText.Alpha = 0;

			_passwordEditText.Alpha = 0;

			_loginButton.Alpha = 0;

			_troubleLoggingInButton.Alpha = 0;

			// Every animator runs toward the neutral value (translation 0, alpha 1), bringing each
			// view from its offset start back to its laid-out place. All of them share one easing
			// curve over 800 ms.
			var interpolator = new FastOutSlowInInterpolator();

			var anim1 = ObjectAnimator.OfFloat(_logo, "translationY", 0);

			var anim2 = ObjectAnimator.OfFloat(_bottomBubble, "translationY", 0);

			var anim3 = ObjectAnimator.OfFloat(_rightBubble, "translationX", 0);

			var anim4 = ObjectAnimator.OfFloat(_usernameEditText, "alpha", 1);

			var anim5 = ObjectAnimator.OfFloat(_passwordEditText, "alpha", 1);

			var anim6 = ObjectAnimator.OfFloat(_loginButton, "alpha", 1);

			var anim7 = ObjectAnimator.OfFloat(_troubleLoggingInButton, "alpha", 1);

			var set = new AnimatorSet();

			set.SetInterpolator(interpolator);

			set.SetDuration(800);

			set.PlayTogether(anim1, anim2, anim3, anim4, anim5, anim6, anim7);

			set.Start();

			return true;
		}
	}
}
