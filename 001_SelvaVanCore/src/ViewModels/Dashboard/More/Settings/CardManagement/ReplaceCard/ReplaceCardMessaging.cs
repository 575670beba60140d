/*
 * Defines the typed messages the card replacement screens exchange: a cardholder name, a card, a
 * member, a delivery choice, address text and a transfer account. Each class hands the sender and
 * payload to Messages.AldevoMessage<T> and exposes MessageObject under a payload-specific name.
 * Because the name and address messages both carry a string, their separate types are what lets a
 * subscriber keyed by message type tell them apart.
 */
using SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer;
using MvvmCross.Plugins.Messenger;
using SelvaVan.Core.Models.API.CardManagement.TravelNotification;
using SelvaVan.Core.Models.API.CardManagement.MemberNames;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard
{
    public class CardHolderNameMessage : Messages.AldevoMessage<string>
    {
        public string Name { get { return MessageObject; } }
        public CardHolderNameMessage(object sender, string name) : base(sender, name)
        {
        }
    }

    /// <summary>
    /// Carries a CardInfo; ReplaceCardInfo returns it unchanged.
    /// </summary>
    public class ReplaceCardMessage : Messages.AldevoMessage<CardInfo>
    {
        public CardInfo ReplaceCardInfo { get { return MessageObject; } }
        public ReplaceCardMessage(object sender, CardInfo info) : base(sender, info)
        {
        }
    }

    public class ReplaceCardMemberMessage : Messages.AldevoMessage<CardHolderNameInfo>
    {
        public CardHolderNameInfo Member { get { return MessageObject; } }
        public ReplaceCardMemberMessage(object sender, CardHolderNameInfo member) : base(sender, member)
        {
        }
    }

    /// <summary>
    /// The payload is a view model rather than a model, so receivers get the same
    /// DeliveryOptionViewModel instance the sender passed.
    /// </summary>
    public class DeliveryInfoMessage : Messages.AldevoMessage<DeliveryOptionViewModel>
    {
        public DeliveryOptionViewModel DeliveryInfo { get { return MessageObject; } }
        public DeliveryInfoMessage(object sender, DeliveryOptionViewModel deliveryInfo) : base(sender, deliveryInfo)
        {
        }
    }

    public class AddressInfoMessage : Messages.AldevoMessage<string>
    {
        public string AddressInfo { get { return MessageObject; } }
        public AddressInfoMessage(object sender, string addressInfo) : base(sender, addressInfo)
        {
        }
    }

    public class TransferAccountMessage : Messages.AldevoMessage<TransferAccountInfoViewModel>
    {
        public TransferAccountInfoViewModel TransferAccount { get { return MessageObject; } }
        public TransferAccountMessage(object sender, TransferAccountInfoViewModel info) : base(sender, info)
        {
        }
    }
}
