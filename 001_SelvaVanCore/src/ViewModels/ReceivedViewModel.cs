/*
 * A success screen that only changes the title and image; the timed close comes from
 * SuccessViewModel.
 */
using SelvaVan.Core.Services;

namespace SelvaVan.Core.ViewModels
{
    public class ReceivedViewModel : SuccessViewModel
    {
        public ReceivedViewModel()
        {
            Title = StringServices.LocalizedString("page_title_received");
            SuccessImage = Image.received;
        }
    }
}
