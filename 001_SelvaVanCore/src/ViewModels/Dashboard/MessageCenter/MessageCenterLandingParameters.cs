/*
 * Carries one async close command as a navigation parameter; the constructor stores it in the
 * settable CloseCommand property.
 */
using MvvmCross.Core.ViewModels;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.Services.API.SecureMessages;
using SelvaVan.Core.Utilities;

namespace SelvaVan.Core.ViewModels.Dashboard.MessageCenter
{
	public class MessageCenterLandingParameters
	{
		public MessageCenterLandingParameters (IMvxAsyncCommand closeCommand)
		{
		    CloseCommand = closeCommand;
		}

	    public IMvxAsyncCommand CloseCommand { get; set; }
	}
}
