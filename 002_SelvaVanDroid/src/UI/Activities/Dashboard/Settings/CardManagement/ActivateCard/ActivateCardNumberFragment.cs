/*
 * Collects the card number step of the activation flow and is shown inside the main_content area
 * of the activation container. It limits input to four characters and follows the view model's
 * IsLoading flag. The field is locked while loading, then re-enabled with the keyboard shown when
 * loading ends.
 */
using System.ComponentModel;
using Android.OS;
using Android.Views;
using Android.Widget;
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.Activate;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.Fragments;
using SelvaVan.Droid.UI.Views;
using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Binding.BindingContext;
using SelvaVan.Droid.Views;
using MvvmCross.Core.ViewModels;
using SelvaVan.Droid.Activities;
using Android.App;

namespace SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.ActivateCard
{
    [MvxFragmentPresentation(
        typeof(ActivateCardWorkflowViewModel),
        Resource.Id.main_content)]
    [global::Android.Runtime.Register("ActivateCardNumberFragment")]
    public class ActivateCardNumberFragment
        : NumberFieldEntryFragment<ActivateCardNumberViewModel>
    {
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            this.BindToolbarTitle();

            // Set after base.OnViewCreated, so it replaces any limit the base applied, though a
            // bound CharacterLimit that updates later could change it again.
            ValueText.MaxLength = 4;

            // Subscribed here and removed in OnDestroyView, so a recreated view does not leave
            // duplicate handlers.
            ViewModel.PropertyChanged += OnPropertyChanged;
        }

        public override void OnViewStateRestored(Bundle savedInstanceState)
        {
            base.OnViewStateRestored(savedInstanceState);
            // Moves the caret past any restored text.
            ValueText.SetSelection(ValueText.Text.Length);

        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            ViewModel.PropertyChanged -= OnPropertyChanged;
        }

        void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == nameof(ViewModel.IsLoading))
            {
                if(ViewModel.IsLoading)
                {
                    ValueText.Enabled = false;
                }
                else
                {
                    ValueText.Enabled = true;
                    // The caret goes to the end before the keyboard appears, so typing continues
                    // after the existing digits.
                    ValueText.SetSelection(ValueText.Text.Length);
                    ValueText.ShowKeyboard();
                }
            }
        }
    }
}
