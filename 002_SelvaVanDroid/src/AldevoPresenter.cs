/*
 * MvvmCross presenter that adds a handset/tablet compound-fragment attribute and routes account
 * and more-tab screens into dashboard fragment hosts. It maps app-wide hints such as workflow
 * finalize, session refresh, backgrounding, timeout and lockout onto screen changes and activity
 * finishing. Activity-resume and background events from resolved services toggle a flag; while the
 * flag is set, Show drops requests. Intents for account detail view models are redirected to a
 * container activity, and Replace or Reset navigation starts a fresh task.
 */
using System;
using MvvmCross.Platform;
using System.Collections.Generic;
using System.Reflection;
using MvvmCross.Droid.Views;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Core.Navigation;
using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.AppCompat;
using System.Threading.Tasks;
using SelvaVan.Core;
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.Services;
using SelvaVan.Droid.UI.Attributes;
using SelvaVan.Core.ViewModels.Login;
using SelvaVan.Droid.Activities;
using SelvaVan.Droid.Activities.Login;
using SelvaVan.Droid.UI.Activities.Login;
using SelvaVan.Droid.Activities.Dashboard;
using SelvaVan.Core.ViewModels.Dashboard.Accounts;
using SelvaVan.Droid.Extensions;
using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings;
using SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement;
using Android.App;
using Android.Content;
using Android.Support.V4.App;
using SelvaVan.Droid.Services;
using Cheesebaron.MvxPlugins.Settings.Interfaces;
using SelvaVan.Core.ViewModels.Dashboard;
using SelvaVan.Core.ViewModels.Dashboard.Deposit;

namespace SelvaVan.Droid
{
    /// <summary>
    /// Presenter and presentation interaction manager.
    /// Includes nested fragments and settings lists support.
    /// 
    /// Dependencies:
    /// <list type="AldevoCompoundFragmentPresentationAttribute"></list>
    /// <list type="IDashboardFragmentProvider"></list>
    /// <list type="IPlatformInfoService"></list>
    /// </summary>
    public class AldevoPresenter : MvxAppCompatViewPresenter
    {
        /// <summary>
        /// Resolution of the serializer is deferred until Serializer is first read.
        /// </summary>
        readonly Lazy<IMvxNavigationSerializer> _lazyNavigationSerializerFactory;
        protected IMvxNavigationSerializer Serializer { get { return _lazyNavigationSerializerFactory.Value; } }
        private readonly IPlatformInfoService _platformService;
        private readonly IMvxNavigationService _navigationService;
        /// <summary>
        /// Set by background events and cleared by activity resume; read only by Show.
        /// </summary>
        private bool _backgrounded;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:SelvaVan.Droid.AldevoPresenter"/> class.
        /// </summary>
        /// <param name="androidViewAssemblies">Android view assemblies.</param>
        public AldevoPresenter(IEnumerable<Assembly> androidViewAssemblies) : base(androidViewAssemblies)
        {
            _lazyNavigationSerializerFactory = new Lazy<IMvxNavigationSerializer>(Mvx.Resolve<IMvxNavigationSerializer>);
            _platformService = Mvx.Resolve<IPlatformInfoService>();
            _navigationService = Mvx.Resolve<IMvxNavigationService>();

            // These two subscriptions are what drive _backgrounded.
            Mvx.Resolve<IActivityResume>().ActivityResumed += OnActivityResume;
            Mvx.Resolve<IBackgroundService>().BackgroundStateChanged += OnBackgroundStateChanged;
        }

        /// <summary>
        /// Override for presenter registration of show/hide functions for supported attributes
        /// </summary>
        public override void RegisterAttributeTypes()
        {
            base.RegisterAttributeTypes();
            // Views marked with AldevoCompoundFragmentPresentationAttribute go through
            // ShowDeviceFragment and CloseDeviceFragment instead of the default fragment handling.
            AttributeTypesToActionsDictionary.Add(typeof(AldevoCompoundFragmentPresentationAttribute),
                new MvxPresentationAttributeAction
                {
                    ShowAction = (view, attribute, request) => ShowDeviceFragment(view, (AldevoCompoundFragmentPresentationAttribute)attribute, request),
                    CloseAction = (viewModel, attribute) => CloseDeviceFragment(viewModel, (AldevoCompoundFragmentPresentationAttribute)attribute)
                });
        }

