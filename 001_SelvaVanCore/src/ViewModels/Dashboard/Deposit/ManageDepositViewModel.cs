/*
 * Shows and manages one deposit picked from the deposit history. Prepare stores the chosen history
 * row, and Initialize then fetches either the pending or the history detail for it, depending on
 * its Pending flag. GetDetailCompleted turns the reply into an amount row and front and back image
 * rows, and registers the images in the shared cache that Dispose unregisters. For a pending
 * deposit, the cancel command opens a confirmation dialog and listens for its reply. On
 * confirmation it deletes the deposit, publishes a cancellation message and closes the view.
 * Prepare must run before Initialize and Dispose, since both read the stored row.
 */
using SelvaVan.Core.Messages;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Deposit;
using SelvaVan.Core.Models.API.Deposit.Detail;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Deposit;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Table;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SelvaVan.Core.Extensions;

namespace SelvaVan.Core.ViewModels.Dashboard.Deposit
{
    public class ManageDepositViewModel : LoadableViewModel, IMvxViewModel<ManageDepositParameters>
    {
        /// <summary>
        /// Amount row reused from the review screen, with an edit label, light text colour and
        /// right arrow. Its OnSelected does nothing, so tapping it only updates SelectedIndex.
        /// </summary>
        public class DepositAmountToRowViewModel : ReviewDepositViewModel.DepositAmountToRowViewModel
        {
            public DepositAmountToRowViewModel(string accountDescription, decimal amount)
                : base(accountDescription, amount)
            {
                EditLabelText = StringServices.LocalizedString("Button_Edit");
                EditLabelTextColor = AppSettings.LightTextColor;
                EditLabelIcon = AppSettings.RightArrow;
                OnSelected = () => { };
            }
        }

        public override string HelpKey => "HelpKey_ManageDeposit";
        public string Header => StringServices.LocalizedString("Cell_ManageDepositHeader");
        public string Subheader => StringServices.LocalizedString("Cell_ManageDepositSubheader");

        private ObservableCollection<RowViewModel> _Items = new ObservableCollection<RowViewModel>();
        /// <summary>
        /// Each read of this property builds a new command instance around OnRowSelected.
        /// </summary>
        public ICommand RowSelectedCommand => new MvxAsyncCommand<RowViewModel>(OnRowSelected);
        public ObservableCollection<RowViewModel> Items
        {
            get => _Items;
            set => this.SetProperty(ref _Items, value);
        }
        /// <summary>
        /// Set by OnRowSelected from the tapped row's position in Items. It is a plain property
        /// that raises no change notification.
        /// </summary>
        public int SelectedIndex { get; set; }

        private AsyncUserCommand _CancelDepositUserCommand;
        public AsyncUserCommand CancelDepositUserCommand
        {
            get => _CancelDepositUserCommand;
            set => this.SetProperty(ref _CancelDepositUserCommand, value);
        }

        private DepositHistoryRowViewModel _DepositInfo;
        private readonly IDepositService _depositApi;
        private readonly IMvxMessenger _messenger;
        private readonly ICheckImageCache _imageCache;
        private MvxSubscriptionToken _token;
        /// <summary>
        /// Identifies the current confirmation session. It is handed to the dialog and later
        /// checked against the reply through IsConfirmed, and set back to Guid.Empty after a
        /// successful delete.
        /// </summary>
        private Guid _DeleteConfirmationMessageId;

        public ManageDepositViewModel(IDepositService depositService, IMvxMessenger messenger, ICheckImageCache imageCache)
        {
            _depositApi = depositService;
            _messenger = messenger;
            _imageCache = imageCache;
            Title = StringServices.LocalizedString ("Cell_ManageDepositHeader");
        }

        public void Prepare(ManageDepositParameters parameter)
        {
            _DepositInfo = parameter.RowViewModel;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // The Pending flag decides both which detail endpoint is called and whether a real
            // cancel command exists. History deposits get AsyncUserCommand.Default instead.
            if (_DepositInfo.Pending)
            {
                CancelDepositUserCommand = new AsyncUserCommand(CancelDeposit, StringServices.LocalizedString("Button_CancelDeposit"));
                // The load runs with this view model's loadable state enabled, and its finished
                // task is handed to GetDetailCompleted.
                await Utilities.Load.Get()
                                    .WithOptions(Utilities.Load.ProxyOptions.EnabledLoadableProperty(this))
                                    .Call<string, Response>(_depositApi.PendingDetail, _DepositInfo.Info.DepositId)
                                    .ContinueWith(GetDetailCompleted);
            }
            else
            {
                CancelDepositUserCommand = AsyncUserCommand.Default;
                await Utilities.Load.Get()
                                .WithOptions(Utilities.Load.ProxyOptions.EnabledLoadableProperty(this))
                                .Call<string, Response>(_depositApi.HistoryDetail, _DepositInfo.Info.DepositId)
                                .ContinueWith(GetDetailCompleted);
            }
        }

