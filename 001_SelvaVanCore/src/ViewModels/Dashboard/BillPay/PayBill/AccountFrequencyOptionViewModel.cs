/*
 * Wraps one PaymentFrequency as a selectable option row whose Name follows the frequency's
 * DisplayValue.
 */
using SelvaVan.Core.Models.API.BillPay.PaymentFrequency;
using SelvaVan.Core.ViewModels.Table;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.PayBill
{
	/// <summary>
	/// Row for one payment frequency choice.
	/// </summary>
	public class AccountFrequencyOptionViewModel : RowViewModel, IOptionViewModel
	{
		private PaymentFrequency _frequency;
		public PaymentFrequency Frequency
		{
			get { return _frequency; }
			set
			{
				SetProperty(ref _frequency, value);
				// Name is overwritten on each Frequency assignment, so any earlier Name value is
				// replaced by the frequency's DisplayValue.
				Name = _frequency.DisplayValue;
			}
		}

		private string _name;
		public string Name
		{
			get { return _name; }
			set
			{
				SetProperty(ref _name, value);
			}
		}

		public AccountFrequencyOptionViewModel() : base()
		{

		}
	}
}
