/*
 * Runs the "deposit to" step of the mobile deposit workflow, where the user picks the account that
 * receives the deposit. Initialize fetches the destination accounts from the deposit service and
 * turns each one into a selectable row. Picking a row stores that account on the shared
 * DepositContainer.Current, which other workflow steps read. Back goes to the amount step and next
 * goes to the check scan step.
 */
using System;
using System.Windows.Input;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using MvvmCross.Core.ViewModels;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.Services;
using System.Linq;
using SelvaVan.Core.Services.API.Deposit;
using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.Models.API.Deposit.ListDestinationAccounts;
using SelvaVan.Core.Extensions;

namespace SelvaVan.Core.ViewModels.Dashboard.Deposit
{
    [Analytics("Mobile Deposit - Deposit To", "Deposit")]
    public class DepositToViewModel : DepositWorkflowViewModel, ILoadableViewModel, IMultipleChoiceViewModel<DepositAccountRowViewModel>
    {
        public DepositToViewModel(IDepositService depositService)
        {
            _depositService = depositService;
            
            Title = "UI_Title_DepositTo".LocalizedString();
            Subheader = "UI_Text_DepositToSubheader".LocalizedString();
            Header = "UI_Text_DepositToHeader".LocalizedString();
            Progress = DepositContainer.Current.DepositTo.Progress;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // The load options take this view model, so the loader is tied to its loadable state
            // while the call runs.
            var destinationAccountsRequest = Load.Get().WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                                                 .Call(_depositService.DestinationAccounts);
                
            var destinationAccountsResult = await destinationAccountsRequest;
            // On failure Options keeps its old value, which is null on the first load.
            if (destinationAccountsResult.IsSuccess)
            {
                // Builds one row per returned account, in the order the service returned them.
                var options = destinationAccountsResult.Value.DepositAccounts.Select(account => new DepositAccountRowViewModel(account)).ToList();
                Options = new ObservableCollection<DepositAccountRowViewModel>(options);
            }
        }
                
        protected override async Task DoPreviousAsync()
        {
            await NavigateTo<DepositAmountViewModel>(HintPrevious);
        }
        
        protected override async Task DoNext()
        {
            await NavigateTo<ScanCheckViewModel>(HintNext);
        }
        
        #region Bindable Properties

        private IDepositService _depositService;
        private ObservableCollection<DepositAccountRowViewModel> _options;
        public ObservableCollection<DepositAccountRowViewModel> Options
        {
            get { return _options; }
            set { SetProperty(ref _options, value); }   
        }

        private bool _isLoading;
        public bool IsLoading
        {
            get { return _isLoading; }
            set { SetProperty(ref _isLoading, value); }
        }

        #endregion
        
        #region Bindable Commands
        
        /// <summary>
        /// A new command is built each time this property is read.
        /// </summary>
        public ICommand CellSelectedCommand
        {
            get
            {
                return new MvxCommand<DepositAccountRowViewModel>(accountRowVM => {
                    Progress = DepositContainer.Current.DepositTo.Progress;
                    // Writes the choice to the shared container so it outlives this view model.
                    DepositContainer.Current.ToAccount = accountRowVM.Info;
                    // This must come after ToAccount is set, because the completeness check reads
                    // the updated container.
                    CompleteUserCommand.Enabled = DepositContainer.Current.IsMakeDepositComplete;

                    Options.SelectItem(accountRowVM);
                });
            }
        }
        
        #endregion 
    }
}