        private Task OnRowSelected(RowViewModel pe)
        {
            // IndexOf yields -1 for a row that is not in the current Items, for example one from a
            // collection that has since been replaced.
            SelectedIndex = Items.IndexOf (pe);
            if (pe.OnSelected != null)
                pe.OnSelected ();
            return Task.CompletedTask;
        }

        /// <summary>
        /// The dialog navigation is awaited first and the reply subscription is made afterwards.
        /// The subscription is weak, so keeping its token in _token is what keeps it alive. The
        /// dialog text is built as the deposit amount, then " from ", then the account description.
        /// </summary>
        private async Task CancelDeposit()
        {
            //Get a unique GUID for this delete confirm session
            _DeleteConfirmationMessageId = Guid.NewGuid();
            //Open a delete confirmation dialog
            await _navigationService.Navigate<DeleteConfirmationDialogViewModel, DeleteConfirmationDialogParameters>
            (
                new DeleteConfirmationDialogParameters
                (
                    _DepositInfo.DepositAmount + " from " + _DepositInfo.Info.AccountDescription,
                    _DeleteConfirmationMessageId,
                    typeof (MyDeleteConfirmationMessage).FullName
                )
            );
            //Track when a delete confirmation dialog is closed
            _token = _messenger.SubscribeOnMainThread<MyDeleteConfirmationMessage>((pg) => SelvaVan.Core.Extensions.TaskExtensions.RunConcurrent(DeleteConfirmationMessageReceived(pg)), MvxReference.Weak);
        }

        /// <summary>
        /// A private message type, whose full name is passed to the dialog, so only this view
        /// model's subscription receives the reply.
        /// </summary>
        private class MyDeleteConfirmationMessage : DeleteConfirmationMessage
        {
            public MyDeleteConfirmationMessage(object sender, bool isConfirmed, Guid ID)
                : base(sender, isConfirmed, ID)
            {
            }
        }

        private async Task DeleteConfirmationMessageReceived(DeleteConfirmationMessage value)
        {
            // Any reply, confirmed or not, ends the subscription, so each cancel session handles
            // exactly one reply.
            _messenger.Unsubscribe<MyDeleteConfirmationMessage>(_token);
            if (value.IsConfirmed(_DeleteConfirmationMessageId))
            {
                //if the cancellation was confirmed, delete the pending deposit
                var result = await Utilities.Load.Get()
                                                 .WithOptions(Utilities.Load.ProxyOptions.EnabledLoadableProperty(this))
                                                 .Call<string, BaseAPIRequest, BooleanResponse>(_depositApi.DeletePending, _DepositInfo.Info.DepositId, BaseAPIRequest.Empty);
                // On failure nothing else happens: the view stays open and the session id is kept.
                if (result.IsSuccess)
                {
                    _DeleteConfirmationMessageId = Guid.Empty;
                    // The published message carries the deposit id and goes out before this view
                    // closes.
                    _messenger.Publish<DepositCancelledMessage>(new DepositCancelledMessage(this, _DepositInfo.Info.DepositId));
                    await _navigationService.Close(this);
                }
            }
        }

        /// <summary>
        /// On failure Items is left as it was, which is empty on first load. Only the first entry
        /// of Info is used, so an empty Info list throws here.
        /// </summary>
        private async Task GetDetailCompleted(Task<Result<Response>> response)
        {
            var result = await response;
            //Add the amount
            if (result.IsSuccess)
            {
                var depositInfo = result.Value.Info[0];
                var rows = new List<RowViewModel>();
                var front = new ReviewDepositViewModel.CheckImageRowViewModel(StringServices.LocalizedString("Cell_FrontImage"), () => GoToCheckImageAsync(CheckSide.Front));
                var back = new ReviewDepositViewModel.CheckImageRowViewModel(StringServices.LocalizedString("Cell_BackImage"), () => GoToCheckImageAsync(CheckSide.Back));
                rows.Add(new DepositAmountToRowViewModel(_DepositInfo.Info.AccountDescription, depositInfo.Amount));
                // The images are stored under the deposit id so that other screens can look them
                // up; Dispose removes them under the same id.
                _imageCache.Register(_DepositInfo.Info.DepositId, depositInfo.FrontImage, depositInfo.BackImage);
                front.ImageData = depositInfo.FrontImage;
                back.ImageData = depositInfo.BackImage;
                rows.Add(front);
                rows.Add(back);
                // The rows are ordered amount, front image, back image. Replacing the whole
                // collection through SetProperty raises one property change instead of one per
                // row.
                Items = new ObservableCollection<RowViewModel>(rows);
           }
        }

        private async Task GoToCheckImageAsync(CheckSide side)
        {
            // Only the deposit id and the side are passed, so the image view has to obtain the
            // image data itself.
            var parameters = new CheckImageParameters(_DepositInfo.Info.DepositId, side);
            await _navigationService.Navigate<CheckImageViewModel, CheckImageParameters>(parameters);
        }

        public override void Dispose()
        {
            base.Dispose();
            // Dispose uses the row stored by Prepare, so disposing before Prepare has run would
            // fail on a null row.
            _imageCache.Unregister(_DepositInfo.Info.DepositId);
        }
    }
}
