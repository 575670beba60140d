/*
 * Abstract base for screen view models that holds shared services, bindable screen state and
 * navigation helpers. Analytics and navigation services are resolved once for all view models in
 * the static constructor, so they must be registered before any view model is first created; the
 * other services are resolved per instance. Init validates the session and then loads the
 * character lists. Initialize and Resume both report the screen name from the class's
 * AnalyticsAttribute. Resume also runs every action queued through RegisterOnResumeAction, and
 * that queue is shared by all view models.
 */
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using System;
using System.Threading.Tasks;
using MvvmCross.Platform;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Help;
using System.Linq;
using System.Reflection;
using Cheesebaron.MvxPlugins.Settings.Interfaces;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.Models.API.Configuration;
using System.Collections.Generic;

namespace SelvaVan.Core.ViewModels
{
	public abstract class BaseViewModel : MvxViewModel, IBaseViewModel
	{
		public IMvxAsyncCommand ShowHelpCommand { get; private set; }
		public bool HideContent
		{
			get { return _hideContent; }
			set { SetProperty(ref _hideContent, value); }
		}
		public string Title
		{
			get { return _title; }
			set { SetProperty(ref _title, value); }
		}
		public virtual string HelpKey
		{
			get { return _helpKey; }
			set { SetProperty(ref _helpKey, value); }
		}
		/// <summary>
		/// Stays null until Init's load completes. LoadAllowedCharacters writes the backing field
		/// directly, so that load raises no property-changed notification for this property or
		/// AllowedCharacters.
		/// </summary>
		public string NotAllowedCharacters
        {
			get { return _notAllowedCharacters; }
			private set { SetProperty(ref _notAllowedCharacters, value); }
		}
		public string AllowedCharacters
        {
			get { return _allowedCharacters; }
			private set { SetProperty(ref _allowedCharacters, value); }
		}
        /// <summary>
        /// Set only by Dispose; nothing in this class reads it.
        /// </summary>
        public bool Disposed
        {
            get { return _disposed; }
            private set { _disposed = value; }
        }

        /// <summary>
        /// Static, so every derived view model shares these two instances.
        /// </summary>
        protected static readonly IAnalyticsService _analyticsService;
        protected static readonly IMvxNavigationService _navigationService;
        protected readonly ISettings _settingsService;

		private readonly IPlatformInfoService _platformInfoService;
        private readonly IAlertService _alertService;
		private bool _hideContent;
		private string _title;
		private string _helpKey;
		/// <summary>
		/// Static and shared across all instances: an action queued by one view model runs on the
		/// next Resume of any view model.
		/// </summary>
		private static Queue<Action> _resumeActions = new Queue<Action>();
		private string _notAllowedCharacters;
		private string _allowedCharacters;
        private bool _disposed;

		static BaseViewModel()
		{
			_analyticsService = Mvx.Resolve<IAnalyticsService>();
			_navigationService = Mvx.Resolve<IMvxNavigationService>();
		}

		public BaseViewModel()
		{
			_settingsService = Mvx.Resolve<ISettings>();
			_alertService = Mvx.Resolve<IAlertService>();
			ShowHelpCommand = new MvxAsyncCommand(OnShowHelp);
			_platformInfoService = Mvx.Resolve<IPlatformInfoService>();
		}
		protected void Alert(string title, string message)
		{
			_alertService.Alert(title, message);
		}

		protected Task AlertAsync(string title, string message)
		{
			return _alertService.AlertAsync(title, message);
		}

		public void RegisterOnResumeAction(Action action)
		{
			_resumeActions.Enqueue(action);
		}

		private async Task LoadAllowedCharacters()
		{
			var configurationRepository = Mvx.Resolve<IConfigurationRepository>();
			var charResponse = await Load.Get().Call(configurationRepository.GetAllowedAndNotAllowedChracters, false);
			if (charResponse.IsSuccess)
			{
				// A null or empty server value becomes string.Empty. A failed call also clears
				// both lists, so once the load has run neither property is null.
				_notAllowedCharacters = string.IsNullOrEmpty(charResponse.Value.NotAllowedCharacters) ? string.Empty : charResponse.Value.NotAllowedCharacters;
				_allowedCharacters = string.IsNullOrEmpty(charResponse.Value.AllowedCharacters) ? string.Empty : charResponse.Value.AllowedCharacters;
			}
			else
			{
				_notAllowedCharacters = string.Empty;
				_allowedCharacters = string.Empty;
			}
		}

