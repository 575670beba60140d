/*
 * Hands a string field view model and its Value to Util.HasBlacklist and returns that call's
 * tuple.
 */
using System;
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.Utilities;

namespace SelvaVan.Core.Extensions
{
	public static class FieldEntryExtension
    {
		public static Tuple<bool, string> HasBlacklist(this IFieldEntryViewModel<string> viewModel)
		{
			return Util.HasBlacklist(viewModel, viewModel.Value);
		}
    }
}
