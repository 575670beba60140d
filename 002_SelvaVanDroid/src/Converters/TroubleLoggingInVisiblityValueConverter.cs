/*
 * Provides two MvvmCross visibility converters keyed on the login type. The first shows a view
 * only for the Default login type and collapses it otherwise, and the second is its exact inverse.
 * Binding one to each of two views on the same value therefore shows exactly one of the two.
 */
using System;
using MvvmCross.Platform.UI;
using MvvmCross.Plugins.Visibility;
using SelvaVan.Core.ViewModels.Login;

namespace SelvaVan.Droid.Converters
{
    public class TroubleLoggingInVisibilityValueConverter : MvxBaseVisibilityValueConverter<LoginViewModel.LoginTypes>
    {
        protected override MvxVisibility Convert(LoginViewModel.LoginTypes value, object parameter, System.Globalization.CultureInfo culture)
        {
            return value == LoginViewModel.LoginTypes.Default ? MvxVisibility.Visible : MvxVisibility.Collapsed;
        }
    }

    public class InvertedTroubleLoggingInVisibilityValueConverter : MvxBaseVisibilityValueConverter<LoginViewModel.LoginTypes>
    {
        protected override MvxVisibility Convert(LoginViewModel.LoginTypes value, object parameter, System.Globalization.CultureInfo culture)
        {
            return value != LoginViewModel.LoginTypes.Default ? MvxVisibility.Visible : MvxVisibility.Collapsed;
        }
    }
}
