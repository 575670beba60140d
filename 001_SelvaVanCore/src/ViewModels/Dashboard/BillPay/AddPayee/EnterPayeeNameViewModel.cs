/*
 * Collects the payee name as the first step of the add-payee workflow, capping it at 28 characters
 * and keeping a characters-left hint up to date. The bound Value property rejects text over the
 * cap and otherwise hands it to PayeeName, which enables the complete command only for non-blank
 * names. On next, a blacklist check can stop the step; otherwise the name goes into the shared
 * AddPayeeContainer, progress advances and the address step opens.
 */
using SelvaVan.Core.Constants;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Services;
using System;
using System.Threading.Tasks;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.AddPayee
{
	[Analytics("Bill Pay - Payee Name", "Bill Pay")]
	public class EnterPayeeNameViewModel : BillPayWorkflowViewModel, ICharacterLimitFieldEntryViewModel<string>
	{
		private static readonly int StepNumber = 1;
		private string payeeName;
		private string hint;

		public int CharacterLimit
		{
			get
			{
				return 28;
			}
		}

		public EnterPayeeNameViewModel()
		{
			// Starting progress is this step's share of the workflow; with TotalSteps of 5 this
			// would be 0.2.
			InitialProgress = (double)EnterPayeeNameViewModel.StepNumber / ReviewAddPayeeViewModel.TotalSteps;
			this.Subheader = StringServices.LocalizedString("Enter Payee Name");
			this.Title = StringServices.LocalizedString("PlaceholderPayeeName");
			this.Header = StringServices.LocalizedString("FormPayeeNameLabel");
			this.CancelUserCommand.Hidden = true;
		}

		public string PayeeName
		{
			get
			{
				return this.payeeName;
			}

			set
			{
				this.SetProperty<string>(ref this.payeeName, value, "PayeeName");
				// Empty, null or whitespace-only names keep the complete command disabled.
				if (string.IsNullOrWhiteSpace(value))
				{
					this.CompleteUserCommand.Enabled = false;
				}
				else
				{
					this.CompleteUserCommand.Enabled = true;
				}
			}
		}

		public string Value
		{
			get
			{
				return this.PayeeName;
			}
			set
			{
				int? length = ((value == null) ? (int?)null : new int?(value.Length));
				int? remaining = (length.HasValue ? new int?(this.CharacterLimit - length.GetValueOrDefault()) : (int?)null);
				// Accepts null (remaining has no value) or any length up to the cap: 28 characters
				// leaves 0 and is stored, while 29 leaves -1 and is rejected.
				if (!(remaining.GetValueOrDefault() < 0 && remaining.HasValue))
				{
					this.PayeeName = value;
					int charactersLeft = this.CharacterLimit - ((value == null) ? 0 : value.Length);
					// 27 characters leaves 1, which picks the singular wording; any other count
					// uses the plural.
					this.Hint = string.Format(FormStrings.HintMessageFormat, charactersLeft, charactersLeft == 1 ? FormStrings.SingularCharactersRemainingHintText : FormStrings.PluralCharactersRemainingHintText);
				}
				else
				{
					// Over-limit text is not stored, and Value's change is announced again so a
					// bound view reads back the previous name.
					this.RaisePropertyChanged(() => this.Value);
				}
			}
		}

		public string Hint
		{
			get
			{
				return this.hint;
			}

			set
			{
				this.SetProperty<string>(ref this.hint, value, "Hint");
			}
		}

		protected override async Task DoNext()
		{
			// A true first item from HasBlacklist stops here: nothing is stored, progress is
			// unchanged and no navigation happens.
			if (!(this.HasBlacklist().Item1))
			{
				AddPayeeContainer.Current.PayeeName = this.PayeeName;
				// Progress moves four steps beyond this step's starting share.
				this.Progress = this.InitialProgress + 4.0 / ReviewAddPayeeViewModel.TotalSteps;
				await this.NavigateTo<EnterPayeeAddressViewModel>(WorkflowViewModel.HintNext);
			}
		}
	}
}
