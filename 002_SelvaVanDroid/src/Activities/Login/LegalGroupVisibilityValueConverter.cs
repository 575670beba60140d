/*
 * Two MvvmCross visibility converters for LoginViewModel.LegalGroupDisplayTypes. They give
 * opposite results, so two views bound to the same value are never visible together.
 */
using System;

using SelvaVan.Core.ViewModels.Login;

using MvvmCross.Plugins.Visibility;
using MvvmCross.Platform.UI;


namespace SelvaVan.Droid.Activities.Login
{

    public class LegalGroupVisibilityValueConverter : MvxBaseVisibilityValueConverter<LoginViewModel.LegalGroupDisplayTypes>
    {
        protected override MvxVisibility Convert(LoginViewModel.LegalGroupDisplayTypes value, object parameter, System.Globalization.CultureInfo culture)
        {
            // Visible only for DefaultDisplay. Every other display type collapses the view, so it
            // takes no layout space.
            return (value == LoginViewModel.LegalGroupDisplayTypes.DefaultDisplay ? MvxVisibility.Visible : MvxVisibility.Collapsed);
        }
    }


    public class InvertedLegalGroupVisibilityValueConverter : MvxBaseVisibilityValueConverter<LoginViewModel.LegalGroupDisplayTypes>
    {
        protected override MvxVisibility Convert(LoginViewModel.LegalGroupDisplayTypes value, object parameter, System.Globalization.CultureInfo culture)
        {
            // The exact inverse: collapsed for DefaultDisplay and visible for every other display
            // type.
            return (value == LoginViewModel.LegalGroupDisplayTypes.DefaultDisplay ? MvxVisibility.Collapsed : MvxVisibility.Visible);
        }
    }
}
