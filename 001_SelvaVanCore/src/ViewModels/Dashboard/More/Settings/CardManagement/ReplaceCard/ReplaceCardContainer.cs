/*
 * Holds the shared state of one card-replacement workflow so that its screens can read and write
 * the same values. Create builds a new container, makes it the static Current, and returns a token
 * for it. Setting CardToReplace, CardHolderName, Member, DeliveryAddress, DeliveryInfo or
 * TransferAccount stores the value and then publishes a message that carries the container and the
 * new value. The Temp properties, LastFourSSN and the list properties only store their values.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API.CardManagement.CardsToReplace;
using SelvaVan.Core.Models.API.CardManagement.MemberNames;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard
{
    public class ReplaceCardContainer : WorkflowContainer
    {
        /// <summary>
        /// Each call replaces Current with a fresh container, so the values held by the earlier
        /// container are no longer reachable through Current.
        /// </summary>
        public static WorkflowContainerToken Create()
        {
            var _ = Current;
            var container = new ReplaceCardContainer();
            Current = container;
            return WorkflowContainerToken.For(container);
        }

        /// <summary>
        /// The constructor is private, so Create is the only way to make an instance, and every
        /// instance becomes Current.
        /// </summary>
        private ReplaceCardContainer()
        {
        }

        /// <summary>
        /// The static slot holds only a weak reference, so it does not by itself keep a finished
        /// workflow's container in memory.
        /// </summary>
        private static System.WeakReference<ReplaceCardContainer> _currentContainer;
        public static ReplaceCardContainer Current
        {
            get
            {
                // This returns null until Create has run. After that it returns whatever the Get
                // extension yields for the weak reference.
                return _currentContainer == null ? null : _currentContainer.Get();
            }
            private set
            {
                _currentContainer = new System.WeakReference<ReplaceCardContainer>(value);
            }
        }
        
        private ReplaceCardInfo _cardToReplace;
        public ReplaceCardInfo CardToReplace
        {
            get { return _cardToReplace; }
            // The message is published on every assignment, even when the new value equals the old
            // one, and it is sent after the field is updated.
            set { _cardToReplace = value; Messenger.Publish(new ReplaceCardMessage(this, value)); }
        }

        private string _cardHolderName;
        public string CardHolderName
        {
            get { return _cardHolderName; }
            set { _cardHolderName = value; Messenger.Publish(new CardHolderNameMessage(this, value)); }
        }

        private string _cardHolderLastThreeSSN;
        public string LastFourSSN
        {
            get { return _cardHolderLastThreeSSN; }
            // No message is published here, unlike the name and card setters.
            set { _cardHolderLastThreeSSN = value; }
        }


        private CardHolderNameInfo _member;
        public CardHolderNameInfo Member
        {
            get { return _member; }
            set { _member = value; Messenger.Publish(new ReplaceCardMemberMessage(this, value)); }
        }

        private string _deliveryAddress;
        public string DeliveryAddress
        {
            get { return _deliveryAddress; }
            set { _deliveryAddress = value; Messenger.Publish(new AddressInfoMessage(this, value)); }
        }

        private string _tempDeliveryAddress;
        public string TempDeliveryAddress
        {
            get { return _tempDeliveryAddress; }
            // This stores a value without notifying anyone, so subscribers only see a delivery
            // address once DeliveryAddress itself is set.
            set { _tempDeliveryAddress = value; }
        }


        private DeliveryOptionViewModel _deliveryInfo;
        public DeliveryOptionViewModel DeliveryInfo
        {
            get { return _deliveryInfo; }
            set { _deliveryInfo = value; Messenger.Publish(new DeliveryInfoMessage(this, value)); }
        }

        private DeliveryOptionViewModel _tempDeliveryInfo;
        public DeliveryOptionViewModel TempDeliveryInfo
        {
            get { return _tempDeliveryInfo; }
            // Like TempDeliveryAddress, this is a silent holding slot. Subscribers are notified
            // only when DeliveryInfo is set.
            set { _tempDeliveryInfo = value; }
        }

        private TransferAccountInfoViewModel _transferAccount;
        public TransferAccountInfoViewModel TransferAccount
        {
            get { return _transferAccount; }
            set { _transferAccount = value; Messenger.Publish(new TransferAccountMessage(this, value)); }
        }

        /// <summary>
        /// The list starts empty rather than null, so readers can enumerate it before anything is
        /// assigned. The setter accepts any value, including null.
        /// </summary>
        private IList<DeliveryOptionViewModel> _otherShippingOptions = new List<DeliveryOptionViewModel>();
        public IList<DeliveryOptionViewModel> OtherShippingOptions
        {
            get { return _otherShippingOptions; }
            set { _otherShippingOptions = value; }
        }

        private IList<NameValueRowViewModel> _shippingOptions = new List<NameValueRowViewModel>();
        public IList<NameValueRowViewModel> ShippingOptions
        {
            get { return _shippingOptions; }
            set { _shippingOptions = value; }
        }

        /// <summary>
        /// The collection starts empty. Assigning a new collection replaces the instance, so
        /// anything bound to the old instance keeps the old items.
        /// </summary>
        private ObservableCollection<CardHolderRowViewModel> _members = new ObservableCollection<CardHolderRowViewModel>();

        public ObservableCollection<CardHolderRowViewModel> Members
        {
            get { return _members; }
            set { _members = value; }
        }
    }
}
