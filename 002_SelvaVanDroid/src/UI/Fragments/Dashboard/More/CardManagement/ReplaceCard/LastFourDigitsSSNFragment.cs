/*
 * Collects the last four digits of the user's SSN in a number field limited to four characters. It
 * locks the field while the view model loads. The handler subscribed in OnViewCreated and removed
 * in OnDestroyView re-enables the field once loading ends, moves the cursor to the end and shows
 * the keyboard.
 */
using System.ComponentModel;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.Fragments;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.ReplaceCard;
using MvvmCross.Droid.Views.Attributes;


namespace SelvaVan.Droid.UI.Fragments.Dashboard.More.CardManagement.ReplaceCard
{
    [MvxFragmentPresentation(typeof(ReplaceCardWorkflowContainerViewModel), Resource.Id.ReplaceCardContainerFrameLayout)]
    [Register("LastFourDigitsSSNFragment")]
    public class LastFourDigitsSSNFragment : SelvaVan.Droid.Fragments.NumberFieldEntryFragment<LastFourDigitsSSNViewModel>
    {
        #region Lifecycle

        public override void OnViewCreated(View view, Android.OS.Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Set after base.OnViewCreated, so ValueText is used only once the base view setup has
            // run.
            this.ValueText.MaxLength = 4;

            this.ViewModel.PropertyChanged += OnPropertyChanged;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Removed after the base call. Each view creation subscribes again, so this keeps a
            // single handler attached.
            this.ViewModel.PropertyChanged -= OnPropertyChanged;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Reacts only to IsLoading; changes to any other property are ignored.
            if(args.PropertyName == "IsLoading")
            {
                if (ViewModel.IsLoading)
                {
                    ValueText.Enabled = false;
                }
                else
                {
                    ValueText.Enabled = true;
                    // Moves the cursor to the end of the entered text. With "12" entered, it goes
                    // to position 2, after the last digit.
                    ValueText.SetSelection(ValueText.Text.Length);
                    ValueText.ShowKeyboard();
                }
            }
        }

        #endregion
    }
}
