/*
 * A workflow step that asks whether an IRA contribution counts toward the previous or the current
 * year. Prepare stores both year balances. Selecting a row marks it in Options and enables the
 * complete command. DoNext reads the selected row, copies the matching balance into the shared
 * transfer's maximum amount, navigates onward, then records the chosen year. Going back publishes
 * a message clearing one review row, then returns to the transfer-to step.
 */
using System;
using System.Threading.Tasks;
using ModernHttpClient;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Help;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer;
using System.Collections.ObjectModel;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.ViewModels.Table;

namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer
{
    public class IRAContributionYearParameters
    {
        public decimal PreviousYearBalance;
        public decimal CurrentYearBalance;

        public IRAContributionYearParameters(decimal previousYearBalance, decimal currentYearBalance)
        {
            PreviousYearBalance = previousYearBalance;
            CurrentYearBalance = currentYearBalance;
        }
    }

    [AnalyticsAttribute("Transfer - IRA Apply To Year", "Transfer")]
    public class IRAContributionYearViewModel : WorkflowViewModel, IMultipleChoiceViewModel<IRAContributionYearViewModel.ApplyToYearViewModel>, IMvxViewModel<IRAContributionYearParameters>
    {
        /// <summary>
        /// Both balances stay at zero unless Prepare runs first, and DoNext would then set a zero
        /// maximum.
        /// </summary>
        decimal ContributionPreviousYear;
        decimal ContributionCurrentYear;

        public class ApplyToYearViewModel : NameValueRowViewModel
        {
            public TransferContainer.ApplyToYearType ApplyToYear { get; set; }

            public ApplyToYearViewModel(string name, TransferContainer.ApplyToYearType type) : base(name, null) { ApplyToYear = type; }
        }

        public class Param
        {
        }

        public IRAContributionYearViewModel()
        {
            Title = StringServices.LocalizedString("Apply Contribution To");

            Header = StringServices.LocalizedString("Contribution");
            InitialProgress = 13;
            Subheader = StringServices.LocalizedString("Details about your contribution:");
        }

        /// <summary>
        /// The order matters: DoNext treats index 0 as the previous-year choice.
        /// </summary>
        ObservableCollection<ApplyToYearViewModel> _options = new ObservableCollection<ApplyToYearViewModel>()
        {
            new ApplyToYearViewModel(StringServices.LocalizedString("Previous Year"), TransferContainer.ApplyToYearType.LastYear),
            new ApplyToYearViewModel(StringServices.LocalizedString("Current Year"), TransferContainer.ApplyToYearType.ThisYear),
        };

        /// <summary>
        /// Returns the same kind of command as RowSelectedCommand, under a second name.
        /// </summary>
        public ICommand CellSelectedCommand { get { return RowSelectedCommand; } }

        public void Prepare(IRAContributionYearParameters parameter)
        {
            ContributionPreviousYear = parameter.PreviousYearBalance;
            ContributionCurrentYear = parameter.CurrentYearBalance;
        }

        public ICommand RowSelectedCommand
        {
            // Each read builds a new command instance.
            get { return new MvxCommand<ApplyToYearViewModel>(ip => RowSelected(ip)); }
        }

        private void RowSelected(ApplyToYearViewModel ip)
        {
            Options.SelectItem(ip);

            // Sets progress to the same value as InitialProgress from the constructor.
            Progress = 13;
            CompleteUserCommand.Enabled = true;
        }

        public ObservableCollection<ApplyToYearViewModel> Options { get { return _options; } set { SetProperty(ref _options, value); } }

        protected override async Task DoPreviousAsync()
        {
            _messengerService.Publish(new ClearReviewMessage(this, (int)ReviewTransferViewModel.RowType.WithdrawPost));

            Mvx.Resolve<IPlatformInfoService>();

            await NavigateTo<TransferToViewModel>(WorkflowViewModel.HintPrevious);
        }

        protected override async Task DoNext()
        {
            // The selection is compared by reference with the first option. Any other selection
            // takes the else branch, using the current-year balance and going to the amount step
            // instead of the date step.
            if (Options.GetSelectedItem() == Options[0])
            {
                TransferContainer.Current.MaxTransferAmount = ContributionPreviousYear;
                await NavigateTo<TransferDateViewModel>(WorkflowViewModel.HintNext);
            }
            else
            {
                TransferContainer.Current.MaxTransferAmount = ContributionCurrentYear;
                await NavigateTo<TransferAmountViewModel>(WorkflowViewModel.HintNext);
            }

            // This runs only after the awaited navigation returns, so the year is stored after the
            // next step has been navigated to.
            TransferContainer.Current.ApplyToYear = Options.GetSelectedItem().ApplyToYear;
        }
    }
}
