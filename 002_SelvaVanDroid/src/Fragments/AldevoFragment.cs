using Android.OS;
using Android.Views;
using SelvaVan.Core.ViewModels;
using SelvaVan.Droid.Extensions;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platform;
using MvvmCross.Droid.Platform;

namespace SelvaVan.Droid.Fragments
{
    /// <summary>
    /// Base fragment that inflates LayoutResource with MvvmCross binding and restores its view
    /// model from the fragment arguments.
    /// </summary>
    public abstract class AldevoFragment : MvxFragment
    {
        #region Public Properties

        protected abstract int LayoutResource { get; }

        #endregion Public Properties

        #region Public Methods

        // This looks odd however MvxFragment's implementation is wrong.  
        // It deserializes the view model with the serializer it is supplied.  
        // This causes a deserialzation issue because it totally ignores the type.
        // Wholsesale replacement of the default here seems to be the only way to resolve the issue.
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Only when MvvmCross did not supply a view model. The navigation serializer rebuilds
            // the request so that the view model type recorded in it is respected.
            if (ViewModel == null && Arguments != null)
            {
                var viewModelString = Arguments.GetString("__mvxViewModelRequest");
                var viewModelRequest = Mvx.Resolve<IMvxNavigationSerializer>().Serializer.DeserializeObject<MvxViewModelRequest>(viewModelString);
                var bundle = Mvx.Resolve<IMvxSavedStateConverter>().Read(Arguments);
                this.OnCreate(bundle, viewModelRequest);
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var result = this.BindingInflate(LayoutResource, container, false);
            // Runs on the inflated view before it is returned to the host.
            result.ForceYieldLayout();
            return result;
        }

        /// <summary>
        /// Keyed by concrete type, so each fragment type gets its own cache entry in MvvmCross.
        /// </summary>
        public override string UniqueImmutableCacheTag => this.GetType().FullName;

        #endregion Public Methods
    }
}
