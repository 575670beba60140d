/*
 * Bundles the initials and thread passed together when navigating to the message-center detail
 * screen.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.MessageCenter
{
	public class MessageCenterDetailParameters
	{
		public string Initials { get; set; }

		public ThreadViewModel Thread { get; set; }

		public MessageCenterDetailParameters(string initials, ThreadViewModel thread)
		{
			Initials = initials;
			Thread = thread;
		}
	}
}
