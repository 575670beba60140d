/*
 * Carries a show-or-hide flag through the MvvmCross messenger, along with the sender passed to the
 * base message.
 */
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings
{
    public sealed class DisplayAggregateBalanceUpdatedMessage : MvxMessage
	{
		public bool Show { get; set; }

		public DisplayAggregateBalanceUpdatedMessage(object sender, bool show) : base(sender)
		{
			Show = show;
		}
	}
}
