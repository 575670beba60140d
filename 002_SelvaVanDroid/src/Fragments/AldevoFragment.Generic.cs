/*
 * Gives fragments a typed view model and passes lifecycle events on to it. Every pause calls
 * Pause, every resume after the first calls Resume, and destroy disposes the view model.
 */
using SelvaVan.Core.ViewModels;
using MvvmCross.Binding.Droid.BindingContext;
using SelvaVan.Droid.Activities;
using Android.OS;
using SelvaVan.Droid.Extensions;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V4;


namespace SelvaVan.Droid.Fragments
{
    public abstract class AldevoFragment<TViewModel> : AldevoFragment
        where TViewModel : BaseViewModel
    {
        #region Protected Fields

        /// <summary>
        /// Stays false until the first OnResume finishes, so the resume that follows creation is
        /// not reported to the view model.
        /// </summary>
        protected bool _pastFirstView;

        #endregion Protected Fields

        #region Public Properties

        /// <summary>
        /// The getter casts the base value, so a null view model passes through unchanged.
        /// </summary>
        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }

        #endregion Public Properties

        #region Public Methods

        public override void OnResume()
        {
            base.OnResume();
            if (_pastFirstView && ViewModel != null) {
                ViewModel.Resume();
            }

            _pastFirstView = true;
        }

        public override void OnPause()
        {
            base.OnPause();
            this.ViewModel?.Pause();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            this.ViewModel?.Dispose();
        }

        #endregion Public Methods
    }
}
