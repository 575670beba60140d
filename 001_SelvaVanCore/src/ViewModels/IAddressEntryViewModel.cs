/*
 * Declares read-only address fields, each paired with placeholder text. Every field has a hint
 * except City. The interface is disposable both directly and through IBaseViewModel.
 */
using System;
using SelvaVan.Core.ViewModels.Table;

namespace SelvaVan.Core.ViewModels
{
	public interface IAddressEntryViewModel : IBaseViewModel, IDisposable
	{		
		string Address1 { get; }
		string Address2 { get; }
		string City { get; }
		string State { get; }
		string ZipCode { get; }

		string Address1Hint { get; }
		string Address2Hint { get; }
		string ZipCodeHint { get; }
		string StateHint { get; }

		string Address1Placeholder { get; }
		string Address2Placeholder { get; }
		string CityPlaceholder { get; }
		string StatePlaceholder { get; }
		string ZipCodePlaceholder { get; }
	}
}
