/*
 * Fixes the field type of FieldEntryFragment to string for text-entry screens.
 */
using System;
using Android.Views;
using SelvaVan.Core.ViewModels;

namespace SelvaVan.Droid.Fragments
{
    public abstract class StringFieldEntryFragment<TViewModel> : FieldEntryFragment<TViewModel, String>
        where TViewModel : BaseViewModel, IFieldEntryViewModel<String>, IFormViewModel
    {
    }
}
