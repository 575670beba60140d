/*
 * Shows the user's bill payees as a list of rows and sends the user to manage an existing payee or
 * to add a new one. Rows are built from the repository's payee accounts in two ways: an initial or
 * refresh load through the Load helper, and a NotifyBillPayeesUpdatedMessage from the messenger.
 * Either path replaces the whole Rows collection rather than editing it. Initialize must run
 * before the add command is usable. Dispose removes the messenger subscription.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API.BillPay.Payees;
using SelvaVan.Core.Services;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.AddPayee;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.ManagePayee;
using SelvaVan.Core.ViewModels.Table;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.ViewModels.BillPay
{
    [Analytics("Bill Pay - Manage Payees", "Bill Pay")]
    public class PayeesViewModel : LoadableViewModel
    {
        public override string HelpKey => Constants.HelpKeys.ManagePayees;

        private readonly IBillPayeeAccountsRepository _billPayeeAccountsRepository;
        private readonly IMvxMessenger _messenger;
        /// <summary>
        /// Kept for the lifetime of the view model so the subscription stays active until Dispose
        /// passes it back to Unsubscribe.
        /// </summary>
        private readonly MvxSubscriptionToken _billPayeesUpdatedToken;

        private ObservableCollection<PayeesRowViewModel> _payeesRows;
        private UserCommand _addPayeeUserCommand = UserCommand.Default;

        public PayeesViewModel(IMvxMessenger messenger, IBillPayeeAccountsRepository repository)
        {
            Title = StringServices.LocalizedString("ManagePayees.Title");
            _billPayeeAccountsRepository = repository;
            // The handler may run off the UI thread, so it marshals onto the main thread before
            // replacing Rows, which is bound to the view.
            _billPayeesUpdatedToken = messenger.Subscribe<NotifyBillPayeesUpdatedMessage>(message =>
            {
                Mvx.Resolve<IMvxMainThreadDispatcher>().RequestMainThreadAction(() =>
                {
                    if (message != null)
                        Rows = ViewModelsFromAccounts(message.Accounts);
                });
            });
            _messenger = messenger;
        }

        public ObservableCollection<PayeesRowViewModel> Rows
        {
            get { return _payeesRows; }
            set { SetProperty(ref _payeesRows, value); }
        }

        public UserCommand AddPayeeUserCommand
        {
            get { return _addPayeeUserCommand; }
            set { SetProperty(ref _addPayeeUserCommand, value); }
        }

        /// <summary>
        /// Each read builds a new command instance bound to DoRowSelected.
        /// </summary>
        public ICommand RowSelectedCommand
        {
            get
            {
                return new MvxAsyncCommand<PayeesRowViewModel>(DoRowSelected);
            }
        }

        public ICommand RefreshCommand
        {
            get
            {
                // Clearing first empties the list right away. If the reload then fails, Rows stays
                // empty because LoadPayees only assigns on success.
                return new MvxAsyncCommand(delegate ()
                {
                    Rows?.Clear();
                    return LoadPayees(refresh: true);
                });
            }
        }

        public async override Task Initialize()
        {
            await base.Initialize();
            Title = StringServices.LocalizedString("ManagePayees.Title");
            AddPayeeUserCommand = new UserCommand(DoAddPayee, "ManagePayees.AddPayeeUserCommand");
            // The load runs on the thread pool. Initialize still awaits it, so it completes only
            // after the first load has finished.
            await Task.Run(() => LoadPayees());
        }

        public async Task LoadPayees(bool refresh = false)
        {
            // The fetch delegate gets the useCache flag and cancellation token from the Load
            // helper. The refresh argument is passed to Call together with it.
            var result = await Load.Get()
                                   .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                                   .Call((useCache, cancellationToken) => _billPayeeAccountsRepository.FetchAccounts(useCache, cancellationToken), refresh);
            // On failure, Rows keeps whatever it held before; no error rows are added.
            if (result.IsSuccess)
                Rows = ViewModelsFromAccounts(result.Value.Accounts);
        }

        /// <summary>
        /// Passes the row's BillPayee to the manage screen, so vm must be non-null.
        /// </summary>
        public async Task DoRowSelected(PayeesRowViewModel vm)
        {
            var parameters = new ManagePayeeParameters(vm.PayeeInfo);
            await _navigationService.Navigate<ManagePayeeViewModel, ManagePayeeParameters>(parameters);
        }

        /// <summary>
        /// async void, because UserCommand takes a parameterless action; exceptions from the
        /// navigation are not returned to any caller.
        /// </summary>
        public async void DoAddPayee()
        {
            await _navigationService.Navigate<ReviewAddPayeeViewModel>();
        }

        public override void Dispose()
        {
            base.Dispose();
            _messenger.Unsubscribe<NotifyBillPayeesUpdatedMessage>(_billPayeesUpdatedToken);
        }

        /// <summary>
        /// Builds a fresh collection each call. An empty list gives an empty collection, and a null
        /// list throws in the foreach. The display name comes from NickName.Or(PayeeName).
        /// </summary>
        private ObservableCollection<PayeesRowViewModel> ViewModelsFromAccounts(IList<BillPayee> accounts)
        {
            ObservableCollection<PayeesRowViewModel> rows = new ObservableCollection<PayeesRowViewModel>();
            foreach (var acnt in accounts)
            {
                rows.Add(new PayeesRowViewModel(acnt.NickName.Or(acnt.PayeeName), acnt));
            }
            return rows;
        }

        #region PayeesRowViewModel

        public class PayeesRowViewModel : RowViewModel
        {
            public BillPayee PayeeInfo;
            private Image _accessoryImageName;
            private string _payeeName;
            private string _lastPyamentDate;

            public PayeesRowViewModel(string payeeName, BillPayee payeeInfo)
                : this(payeeName, null, payeeInfo)
            {
            }

            /// <summary>
            /// A null image leaves AccessoryImageName at its default enum value. payeeInfo is
            /// dereferenced for LastPaidDate, so it must be non-null.
            /// </summary>
            public PayeesRowViewModel(string payeeName, Image? accessoryImageName, BillPayee payeeInfo)
                : base()
            {
                if (accessoryImageName != null)
                    AccessoryImageName = accessoryImageName.Value;

                PayeeName = payeeName;
                LastPaymentDate = payeeInfo.LastPaidDate.ConvertedDateToShortDate();
                PayeeInfo = payeeInfo;
            }

            public Image AccessoryImageName
            {
                get { return _accessoryImageName; }
                set { SetProperty(ref _accessoryImageName, value); }
            }

            public string PayeeName
            {
                get { return _payeeName; }
                set { SetProperty(ref _payeeName, value); }
            }

            public string LastPaymentDate
            {
                get { return _lastPyamentDate; }
                set { SetProperty(ref _lastPyamentDate, value); }
            }

            /// <summary>
            /// Rows count as equal when their PayeeInfo values compare equal with ==, whatever
            /// their display text or image.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj == null)
                    return false;

                var vm = obj as PayeesRowViewModel;
                if (vm == null)
                    return false;
                if (obj == this)
                    return true;

                return vm.PayeeInfo == PayeeInfo;
            }

            /// <summary>
            /// Hashes only PayeeInfo so that it stays in line with Equals, which also uses only
            /// PayeeInfo.
            /// </summary>
            public override int GetHashCode()
            {
                return PayeeInfo.GetHashCode();
            }

            /// <summary>
            /// The cast to object keeps the null check from calling this operator again and
            /// recursing.
            /// </summary>
            public static bool operator ==(PayeesRowViewModel left, PayeesRowViewModel right)
            {
                if ((object)left == null)
                    return false;
                return left.Equals(right);
            }

            public static bool operator !=(PayeesRowViewModel left, PayeesRowViewModel right)
            {
                return !(left == right);
            }
        }

        #endregion
    }
}