		private async Task OnShowHelp()
		{
			// ToUpper makes the match case-insensitive, so "iOS" opens HelpLandingViewModel and
			// any other platform opens HelpViewModel. Both receive the current HelpKey.
			if (_platformInfoService.Platform.ToUpper().Equals("IOS"))
			{
				HelpLandingViewParameters param = new HelpLandingViewParameters(HelpKey);
				await _navigationService.Navigate<HelpLandingViewModel, HelpLandingViewParameters>(param);
				return;
			}

			HelpViewParameters parameter = new HelpViewParameters(HelpKey);
			await _navigationService.Navigate<HelpViewModel, HelpViewParameters>(parameter);
		}

		/// <summary>
		/// Because it is async void, callers cannot await it. The character lists load only after
		/// session validation finishes.
		/// </summary>
		public async virtual void Init()
		{
			var sessionService = Mvx.Resolve<ISessionRepository>();
            await Load.Get().Call(sessionService.Validate, sessionService);
			await LoadAllowedCharacters();
		}

		public override async Task Initialize()
		{
			await base.Initialize();
			// Passing false ignores attributes declared on base classes, and only the first
			// AnalyticsAttribute is used.
			var attributes = GetType().GetCustomAttributes(typeof(AnalyticsAttribute), false);
			if (attributes != null && attributes.Count() > 0)
			{
				var attribute = attributes[0] as AnalyticsAttribute;
				_analyticsService.SendScreenName(attribute.ScreenName, attribute.ContentGrouping);
			}
		}

		public virtual void Resume()
		{
			var attributes = GetType().GetCustomAttributes(typeof(AnalyticsAttribute), false);
			if (attributes != null && attributes.Count() > 0)
			{
				var attribute = attributes[0] as AnalyticsAttribute;
				_analyticsService.SendScreenName(attribute.ScreenName, attribute.ContentGrouping);
			}
			// execute resume methods that were registered to be executed
			while (_resumeActions.Any())
			{
				// Each action is dequeued before it runs, so it runs once. Actions it enqueues run
				// in this same loop.
				_resumeActions.Dequeue()();
			}
		}

		public virtual void Pause()
		{
		}

		#region Navigation

		/// <summary>
		/// Each read of the property builds a new command.
		/// </summary>
		public MvxAsyncCommand CloseModalCommand { get { return new MvxAsyncCommand(OnCloseModalCommand); } }
		private async Task OnCloseModalCommand()
		{
			await _navigationService.Close(this);
		}

		protected async Task NavigateTo<TViewModel>(IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel
		{
			try
			{
				// ConfigureAwait(false) means code after the await is not returned to the captured
				// context, so the catch block may run on another thread.
				await _navigationService.Navigate<TViewModel>(presentationBundle).ConfigureAwait(false);
			}
			catch (System.Collections.Generic.KeyNotFoundException)
			{ 
				// Only KeyNotFoundException becomes a localized alert; any other exception reaches
				// the caller.
				_alertService.Alert(StringServices.LocalizedString("LOC_ERROR"), StringServices.LocalizedString("LOC_NAVIGATION_TAB_ERROR"));
			}
		}

		public async Task NavigateTo<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel<TParameter> where TParameter : class
		{
			try
			{
				await _navigationService.Navigate<TViewModel, TParameter>(param, presentationBundle).ConfigureAwait(false);
			}
			catch (System.Collections.Generic.KeyNotFoundException)
			{
				_alertService.Alert(StringServices.LocalizedString("LOC_ERROR"), StringServices.LocalizedString("LOC_NAVIGATION_TAB_ERROR"));
			}
		}

		public async Task Close()
		{
			await _navigationService.Close(this);
		}

		public virtual void Dispose()
		{
            // Only sets the flag; no services or queued actions are released.
            Disposed = true;
		}

		#endregion
	}
}
