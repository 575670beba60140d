/*
 * Shows the user's scheduled bill payments as a list of rows and keeps that list current while the
 * screen is open. Initialize subscribes to three messenger messages and starts the frequency
 * fetch. It then awaits the frequencies, the pending payments and the payee accounts, and builds
 * rows only when both payments and accounts load. ProcessPendingPayments joins each payment to its
 * payee by id for a display name, and to a frequency by value for a recurring label. Later
 * messages rebuild the list, remove a deleted row or ask the repository to notify again, and
 * Dispose drops all three subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using SelvaVan.Core.Models.API.BillPay.Payees;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.BillPay;
using System.Windows.Input;
using SelvaVan.Core.ViewModels.Dashboard.BillPay;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.PayBill;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Core.Models.API.BillPay.PendingPayments;
using SelvaVan.Core.Services.API.Account;
using SelvaVan.Core.Models.API.BillPay.PaymentFrequency;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Models.API.BillPay;
using SelvaVan.Core.Utilities;
using PaymentFrequency = SelvaVan.Core.Models.API.BillPay.PaymentFrequency.PaymentFrequency;

namespace SelvaVan.Core.ViewModels.BillPay.PendingPayments
{
  [Analytics("Bill Pay - Manage Payments", "Bill Pay")]
  public class PendingPaymentsViewModel : LoadableViewModel
  {
    /// <summary>
    /// Resolved when the object is created, so the subscriptions in Initialize and the
    /// unsubscriptions in Dispose use the same hub.
    /// </summary>
    IMvxMessenger _messengerHub = Mvx.Resolve<IMvxMessenger>();
    IPendingPaymentsRepository _repository;
    IBillPayeeAccountsRepository _payeesRepository;
    IBillPayService _service;
    IList<BillPayee> _payees;
    /// <summary>
    /// Starts empty so ProcessPendingPayments can query it even if the frequency fetch fails; then
    /// no payment matches and every row shows only its amount.
    /// </summary>
    private IList<PaymentFrequency> _paymentFrequencies = new List<PaymentFrequency>();
    Task<Result<SelvaVan.Core.Models.API.BillPay.PaymentFrequency.Response>> _paymentFrequencyTask;

    public override string HelpKey => "billpay_pending_view";

    public PendingPaymentsViewModel(IBillPayService service, IPendingPaymentsRepository repository, IBillPayeeAccountsRepository payeesRepository)
    {
      _service = service;
      _repository = repository;
      _payeesRepository = payeesRepository;
    }

    public string NoPaymentsTitle => StringServices.LocalizedString("m_scheduledPaymentsContent_title");

    public string NoPaymentsSubtitle => StringServices.LocalizedString("m_scheduledPaymentsContent_detail");

    MvxSubscriptionToken _reloadToken;
    MvxSubscriptionToken _deleteToken;
    MvxSubscriptionToken _updatedToken;

    public override async Task Initialize()
    {
      await base.Initialize();

      Title = StringServices.LocalizedString("m_pendingPayments_title");

      _reloadToken = _messengerHub.Subscribe<NotifyPendingPaymentsUpdatedMessage>(PaymentListReloaded);

      IsLoading = true;

      // Started here and awaited below, so the fetch runs while the other two subscriptions are
      // made.
      _paymentFrequencyTask = Load.Get().Call(_service.GetPaymentFrequency);

      _deleteToken = _messengerHub.Subscribe<PaymentDeletedMessage>(PaymentDeleted);

      _updatedToken = _messengerHub.Subscribe<PaymentUpdatedMessage>(PaymentUpdated);

      var frequencyResult = await _paymentFrequencyTask;

      // Frequencies are replaced only by a successful, non-null response; otherwise the empty list
      // stays.
      if (frequencyResult.IsSuccess 
        && frequencyResult.Value != null
        && frequencyResult.Value.Frequencies != null)
      {
        _paymentFrequencies = frequencyResult.Value.Frequencies;
      }

      // Payments and accounts are fetched one after the other, not in parallel.
      var paymentsResult = await Load.Get().Call(_repository.FetchPendingPayments, false);
      var accountResult = await Load.Get().Call(_payeesRepository.FetchAccounts, false);

      if (accountResult.IsSuccess)
        _payees = accountResult.Value.Accounts;
      
      // If either fetch fails, Rows is left as it was, but IsLoading is still cleared below.
      if(paymentsResult.IsSuccess  
        && accountResult.IsSuccess)
        ProcessPendingPayments(paymentsResult.Value.PendingPayments); 

      IsLoading = false;
    }

    public void ProcessPendingPayments(IList<PendingPaymentInfo> list)
    {
      var newRows = new MvxObservableCollection<ScheduledPaymentsRowViewModel>();
      foreach (var payment in list)
      {
        // SingleOrDefault throws if two payees share the id; a null payee list or no match gives a
        // null payee and an empty name.
        var payee = _payees?.Where(ic => ic.PayeeId.Equals(payment.ToPayeeId)).SingleOrDefault();

        string name = "";
        string freq = "";

        if (payee != null)
        {
          // A non-empty nickname wins over the payee name.
          name = string.IsNullOrEmpty(payee.NickName) ? payee.PayeeName : payee.NickName;
        }

        // Matches by comparing each frequency's Value string with the payment's Frequency as text;
        // a match marks the row as recurring.
        var frequency = _paymentFrequencies.Where(id => id.Value.Equals(payment.Frequency.ToString())).SingleOrDefault();
        if (frequency != null)
        {
          freq = frequency.DisplayValue;

          // For an amount of 12.5, "F" in US English gives "12.50", so the value reads "12.50 -
          // <recurring text> - <DisplayValue>".
          newRows.Add(new ScheduledPaymentsRowViewModel(payment, name, Image.None, payment.Amount.ToString("F", Culture.USEnglish) + " - " +
            StringServices.LocalizedString("m_recurringPayment") + " - " + freq, true));
        }
        else
          newRows.Add(new ScheduledPaymentsRowViewModel(payment, name, Image.None, payment.Amount.ToString("F", Culture.USEnglish)));
      }
      // The existing collection is emptied and refilled rather than replaced, so views bound to
      // Rows keep the same instance.
      Rows.Clear();
      RaisePropertyChanged(() => Rows);
      Rows.AddRange(newRows);
    }

    public void PaymentDeleted(PaymentDeletedMessage message)
    {
        _repository.NotifyPendingPaymentUpdated();
        // Removes the first row whose payment id equals the message's id; if none matches, nothing
        // is removed.
        Rows.Remove(Rows.FirstOrDefault(ie => ie.PendingPayment.PaymentId.Equals(message.PendingPaymentId)));
    }

    public void PaymentListReloaded(NotifyPendingPaymentsUpdatedMessage message)
    {
        // The message carries the full payment list, which replaces all rows using the payees and
        // frequencies already loaded.
        ProcessPendingPayments(message.Payments);
    }

    public void PaymentUpdated(PaymentUpdatedMessage message)
    {
      _repository.NotifyPendingPaymentUpdated();
    }

    private MvxObservableCollection<ScheduledPaymentsRowViewModel> _Rows = new MvxObservableCollection<ScheduledPaymentsRowViewModel>();
    public MvxObservableCollection<ScheduledPaymentsRowViewModel> Rows
    {
      get { return _Rows; }
      set { SetProperty(ref _Rows, value); }
    }

    public ICommand RowSelectedCommand
    {
      get
      {
        // A new command is created on every read of the property.
        return new MvxAsyncCommand<ScheduledPaymentsRowViewModel>(DoRowSelected);
      }
    }

    public async Task DoRowSelected(ScheduledPaymentsRowViewModel vm)
    {
      var parameters = new ManagePaymentParameters(vm.PendingPayment, false);
      // Opens the manage screen for the tapped row's payment.
      await _navigationService.Navigate<ManagePaymentViewModel, ManagePaymentParameters>(parameters);
    }

    public override void Dispose()
    {
      // Each unsubscribe uses the token saved in Initialize for that message type.
      base.Dispose();
      _messengerHub.Unsubscribe<NotifyPendingPaymentsUpdatedMessage>(_reloadToken);
      _messengerHub.Unsubscribe<PaymentDeletedMessage>(_deleteToken);
      _messengerHub.Unsubscribe<PaymentUpdatedMessage>(_updatedToken);
    }

    public class ScheduledPaymentsRowViewModel : NameValueRowViewModel
    {
      /// <summary>
      /// Read by DoRowSelected and by the id lookup in PaymentDeleted.
      /// </summary>
      public PendingPaymentInfo PendingPayment;

      public Image _AccessoryImageName;
      public Image AccessoryImageName
      {
        get { return _AccessoryImageName; }
        set { SetProperty(ref _AccessoryImageName, value); }
      }

      public ScheduledPaymentsRowViewModel(PendingPaymentInfo pendingPayment, string name, Image image, string value = null, bool enabled = true, Action selected = null)
        : base(selected, name, value, enabled, image)
      {
        PendingPayment = pendingPayment;
        // The accessory image is always set to None, whatever image the caller passes; that image
        // goes only to the base row.
        AccessoryImageName = Image.None;
      }
    }

  }
}