        /// <summary>
        /// Override show flow to use alternate Screen Capture logic
        /// </summary>
        /// <param name="request">Request.</param>
        [Obsolete("Prefer to use the _navigationService.Navigate<>() method instead")]
        public sealed override void Show(MvxViewModelRequest request)
        {
            // The request is dropped with no error; Show calls made from ChangePresentation pass
            // through this same check.
            if (_backgrounded) return;

            // On handsets, a scan request carrying the "IsFromReview" key first presents
            // DepositToViewModel and then the scan screen itself.
            if (!_platformService.IsTablet && request.ViewModelType == typeof(ScanCheckViewModel))
            {
                // The null-conditional with "?? false" treats missing presentation values as the
                // flag being absent.
                if (request.PresentationValues?.ContainsKey("IsFromReview") ?? false)
                {
                    base.Show(MvxViewModelRequest.GetDefaultRequest(typeof(DepositToViewModel)));
                }
            }
            base.Show(request);
        }

        public override void ChangePresentation(MvxPresentationHint hint)
        {
            switch (hint)
            {
                // The current activity must implement IWorkflowFinalizer, because the hint is
                // passed on to it.
                case FinalizeWorkflowPresentationHint _:
                    (CurrentActivity as IWorkflowFinalizer)
                        .FinalizeWorkflow(hint as FinalizeWorkflowPresentationHint);
                    break;
                case RefreshingSessionPresentationHint _:
                    Show(MvxViewModelRequest.GetDefaultRequest(typeof(GettingSessionDetailsViewModel)));
                    break;
                case BackgroundedPresentationHint _:
                    // Captured before Show so the finish below targets the screen that was current
                    // when the hint arrived.
                    var activity = CurrentActivity;
                    var settingsService = Mvx.Resolve<ISettings>();

                    // Same setting key and default (false) as in the timeout case; it chooses the
                    // balance preview or the login screen.
                    if (settingsService.GetValue<bool>("com.aldevo.banking.mobile.BalancePreviewEnabled", false, false))
                    {
                        Show(MvxViewModelRequest.GetDefaultRequest(typeof(BalancePreviewViewModel)));
                    }
                    else
                    {
                        Show(MvxViewModelRequest.GetDefaultRequest(typeof(LoginViewModel)));    
                    }

                    // FinishAffinity closes this activity and those below it in its task. It is
                    // skipped when no activity exists, when the activity is already finishing, and
                    // for e-sign, login, PIN, challenge, enrollment and balance preview screens.
                    if (activity != null
                        && !activity.IsFinishing
                        && !(activity is ESignActivity)
                        && !(activity is LoginActivity)
                        && !(activity is PINLoginActivity)
                        && !(activity is ChallengeQuestionActivity)
                        && !(activity is CreatePINActivity)
                        && !(activity is PINConfirmationActivity)
                        && !(activity is EnablePINActivity)
                        && !(activity is EnableFingerprintActivity)
                        && !(activity is EnableBalancePreviewActivity)
                        && !(activity is BalancePreviewActivity))
                    {
                        ActivityCompat.FinishAffinity(activity);
                    }

                    break;
                case TimedOutPresentationHint _:
                    if (Mvx.Resolve<ISettings>().GetValue<bool>("com.aldevo.banking.mobile.BalancePreviewEnabled", false, false))
                    {
                        // The Task.Run is not awaited, so the current activity below is finished
                        // without waiting for the navigation to complete.
                        Task.Run(async () => { await _navigationService.Navigate<BalancePreviewViewModel>(); });
                    }
                    else
                    {
                        Task.Run(async () => { await _navigationService.Navigate<LoginViewModel>(); });
                    }
                    var timedoutActivity = CurrentActivity;
                    if (timedoutActivity != null && !timedoutActivity.IsFinishing)
                    {
                        ActivityCompat.FinishAffinity(timedoutActivity);
                    }
                    break;
                // Unlike the other cases, here the activity is finished before the new screen is
                // shown.
                case LockedOutAuthCodePresentationHint _:
                    var lockedOutactivity = CurrentActivity;
                    if (lockedOutactivity != null && !lockedOutactivity.IsFinishing)
                    {
                        ActivityCompat.FinishAffinity(lockedOutactivity);
                    }
                    Show(MvxViewModelRequest.GetDefaultRequest(typeof(LockedOutAuthCodeViewModel)));
                    break;
                case JumpToWorkflowStepPresentationHint _:
                    JumpToWorkflowStepPresentationHint hint2 = hint as JumpToWorkflowStepPresentationHint;
                    // Shows whatever view model type the hint carries, using a default request.
                    Show(MvxViewModelRequest.GetDefaultRequest(hint2.ViewModelType));
                    break;
                default:
                    // Any other hint goes to the base MvvmCross presenter.
                    base.ChangePresentation(hint);
                    break;
            }
        }

