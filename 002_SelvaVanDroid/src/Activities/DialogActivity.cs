/*
 * Base for dialog-style activities that share the activity_dialog layout, where a tap on the
 * surrounding frame finishes the activity. When the ViewModel implements ILoadableViewModel,
 * IsLoading is bound so the primary button hides and a loading view shows while it is true.
 * Otherwise primaryButton is left unset here.
 */
using System;

using Android.OS;
using Android.Views;
using Android.Widget;

using MvvmCross.Binding.BindingContext;

using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.Views;
using SelvaVan.Core.ViewModels;

namespace SelvaVan.Droid.Activities
{
    public abstract class DialogActivity<TViewModel>: AldevoActivity<TViewModel>
        where TViewModel: BaseViewModel
    {
        protected View _frame;
        protected FontButton primaryButton;

        protected override int LayoutResource
        {
            get { return Resource.Layout.activity_dialog; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _frame = FindViewById(Resource.Id.frame);

            _frame.Click += OnFrameClicked;

            if( ViewModel is Core.ViewModels.ILoadableViewModel )
            {
                primaryButton = this.FindViewById<FontButton>(Resource.Id.primaryButton);

                View loadingView = FindViewById(Resource.Id.validating);

                var set = this.CreateBindingSet<DialogActivity<TViewModel>,Core.ViewModels.ILoadableViewModel>();
                // InvertedVisibility hides the button while IsLoading is true. The loading view
                // below uses plain Visibility, so the two swap as IsLoading changes.
                set.Bind(primaryButton).For("Visibility").To(vm => vm.IsLoading).WithConversion("InvertedVisibility", null);
                set.Bind(loadingView).For("Visibility").To(vm => vm.IsLoading).WithConversion("Visibility", null);
                set.Apply();
            }
        }

        protected override void OnDestroy()
        {
            // Detached before base.OnDestroy so the frame's handler no longer refers to this
            // activity.
            _frame.Click -= OnFrameClicked;

            base.OnDestroy();
        }

        protected void OnFrameClicked( object sender, EventArgs args )
        {
            Finish();
        }

        /// <summary>
        /// Redeclares ViewModel with the activity's own type parameter, passing reads and writes to
        /// the base property.
        /// </summary>
        public new TViewModel ViewModel
        {
            get { return base.ViewModel; }
            set { base.ViewModel = value; }
        }
    }
}
