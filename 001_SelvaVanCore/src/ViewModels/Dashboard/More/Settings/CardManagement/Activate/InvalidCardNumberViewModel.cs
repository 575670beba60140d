/*
 * Two dialog view models for the card-activation flow. InvalidCardNumberViewModel sets its title
 * and retry button text in the constructor, and takes its subheader from the navigation
 * parameter's message in Prepare. Its action closes the dialog and then runs the base action.
 * NeedAPINViewModel is a call dialog with a warning image, and its description is filled in when a
 * phone number is assigned.
 */
using System;
using System.Threading.Tasks;

using SelvaVan.Core.ViewModels;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.Services;

using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.Activate
{
	[Analytics("Activate - Invalid Card Number", "Error")]
	public class InvalidCardNumberViewModel : DialogViewModel, IMvxViewModel<InvalidCardNumberParameters>
	{
		#region Properties

		string _subheader;
        public string Subheader
        {
            get => _subheader;
            set => SetProperty(ref _subheader, value);
        }

		#endregion

		#region Constructor

		public InvalidCardNumberViewModel() : base()
		{
			AlertTitle = StringServices.LocalizedString("InvalidCardDigitsDialog_Title");
			ActionCommand.Title = StringServices.LocalizedString("TryAgain");
		}

		#endregion

		#region Lifecycle

		public void Prepare(InvalidCardNumberParameters parameter)
		{
			// Both the parameter and its Message must be non-null, or this throws.
			Subheader = parameter.Message.Message;
		}

		#endregion

		#region Actions

		public override async Task DoAction()
		{
			await _navigationService.Close(this);
			await base.DoAction();
		}

		#endregion
	}

	[Analytics("Activate - Set PIN", "Activate Card")]
	public class NeedAPINViewModel : CallDialogViewModel
	{
		public override string PhoneNumber
		{
			get => base.PhoneNumber;
			set
			{
				// The description gets the same localized text on every assignment and does not
				// include the number itself.
				base.PhoneNumber = value;
				Description = StringServices.LocalizedString("NeedAPIN_Text");
			}
		}

		public NeedAPINViewModel(IExternalLinkService linkService) : base(linkService)
		{
			AlertTitle = StringServices.LocalizedString("Important");
			AlertImage = Image.Warning;
		}

		public override Task DoAction()
		{
			return base.DoAction();
		}
	}
}