        protected override bool CloseActivity(IMvxViewModel viewModel, MvxActivityPresentationAttribute attribute)
        {
            // Both this override and Close below only delegate to the base presenter.
            return base.CloseActivity(viewModel, attribute);
        }

        public override void Close(IMvxViewModel viewModel)
        {
            base.Close(viewModel);
        }

        #region Platform presentation attribute actions

        /// <summary>
        /// Shows the compound fragment.
        /// </summary>
        /// <param name="view">View to show.</param>
        /// <param name="attribute">AldevoCompoundFragment Attribute.</param>
        /// <param name="request">View model request.</param>
        protected void ShowDeviceFragment(
            Type view,
            AldevoCompoundFragmentPresentationAttribute attribute,
            MvxViewModelRequest request)
        {
            // Copies the handset or tablet values into the shared attribute instance before the
            // base ShowFragment reads them; only the tablet branch sets FragmentHostViewType.
            if (!_platformService.IsTablet)
            {
                attribute.ActivityHostViewModelType = attribute.HandsetActivityHostViewModelType;
                attribute.FragmentContentId = attribute.HandsetFragmentContentId;
            }
            else
            {
                attribute.ActivityHostViewModelType = attribute.TabletActivityHostViewModelType;
                attribute.FragmentContentId = attribute.TabletFragmentContentId;
                attribute.FragmentHostViewType = attribute.TabletFragmentHostViewType;
            }

            ShowFragment(view, attribute, request);
        }

        /// <summary>
        /// Closes the compound fragment.
        /// </summary>
        /// <returns><c>true</c>, if fragment was closed, <c>false</c> otherwise.</returns>
        /// <param name="viewModel">View model.</param>
        /// <param name="attribute">Presentation Attribute</param>
        protected bool CloseDeviceFragment(IMvxViewModel viewModel, AldevoCompoundFragmentPresentationAttribute attribute)
        {
            // Closing uses base fragment behaviour with the attribute as it was last filled by
            // ShowDeviceFragment.
            return base.CloseFragment(viewModel, attribute);
        }

        #endregion

        /// <summary>
        /// Show the specified view type, request and attribute
        /// </summary>
        /// <param name="view">View</param>
        /// <param name="attribute">Attribute</param>
        /// <param name="request">Request</param>
        protected override void ShowNestedFragment(Type view, MvxFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
            // Picks the fragment whose ChildFragmentManager will host the view: the dashboard
            // settings fragment for more-tab screens, the accounts fragment for account screens,
            // and otherwise the fragment of FragmentHostViewType, which must exist and be visible.
            Android.Support.V4.App.Fragment fragmentHost;

            if (IsMoreTabDetail(request))
            {
                // The provider result is cast with "as", so a fragment of another type yields null
                // here.
                fragmentHost = Mvx.Resolve<IDashboardFragmentProvider>()
                    .Provide(typeof(Fragments.Dashboard.SettingsFragment)) as Fragments.Dashboard.SettingsFragment;
            }
            else if (IsAccountDetail(request))
            {
                fragmentHost = Mvx.Resolve<IDashboardFragmentProvider>()
                    .Provide(typeof(Fragments.Dashboard.AccountsFragment)) as Fragments.Dashboard.AccountsFragment;
            }
            else
            {
                //this code only applies to on-tablet requests.
                fragmentHost = GetFragmentByViewType(attribute.FragmentHostViewType);
                if (fragmentHost == null)
                {
                    throw new NullReferenceException("Fragment host not found when trying to show View " +
                        view.Name + " as Nested Fragment");
                }

                if (!fragmentHost.IsVisible)
                {
                    throw new InvalidOperationException("Fragment host is not visible when trying to show View " +
                        view.Name + " as Nested Fragment");
                }
            }

            PerformShowFragmentTransaction(fragmentHost.ChildFragmentManager, attribute, request);
        }

