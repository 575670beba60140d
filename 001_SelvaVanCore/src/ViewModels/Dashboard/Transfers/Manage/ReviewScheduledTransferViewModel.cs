/*
 * Shows a scheduled transfer for review and lets the user change its amount or delete it, sending
 * each change to the transfer service. Prepare builds the review rows and both commands from the
 * passed transfer info, which later handlers read and change in place. Amount edits are applied
 * when an UpdateTransferAmountMessage arrives, and a row tap opens the amount screen with the
 * current amount. Deletion takes two steps: a confirmation dialog tagged with a fresh Guid, then
 * the request once a DeleteConfirmationMessage carrying a confirmed Guid comes back through the
 * messenger. Prepare must run before any command or handler, since they all read the stored
 * transfer info.
 */
#region

using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Messages;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Transfer.DeletePendingTransfer;
using SelvaVan.Core.Models.API.Transfer.GetPendingTransfers;
using SelvaVan.Core.Models.API.Transfer.UpdatePendingTransfer;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Transfer;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Table;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

#endregion

namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.Manage
{
    [AnalyticsAttribute( "Transfer - Update Scheduled", "Transfer" )]
    public class ReviewScheduledTransferViewModel : LoadableViewModel, IReviewViewModel, IMvxViewModel<ReviewScheduledTransferParameters>
    {
        private readonly ITransferService _transferService;
        private readonly IMvxMessenger _messenger;
        /// <summary>
        /// Transfer under review, set in Prepare; SetTransferAmount changes its Amount in place,
        /// and both the update and delete requests read from it.
        /// </summary>
        private PendingTransferInfo _pendingTransferInfo;
        /// <summary>
        /// Kept in a field because the MvvmCross messenger drops a subscription once its token is
        /// no longer referenced.
        /// </summary>
        protected MvxSubscriptionToken _updateAmountToken;

        /// <summary>
        /// Subscribed in the constructor to the nested private DeleteConfirmationMessage type, so
        /// messages of the shared base type are not delivered to OnDeleteConfirmation; released in
        /// Dispose.
        /// </summary>
        MvxSubscriptionToken _deleteConfirmToken;
        /// <summary>
        /// Replaced for each delete dialog, passed to that dialog, and handed to IsConfirmed when a
        /// confirmation arrives.
        /// </summary>
        private Guid _deleteConfirmationGuid;
        public override string HelpKey => "Transfer_Frequency_Scheduled";
        public ReviewScheduledTransferViewModel( ITransferService transferService, IMvxMessenger messengerService )
        {
            _transferService = transferService;
            _messenger = messengerService;
            Title = StringServices.LocalizedString( "Title_UpdateTransfer" );
            _deleteConfirmToken = _messenger.Subscribe<DeleteConfirmationMessage>( OnDeleteConfirmation );
        }

        public string Header => StringServices.LocalizedString("Confirm_TransferSchedulingHeader");
        public string Subheader => StringServices.LocalizedString("Confirm_TransferSchedulingSubheader");

        private MvxObservableCollection<RowViewModel> _reviewItems;
        public MvxObservableCollection<RowViewModel> ReviewItems
        {
            get { return _reviewItems; }
            set { SetProperty (ref _reviewItems, value); }
        }

        private AsyncUserCommand _deleteUserCommand;
        public AsyncUserCommand DeleteUserCommand
        {
            get { return _deleteUserCommand; }
            set { SetProperty (ref _deleteUserCommand, value); }
        }

        private AsyncUserCommand _updateUserCommand;
        public AsyncUserCommand UpdateUserCommand
        {
            get { return _updateUserCommand; }
            set { SetProperty (ref _updateUserCommand, value); }
        }
        /// <summary>
        /// A new command object is built on every read of this property.
        /// </summary>
        public ICommand RowSelectedCommand => new MvxAsyncCommand<RowViewModel>( RowSelectedCommandAction );

        /// <summary>
        /// Completing the review runs the update command, which stays null until Prepare creates
        /// it.
        /// </summary>
        public UserCommand CompleteReviewUserCommand => UpdateUserCommand;

        public class UpdateTransferAmountMessage : AldevoMessage<decimal>
        {
            public decimal Amount => MessageObject;

            public UpdateTransferAmountMessage( object sender, decimal amount ) : base( sender, amount )
            {
            }
        } 


        public void Prepare( ReviewScheduledTransferParameters parameter )
        {
            // The token stays in a local until the end of Prepare, then moves to
            // _updateAmountToken, which keeps the subscription alive.
            var t = _messenger.Subscribe<UpdateTransferAmountMessage>( SetTransferAmount );
            
            _pendingTransferInfo = parameter.TransferInfo;
            ReviewItems = new MvxObservableCollection<RowViewModel>();
            // Both sides of the from/to row come from the same transfer info, and both of its
            // callbacks do nothing.
            ReviewItems.Add( new FromToRowViewModel<PendingTransferInfo, PendingTransferInfo>(
                _pendingTransferInfo,
                _pendingTransferInfo,
                () =>
                {
                    
                },
                () =>
                {
                    
                } ) );
            
            // Past-dated transfers get a date row ranging from the stored date to one year from
            // today; future one-time transfers get an amount row, whose last argument is always
            // true in that branch; future recurring transfers get neither row.
            if(_pendingTransferInfo.ScheduledDate < DateTime.Today)
                ReviewItems.Add (new ReviewTransferViewModel.WithdrawPostRowViewModel (null, _pendingTransferInfo.ScheduledDate, DateTime.Today.AddYears (1)));
            else if(!this._pendingTransferInfo.IsRecurringTransfer)
                ReviewItems.Add (new ReviewTransferViewModel.TransferAmountRowViewModel (null, _pendingTransferInfo.Amount, this._pendingTransferInfo.IsRecurringTransfer == false));
            // The delete command opens a confirmation dialog before its request runs.
            UpdateUserCommand = new AsyncUserCommand (() =>
            {
                // Posts whatever amount the stored transfer holds at that moment, including any
                // change made by SetTransferAmount.
                return SendUpdateRequest();
            }, StringServices.LocalizedString("Confirm_Button") );

            DeleteUserCommand = new AsyncUserCommand (() =>
            {
                return SendDeleteRequest();
            }, StringServices.LocalizedString("Button_DeletePendingTransfer"));
            
            // The frequency row is added last, whichever branch above ran.
            ReviewItems.Add (new NameValueRowViewModel (StringServices.LocalizedString("Label_ScheduledPaymentFrequency"), _pendingTransferInfo.Frequency));
            _updateAmountToken = t;
        }

        /// <summary>
        /// A fresh Guid replaces the stored one on each call, so the later IsConfirmed check is
        /// made against the Guid of the newest dialog.
        /// </summary>
        private async Task SendDeleteRequest()
        {
            this._deleteConfirmationGuid = Guid.NewGuid ();
            // The dialog text is tilde-joined: source description, the localized word "to",
            // destination description and the amount in US currency, for example
            // Checking~to~Savings~$100.00 for an amount of 100; the nested message type's full
            // name is passed along with the Guid.
            var c = new DeleteConfirmationDialogParameters (_pendingTransferInfo.FromDescription + "~" +

                                                                 StringServices.LocalizedString ("to")
                                                                 + "~" +
                                                                 _pendingTransferInfo.ToDescription + "~" +
                                                                 _pendingTransferInfo.Amount.ToString ("C",
                                                                     Culture.USEnglish)
                                                                 , this._deleteConfirmationGuid, typeof(ReviewScheduledTransferViewModel.DeleteConfirmationMessage).FullName);

            await _navigationService.Navigate<DeleteConfirmationDialogViewModel, DeleteConfirmationDialogParameters> (c);
        }

        /// <summary>
        /// Private subclass that gives this screen its own message type, which the constructor's
        /// subscription is keyed to.
        /// </summary>
        private class DeleteConfirmationMessage : Messages.DeleteConfirmationMessage
        {
            public DeleteConfirmationMessage (object c, bool b, Guid d) : base (c, b, d)
            {
            }
        }
        
        private async Task RowSelectedCommandAction(RowViewModel viewModel)
        {
            var nameValue = viewModel as NameValueRowViewModel;
            // Only a name-value row whose label equals the localized TransferAmount string opens
            // the amount screen; any other row, or a null, just returns.
            if(nameValue == null || nameValue.Name != StringServices.LocalizedString("TransferAmount"))
                return;
            var p = new UpdateTransferAmountParameters (_pendingTransferInfo.Amount);
            await _navigationService.Navigate<UpdateTransferAmountViewModel, UpdateTransferAmountParameters> (p);
        }

        private void SetTransferAmount( UpdateTransferAmountMessage obj )
        {
            // The stored transfer is changed in place, so the next update request sends this
            // amount.
            _pendingTransferInfo.Amount = obj.Amount;
            // Requires a single name-value row labelled with the localized TransferAmount string:
            // SingleOrDefault throws if several rows match, and the Value assignment below needs
            // one match.
            var nameValue = ReviewItems.Where (vm => vm is NameValueRowViewModel).Select (vm => vm as NameValueRowViewModel)
                .SingleOrDefault (nvm => nvm.Name == StringServices.LocalizedString ("TransferAmount"));
            // Formatted as US-English currency, so 1234.5 becomes $1,234.50.
            nameValue.Value = obj.Amount.ToString ("C", Culture.USEnglish);
            // Enables the update button once an amount has been set.
            UpdateUserCommand.Enabled = true;
        }

        private async Task SendUpdateRequest()
        {
            Result< BooleanResponse > r = await Load.Post (new Models.API.Transfer.UpdatePendingTransfer.Request
                                                           {
                                                                   Amount = _pendingTransferInfo.Amount,
                                                                   isAchTransfer = _pendingTransferInfo.isAch,
                                                                   TransferId = _pendingTransferInfo.TransferID
                                                           })
                .WithOptions (Load.ProxyOptions.EnabledLoadableProperty (this))
                .Call (_transferService.UpdatePendingTransfer);

            // A call that did not succeed falls through with nothing shown here; a successful call
            // sends the analytics event before Response is checked, so a rejected update is logged
            // as well.
            if ( r.IsSuccess )
            {
                _analyticsService.SendEvent( "Scheduled Transfer", "updated", null);

                // A true Response navigates to ManageScheduledTransfersViewModel; a false Response
                // with no messages leaves the screen as it is.
                if ( r.Value.Response )
                {
                    await _navigationService.Navigate< ManageScheduledTransfersViewModel >();
                }
                else if ( r.Value.Messages.Count > 0 )
                {
                    IAlertService alertService = Mvx.Resolve< IAlertService >();
                    // Server messages are joined one per line into a single alert.
                    alertService.Alert ( StringServices.LocalizedString ( "Label_ErrorUpdatingTransfer" ), String.Join ( "\n", r.Value.Messages.Select ( m => m.Message ) ) );
                }
            }
        }

        private async Task SendDeleteRequest( Messages.DeleteConfirmationMessage obj )
        {
            // The delete is sent only when IsConfirmed accepts the Guid stored by the last dialog
            // opened from this view model.
            if ( obj.IsConfirmed (this._deleteConfirmationGuid) )
            {
                var r = await Load.Post ( new Models.API.Transfer.DeletePendingTransfer.Request()
                                          {
                                                  IsACH = _pendingTransferInfo.isAch,
                                                  TransferId = _pendingTransferInfo.TransferID
                                          } )
                    .WithOptions ( Load.ProxyOptions.EnabledLoadableProperty ( this ) )
                    .Call ( _transferService.DeletePendingTransfer );

                if ( r.IsSuccess )
                {
                    // As with updates, the event is sent before Response is checked.
                    _analyticsService.SendEvent ( "Delete Scheduled Transfer", "Success", null );

                    if ( r.Value.Response )
                    {
                        this._deleteConfirmationGuid = Guid.Empty;
                        // Unlike the update path, which navigates to the list view model, a
                        // successful delete publishes a reload and then closes this screen.
                        await CloseAndReload ();
                    }
                    else if ( r.Value.Messages.Count > 0 )
                    {
                        IAlertService alertService = Mvx.Resolve<IAlertService>();
                        alertService.Alert ( StringServices.LocalizedString ( "Label_ErrorUpdatingTransfer" ),
                            string.Join ( "\n", r.Value.Messages.Select ( m => m.Message ) ) );
                    }
                }
            }
        }

        private async Task CloseAndReload ()
        {
            // The reload message is published before Close, while this view model is still open.
            _messenger.Publish ( new ManageScheduledTransfersViewModel.ReloadMessage ( this ) );
            await _navigationService.Close ( this );
        }

        /// <summary>
        /// Declared async void because the messenger invokes subscribers as plain Action callbacks,
        /// so the publisher does not await the delete request.
        /// </summary>
        private async void OnDeleteConfirmation ( DeleteConfirmationMessage message )
        {
            await SendDeleteRequest ( message );
        }

        public override void Dispose ()
        {
            // Ends the delete-confirmation subscription made in the constructor.
            _messenger.Unsubscribe<Messages.DeleteConfirmationMessage> (this._deleteConfirmToken);
        }
    }
}
