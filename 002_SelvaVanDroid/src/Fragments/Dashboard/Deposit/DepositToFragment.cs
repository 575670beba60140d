/*
 * Sets up the deposit destination step as a form screen in the deposit workflow's content frame.
 * Alongside it sits a standalone value converter that turns a string into a boolean; nothing in
 * this file refers to it.
 */
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using SelvaVan.Core.ViewModels.Dashboard.Deposit;
using SelvaVan.Droid.Activities.Dashboard.Deposit;
using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platform.Converters;
using System;
using MvvmCross.Platform;
using System.Globalization;
using Android.Views;
using SelvaVan.Droid.Extensions;

namespace SelvaVan.Droid.Fragments.Dashboard.Deposit
{
    [MvxFragmentPresentation(typeof(DepositWorkflowContainerViewModel), Resource.Id.fragment_content_frame)]
    [Register("selvavan.droid.fragments.dashboard.deposit.DepositToFragment")]
    public class DepositToFragment : FormFragment<DepositToViewModel>
    {
        protected override int LayoutResource { get { return Resource.Layout.fragment_deposit_to; } }

    }

    /// <summary>
    /// Under the usual MvvmCross naming convention, a binding refers to this converter by its class
    /// name without the ValueConverter suffix.
    /// </summary>
    public class IsCheckValidValueConverter : MvxValueConverter<string, bool>
    {
        protected override bool Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns true for null, empty or whitespace-only text and false for anything else.
            // For example, "  " gives true and "123" gives false.
            return string.IsNullOrWhiteSpace(value);
        }
    }
}