        #region OBSOLETE

        /// <summary>
        /// Manages callbacks for device power events
        /// </summary>
        private void OnActivityResume()
        {
            // Clears the flag so Show accepts requests again.
            _backgrounded = false;
        }

        private void OnBackgroundStateChanged()
        {
            _backgrounded = true;
        }

        /// <summary>
        /// Determines whether request is a account detail
        /// </summary>
        /// <returns><c>true</c> if this instance is account detail the specified request; otherwise, <c>false</c>.</returns>
        /// <param name="request">Request.</param>
        private bool IsAccountDetail(MvxViewModelRequest request)
        {
            // Covers the account list and each listed closed AccountDetailViewModel type, and
            // holds only while DashboardActivity is current.
            return (
                request.ViewModelType == typeof(AccountListViewModel)
                || request.ViewModelType == typeof(AccountDetailViewModel<ShareInfo>)
                || request.ViewModelType == typeof(AccountDetailViewModel<CreditLoanInfo>)
                || request.ViewModelType == typeof(AccountDetailViewModel<LoanInfo>)
                || request.ViewModelType == typeof(AccountDetailViewModel<CreditCardInfo>)
                || request.ViewModelType == typeof(AccountDetailViewModel<MortgageInfo>)
                || request.ViewModelType == typeof(AccountDetailViewModel<InvestmentInfo>)
                || request.ViewModelType == typeof(AccountDetailViewModel<LoadingAccountInfo>)
            ) && CurrentActivity is DashboardActivity;
        }

        /// <summary>
        /// Determines whether request is a more tab detail
        /// </summary>
        /// <returns><c>true</c> if this instance is more tab detail the specified request; otherwise, <c>false</c>.</returns>
        /// <param name="request">Request</param>
        private bool IsMoreTabDetail(MvxViewModelRequest request)
        {
            // Settings list, profile, app login and card management count as more-tab screens,
            // again only while DashboardActivity is current.
            return (
                request.ViewModelType == typeof(SettingsListViewModel)
                || request.ViewModelType == typeof(ProfileViewModel)
                || request.ViewModelType == typeof(AppLoginViewModel)
                || request.ViewModelType == typeof(CardManagementViewModel)
            ) && CurrentActivity is DashboardActivity;
        }

        #endregion

        protected override Intent CreateIntentForRequest(MvxViewModelRequest request)
        {
            Intent intent = base.CreateIntentForRequest(request);

            Activity currentActivity = CurrentActivity;

            // IsSubclassOf matches only types that derive from the closed
            // AccountDetailViewModel<AccountInfo>, not that type itself. Matching requests go to
            // AccountDetailContainerActivity and must carry a "JSON" parameter, which is passed on
            // as "accountinfo".
            if (request.ViewModelType.IsSubclassOf(typeof(AccountDetailViewModel<AccountInfo>)))
            {
                intent.SetComponent(new ComponentName(currentActivity, typeof(Activities.Dashboard.Accounts.AccountDetailContainerActivity).FragmentJavaName()));
                intent.PutExtra("accountinfo", request.ParameterValues["JSON"]);
            }

            // With no presentation values the intent is returned with no added flags.
            if (request.PresentationValues == null || request.PresentationValues.Keys.Count == 0)
            {
                return intent;
            }

            Presentation presentation = new Presentation(request.PresentationValues);

			if (presentation.NavigationStack == Presentation.NavigationStackValue.Replace || presentation.NavigationStack == Presentation.NavigationStackValue.Reset)
			{
                // ClearTask with NewTask starts the target as the root of a new task, removing the
                // activities already in it.
                intent.AddFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
			}

            return intent;
        }

		/// <summary>
		/// Manual workaround to obsolete CurrentTopActivity method
		/// </summary>
		/// <returns>Current app activity</returns>
		public Activity GetCurrentActivity()
		{
			// Public access to the protected CurrentActivity.
			return CurrentActivity;
		}
	}
}
