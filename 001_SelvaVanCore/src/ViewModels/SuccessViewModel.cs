/*
 * Shows a success message and closes itself after a delay unless its view disappears first.
 * Prepare stores the message and delay. Initialize waits that many milliseconds on a cancellation
 * token and then closes through the navigation service. ViewDisappeared cancels the token and
 * publishes SuccessClosedMessage.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;
using System.Threading.Tasks;
using System.Threading;
using System;
using SelvaVan.Core.Services;
using MvvmCross.Core.Navigation;

namespace SelvaVan.Core.ViewModels
{
    public class SuccessClosedMessage : MvxMessage
    {
        public SuccessClosedMessage(object sender) :
            base(sender)
        { }
    }

    public class SuccessViewModel : BaseViewModel, IMvxViewModel<SuccessParameters>
    {
        /// <summary>
        /// Stays 0 unless Prepare or a subclass sets it; with 0 the close follows at once.
        /// </summary>
        protected int _delay;
        private CancellationTokenSource _cancelSource { get; set; }
        private string _message;
        public string Message { get => _message; set => SetProperty(ref _message, value); }
        private Image _successimage = Image.approved;
        public Image SuccessImage { get => _successimage; set => SetProperty(ref _successimage, value); }



        public SuccessViewModel() : base()
        {
            Title = StringServices.LocalizedString("page_title_success");
            _cancelSource = new CancellationTokenSource();

        }

        public override async Task Initialize()
        {
            try
            {
                await base.Initialize();

                try
                {
                    // If ViewDisappeared cancels the token, the wait throws, and the empty catch
                    // swallows it.
                    await Task.Delay(_delay, _cancelSource.Token).ConfigureAwait(false);
                }
                catch (Exception e)
                {

                }

                // Skips the close when the view has already disappeared.
                if (!_cancelSource.IsCancellationRequested)
                {
                    await _navigationService.Close(this);
                }

            }
            catch (Exception e) { }
        }

        public override void ViewDisappeared()
        {
            // Cancels a pending wait in Initialize so it does not close this view a second time.
            _cancelSource.Cancel();
            Mvx.Resolve<IMvxMessenger>().Publish<SuccessClosedMessage>(new SuccessClosedMessage(this));
            base.ViewDisappeared();
        }

        public void Prepare(SuccessParameters parameter)
        {
            this.Message = parameter.Message;
            this._delay = parameter.Delay;
        }
    }
}
