/*
 * A success screen that also shows a card number. The caller builds the parameter with a message,
 * card number and close delay, and Prepare copies these into the inherited success state that
 * Initialize uses.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace SelvaVan.Core.ViewModels
{
    public class ReviewLostStolenSuccessParameter
    {
        public string Message;
        public string CardNumber;
        /// <summary>
        /// Milliseconds before the screen closes itself; defaults to 3000.
        /// </summary>
        public int Delay;
        
        public ReviewLostStolenSuccessParameter(string message, string cardNumber, int delay = 3000)
        {
            this.Message = message;
            this.Delay = delay;
            this.CardNumber = cardNumber;
        }
    }

    public class ReviewLostStolenSuccessViewModel : SuccessViewModel, IMvxViewModel<ReviewLostStolenSuccessParameter>
    {
        private string _cardNumber;
        public string CardNumber { get => _cardNumber; set => SetProperty(ref _cardNumber, value); }

        public void Prepare(ReviewLostStolenSuccessParameter parameter)
        {
            this.Message = parameter.Message;
            // Sets the protected field that SuccessViewModel.Initialize waits on, because the base
            // Prepare does not run for this parameter type.
            this._delay = parameter.Delay;
            this.CardNumber = parameter.CardNumber;
        }
    }
}
