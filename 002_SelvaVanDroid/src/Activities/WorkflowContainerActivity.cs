/*
 * Hosts multi-step workflows shown as MvvmCross fragments in a detail container and a master
 * container. The non-generic activity fixes orientation, marks its window secure, and listens on
 * the messenger for SuccessClosedMessage, finishing itself when one arrives. That subscription is
 * taken in OnCreate and dropped in OnDestroy. Home finishes the activity, help goes to the current
 * fragment's ViewModel, and back becomes a cancel command when the detail fragment's ViewModel is
 * an ICancellableViewModel. FinalizeWorkflow removes the detail fragment, and the generic subclass
 * adds a typed ViewModel and forwards resumes to it.
 */
using System;

using Android.OS;
using Android.Views;
using Android.Content.PM;

using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Core.ViewModels;

using SelvaVan.Droid.Fragments;
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.ViewModels.Dashboard;

namespace SelvaVan.Droid.Activities
{
    /// <summary>
    /// Empty base type that the generic activity requires of its ViewModel.
    /// </summary>
    public class WorkflowContainerViewModel: BaseViewModel
    {}

    public abstract class WorkflowContainerActivity: MvxAppCompatActivity,
        IWorkflowFinalizer
    {
        protected virtual int MenuResource { get { return Resource.Menu.help; } }
        protected virtual int LayoutResource { get { return Resource.Layout.activity_workflow; } }

        private IMvxMessenger _messenger;

        /// <summary>
        /// Kept in a field because an MvvmCross subscription stays alive only while its token is
        /// referenced. The same token is needed to unsubscribe.
        /// </summary>
        private MvxSubscriptionToken _successClosureToken;

        protected override void OnCreate(Bundle bundle)
        {
            RequestedOrientation = Resources.GetBoolean(Resource.Boolean.windowIsLarge) ? ScreenOrientation.Sensor : ScreenOrientation.Portrait;

            base.OnCreate(bundle);
            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);

            _messenger = Mvx.Resolve<IMvxMessenger>();
            // Main-thread delivery lets OnSuccessFinished call Finish directly.
            _successClosureToken = _messenger.SubscribeOnMainThread<SuccessClosedMessage>(OnSuccessFinished);

            this.SetContentView(LayoutResource);
        }

        public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
        {
            // Unlike AldevoActivity, this menu is always inflated and shown.
            this.MenuInflater.Inflate(MenuResource, menu);

            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
                return OnHomePressed();
            else if (item.ItemId == Resource.Id.help_action)
            {
                return OnHelpPressed();
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void OnDestroy()
        {
            _messenger.Unsubscribe<SuccessClosedMessage>(_successClosureToken);

            base.OnDestroy();
        }

        private void OnSuccessFinished( SuccessClosedMessage msg )
        {
            Finish();
        }

        public virtual bool OnHomePressed()
        {
            this.Finish();

            return true;
        }

        public virtual bool OnHelpPressed()
        {
            // The detail fragment takes priority. The master container is tried only when the
            // detail container holds no MvxFragment.
            MvvmCross.Droid.Support.V4.MvxFragment fragment = SupportFragmentManager.FindFragmentById(Resource.Id.detailContainer) as MvvmCross.Droid.Support.V4.MvxFragment;
            if( fragment == null )
            {
                fragment = SupportFragmentManager.FindFragmentById(Resource.Id.master_container) as MvvmCross.Droid.Support.V4.MvxFragment;
            }

            BaseViewModel viewModel = fragment?.ViewModel as SelvaVan.Core.ViewModels.BaseViewModel;
            if( viewModel != null )
            {
                viewModel.ShowHelpCommand.Execute( viewModel.HelpKey );
                return true;
            }

            // Returns false when neither fragment has a BaseViewModel, so the help item counts as
            // unhandled.
            return false;
        }

        public override void OnBackPressed()
        {
            MvvmCross.Droid.Support.V4.MvxFragment fragment = SupportFragmentManager.FindFragmentById(Resource.Id.detailContainer) as MvvmCross.Droid.Support.V4.MvxFragment;
            // A cancellable workflow step handles back through its own cancel command. The back
            // key then neither pops nor finishes the activity.
            if( fragment != null && fragment.ViewModel is SelvaVan.Core.ViewModels.ICancellableViewModel )
            {
                ((SelvaVan.Core.ViewModels.ICancellableViewModel)fragment.ViewModel).CancelUserCommand.Action.Execute( null );
            } else {
                base.OnBackPressed();
            }
        }

        public void FinalizeWorkflow(Core.ViewModels.FinalizeWorkflowPresentationHint hint)
        {
            if (SupportFragmentManager.FindFragmentById(Resource.Id.detailContainer) != null)
            {
                // CommitAllowingStateLoss does not throw if the activity state has already been
                // saved. The price is that the removal may be lost if the activity is later
                // restored from that saved state.
                SupportFragmentManager
                    .BeginTransaction()
                    .Remove(SupportFragmentManager.FindFragmentById(Resource.Id.detailContainer))
                    .CommitAllowingStateLoss();
            }
        }
    }

    /// <summary>
    /// Adds typed view model access and forwards resume, skipping the first resume as in
    /// AldevoActivity.
    /// </summary>
    public abstract class WorkflowContainerActivity<TViewModel>: WorkflowContainerActivity
        where TViewModel: WorkflowContainerViewModel
    {
        /// <summary>
        /// Stays false until the first OnResume has run.
        /// </summary>
        private bool _pastFirstView;

        protected override void OnResume()
        {
            base.OnResume();

            // We don't want to call resume on the first resume, just subsequent resumes.
            if( _pastFirstView )
            {
                ViewModel.Resume();
            }

            _pastFirstView = true;
        }

        public new TViewModel ViewModel
        {
            // The cast throws if the base ViewModel holds an object that is not a TViewModel.
            get { return (TViewModel)base.ViewModel; }
            set { base.ViewModel = (IMvxViewModel)value; }
        }
    }
}
