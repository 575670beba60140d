/*
 * Runs the delivery step of a lost or stolen card report: it loads the card's delivery options and
 * the member's addresses, shows the options as one selectable section, and writes the tapped
 * choice into the shared LostStolenContainer.Current report state. ReloadViewModel fills _address
 * and _isAddressSelected, which the selection command and DoNext both read, so it must finish
 * before a tap gives the intended branch. DoNext and DoPreviousAsync then move the workflow
 * forward or back based on that stored state.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API.Transfer;
using SelvaVan.Core.Models.API.Transfer.Accounts;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.CardManagement;

using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Core.ViewModels.Dashboard.BillPay;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard;

using MvvmCross.Core.ViewModels;
using SelvaVan.Core.Models.API.Settings;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen
{
	/// <summary>
	/// Workflow step whose results live in LostStolenContainer.Current rather than in this
	/// instance, so later steps read the choice from there.
	/// </summary>
	[Analytics( "Lost Stolen Delivery Option", "Report Lost or Stolen" )]
	public class LostStolenDeliveryViewModel : LostStolenWorkflowViewModel, ILoadableViewModel, IReloadableViewModel, IMultipleChoiceSectionViewModel<NameValueRowViewModel>
	{

		/// <summary>
		/// Position of this step in the workflow. Progress is Step divided by
		/// ReviewLostStolenCardViewModel.TotalSteps, and it advances to Step + 1 once a choice is
		/// made.
		/// </summary>
		public int Step = 65;
		private readonly ICardManagementService _cardManagementService;
		private ISettingsRepository _settings;
		private readonly IAlertService _alertService;

		#region Field Members
		private ObservableCollection<SectionViewModel<NameValueRowViewModel>> _options = new ObservableCollection<SectionViewModel<NameValueRowViewModel>>();
		/// <summary>
		/// Address chosen in ReloadViewModel. It is null until that finishes or when no addresses
		/// come back.
		/// </summary>
		private AddressInfo _address;
		/// <summary>
		/// True only when _address has a non-empty formatted address. It steers both the express
		/// branch of the command and DoNext.
		/// </summary>
		private bool _isAddressSelected;
		private bool _isLoading;

		#endregion

		#region Constructors
		public LostStolenDeliveryViewModel(ICardManagementService cardManagementService, ISettingsRepository settings, IAlertService alertService)
		{
			_cardManagementService = cardManagementService;
			_settings = settings;
			this.Title = StringServices.LocalizedString("%ReportLoststolen_StepThreeTItle");
			// The cast to double avoids integer division, which would give zero whenever Step is
			// below TotalSteps.
			this.InitialProgress = this.Step / (double)ReviewLostStolenCardViewModel.TotalSteps;
			_alertService = alertService;
		}
		#endregion

		#region Properties
		public ObservableCollection<SectionViewModel<NameValueRowViewModel>> Options
		{
			get { return _options; }
			set { this.SetProperty( ref _options, value ); }
		}

		public bool IsLoading 
		{
			get { return _isLoading; }
			set { this.SetProperty( ref _isLoading, value ); }
		}

		/// <summary>
		/// A new command instance is built on each read of the property.
		/// </summary>
		public ICommand CellSelectedCommand
			=> new MvvmCross.Core.ViewModels.MvxAsyncCommand<DeliveryOptionViewModel>(async (DeliveryOptionViewModel o) =>
			    {
				
				// A disabled row is not selected. It only shows the first non-empty server
				// message, and if there is none, the tap does nothing.
				if (!o.Enabled)
				{
					if (o.ShippingInfo.Messages.Count > 0) {
						var msg = o.ShippingInfo.Messages?.Where (m => !string.IsNullOrEmpty (m.Message)).FirstOrDefault ();
						if (msg != null)
							await _navigationService.Navigate<FeatureNotAvailableDialogViewModel, FeatureNotAvailableDialogParameters> (new FeatureNotAvailableDialogParameters (StringServices.LocalizedString ("%FeatureNotAvailableTitle"), msg.Value.Message));
					}
				}
				else
				{
					// Deselecting every section before selecting the tapped row keeps at most one
					// choice across all sections.
					this.CompleteUserCommand.Enabled = true;
					foreach (var option in this.Options)
					{
						option.Items.DeselectAll();
					}
					o.Selected = true;
					// Only the shipping info is copied into the stored choice. The display strings
					// are passed as null.
					var selectedOption = new DeliveryOptionViewModel(o?.ShippingInfo, null, null);
					selectedOption.Enabled = true;
					if (selectedOption.ShippingInfo.ShippingType == Models.API.CardManagement.DeliveryOptions.DeliveryOptsShippingType.EXPRESS)
					{
						if (this._isAddressSelected)
						{
							// With an address on file, the express choice keeps the address only
							// as TempDeliveryAddress and records every unselected row in
							// OtherShippingOptions for the funding step that DoNext opens.
							LostStolenContainer.Current.DeliveryAddress = null;
							LostStolenContainer.Current.DeliveryInfo = selectedOption;
							LostStolenContainer.Current.TempDeliveryAddress = this._address?.FormattedAddress;

							var otheroptions = this.Options.SelectMany(no => no.Items);
							LostStolenContainer.Current.OtherShippingOptions = otheroptions.Where(n => n.Selected == false)
							    .ToList();
						}
						else
						{
							LostStolenContainer.Current.DeliveryInfo = selectedOption;
							LostStolenContainer.Current.DeliveryAddress = this._address?.FormattedAddress;

							// A paid express option stores a transfer account prompt built from
							// the formatted cost. A free one clears any prompt left from an
							// earlier pick.
							if (o.ShippingInfo.Cost > decimal.Zero)
							{
	                            LostStolenContainer.Current.TransferAccount = new TransferAccountInfoViewModel(null, StringServices.LocalizedString("%ReportLostStolenNonFeeText", o.ShippingInfo.FormatCost()), StringServices.LocalizedString("%Account_RequiredTransferFunds"));
							}
							else
							{
								LostStolenContainer.Current.TransferAccount = null;
							}
						}
					}
					else if (selectedOption.ShippingInfo.ShippingType == Models.API.CardManagement.DeliveryOptions.DeliveryOptsShippingType.NONEWCARD)
					{
						// Choosing no new card clears both the address and the funding prompt, so
						// nothing from an earlier pick carries into review.
						LostStolenContainer.Current.DeliveryInfo = selectedOption;
						LostStolenContainer.Current.DeliveryAddress = null;
						LostStolenContainer.Current.TransferAccount = null;
					}
					else
					{
						LostStolenContainer.Current.DeliveryInfo = selectedOption;
						LostStolenContainer.Current.DeliveryAddress = this._address?.FormattedAddress;
						LostStolenContainer.Current.TransferAccount = null;
					}
					// Moves progress one step past this step's starting value.
					this.Progress = ((((this.Step) + 1)) / (double)(ReviewLostStolenCardViewModel.TotalSteps));
				}

			});
		#endregion

		#region Methods

		public override async Task Initialize()
		{
			// Header is set before reloading because ReloadViewModel uses it as the title of the
			// options section.
			this.CancelUserCommand.Title = StringServices.LocalizedString("%GENERAL_FINISH_LATER");
			this.Header = StringServices.LocalizedString("%ReportLoststolen_StepThreeChooseDelivery");
			this.Subheader = StringServices.LocalizedString("%ReportLoststolen_StepThreeSelectOption");
			// The base setup runs before the reload, so the workflow state is in place before
			// LostStolenContainer.Current is read.
			await base.Initialize().ConfigureAwait(false);
			await this.ReloadViewModel().ConfigureAwait(false);

		}

		protected override async Task DoNext()
		{
			// Only an express choice made while the address flag is set goes to the funding step. Every
			// other choice finalizes straight to review.
			if (this._isAddressSelected && LostStolenContainer.Current.DeliveryInfo.ShippingInfo.ShippingType == Models.API.CardManagement.DeliveryOptions.DeliveryOptsShippingType.EXPRESS)
                await _navigationService.Navigate<LostStolenAddFundsViewModel>(HintNext);
			else
				this.ChangePresentation(new FinalizeWorkflowPresentationHint(StringServices.LocalizedString("%ReportLoststolen_ReviewSteps"), this.GetType()));
		}

		protected override Task DoPreviousAsync()
		{
			// Clears the shipping row on the review screen before going back, so a stale choice is
			// not shown there.
			this._messengerService.Publish(new ClearReviewMessage(this, (int)ReviewLostStolenCardViewModel.RowType.CardShippingInfo));
			// Credit cards go back to the PIN step. Other card types go back to choosing the
			// reason.
			if (LostStolenContainer.Current.LostStolenCard.CardType == Models.API.CardManagement.CardInfoType.Credit)
			{
				_navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(typeof(PINCompromisedViewModel), true, false));
			}
			else
			{
				_navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(typeof(ChooseReasonViewModel), true, false));
			}
			return Task.CompletedTask;
		}

		public async Task ReloadViewModel()
		{
			// The task is started without awaiting, so delivery options and personal info load at
			// the same time.
			var getDeliveryOptionsTask = Load.Get().WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
				.Call(_cardManagementService.GetDeliveryOptions, Models.API.CardManagement.DeliveryOptions.DeliveryFeatureType.LostStolen.ToString(), LostStolenContainer.Current.LostStolenCard.CardNumber);
			// Personal info is awaited here, while the options call started above keeps running.
			var offlineData = await Load.Get().Call(_settings.FetchPersonalInfo, false);
			var response = await getDeliveryOptionsTask;

			if (!response.IsSuccess || response.Value.Info?.CardDeliveryOptions == null)
			{
				// A card with no delivery options sends the member back to the reason step instead
				// of showing options.
				await _navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(typeof(ChooseReasonViewModel), true, false));
				return;
			}

			// The existing collection is emptied and then replaced, which raises a property change
			// for bindings.
			this.Options.Clear();
			// Each option becomes a row whose Enabled flag mirrors the server's IsAvailable value.
			var rows = response.Value.CardDeliveryOptions.Select(m => (NameValueRowViewModel)new DeliveryOptionViewModel(m, m.Description, m.ShippingTimeFrame, m.FormatCost()) { Enabled = m.IsAvailable }).ToList();
			this.Options = new ObservableCollection<SectionViewModel<NameValueRowViewModel>> { new SectionViewModel<NameValueRowViewModel>(rows, this.Header, this) };
			// The row of the choice already kept for this report is selected again and enables
			// Next without a tap, so returning to this step keeps the earlier choice.
			var chosen = LostStolenContainer.Current.DeliveryInfo?.ShippingInfo;
			foreach (var row in rows.OfType<DeliveryOptionViewModel>())
			{
				// Rows are matched by shipping type only. Any row whose type equals the stored
				// choice is marked selected, and every other row is cleared.
				row.Selected = chosen != null && row.ShippingInfo.ShippingType == chosen.ShippingType;
			}
			// Next stays disabled until some row is selected, either here or by a tap.
			this.CompleteUserCommand.Enabled = rows.Any(o => o.Selected == true);

			// A member with a mailing address on file sets the address flag. That flag later
			// sends express choices to the funding step.
			var addresses = offlineData.IsSuccess ? offlineData.Value.Info?.Addresses : null;
			// A mailing address is preferred. Otherwise the first address is used, and an empty or
			// failed result gives null.
			this._address = addresses?.FirstOrDefault(a => a.IsMailingAddress) ?? addresses?.FirstOrDefault();
			this._isAddressSelected = !string.IsNullOrEmpty(this._address?.FormattedAddress);
			// The chosen address is also stored in the shared report state, so other steps can
			// read it.
			LostStolenContainer.Current.MailingAddress = this._address;
		}

		#endregion
	}
}
