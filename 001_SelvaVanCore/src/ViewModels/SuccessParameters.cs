/*
 * Holds the message and the close delay in milliseconds that SuccessViewModel.Prepare reads; the
 * delay defaults to 3000.
 */
namespace SelvaVan.Core.ViewModels
{
    public class SuccessParameters
    {
        public const int StandardDelay = 3000;
        public string Message;
        public int Delay;

        public SuccessParameters(string message, int delay = StandardDelay)
        {
            Message = message;
            Delay = delay;
        }
    }
}
