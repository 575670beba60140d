/*
 * Holds the answers gathered across the lost-or-stolen card workflow in one shared container,
 * which the workflow's screens reach through the static Current property. Create builds a fresh
 * instance and points Current at it, so any earlier container is no longer reachable through
 * Current. Most setters store their value and then publish a matching message carrying the
 * container and the new value. The temporary delivery values, the country and state codes, the
 * shipping option lists and the mailing address change silently. Because Current holds only a weak
 * reference, the container lasts only as long as something else keeps it referenced.
 */
using System;
using System.Collections.Generic;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API.CardManagement.CardsToReplace;
using SelvaVan.Core.Models.API.CardManagement.LostStolenCreditSubmit;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer;
using SelvaVan.Core.ViewModels.Table;
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen
{
    /// <summary>
    /// The Messenger used by the publishing setters is not declared in this class, so it comes from
    /// WorkflowContainer.
    /// </summary>
    public class LostStolenContainer : WorkflowContainer
    {
        /// <summary>
        /// Being weak, this static slot does not by itself keep a container alive; it stays null
        /// until Create first runs.
        /// </summary>
        private static WeakReference<LostStolenContainer> _current;
        private ReplaceCardInfo _lostStolenCard;
        private string _deliveryAddress;
        private string _tempDeliveryAddress;
        private DeliveryOptionViewModel _deliveryInfo;
        private DeliveryOptionViewModel _tempDeliveryInfo;
        private TransferAccountInfoViewModel _transferAccount;
        /// <summary>
        /// Backs PINLost.
        /// </summary>
        private bool _possibleFraud;
        private bool _pinComprimised;
        private CreditCardLossLocationInfo _reportLocationInfo;
        private string _countryCode;
        private string _country;
        private string _state;
        private string _stateCode;
        private CardStatusReason _reason;

        /// <summary>
        /// Both lists start empty, so reading either before assignment gives an empty list rather
        /// than null, unless null is later assigned through its setter.
        /// </summary>
        IList<NameValueRowViewModel> _otherShippingOptions = new List<NameValueRowViewModel>();
        IList<NameValueRowViewModel> _shippingOptions = new List<NameValueRowViewModel>();

        public static WorkflowContainerToken Create()
        {
            // Clobber the old container
            var _ = Current;
            // The constructor is private, so this is the only way to make a container, and each
            // call replaces whatever Current pointed to.
            var container = new LostStolenContainer();
            Current = container;
            return WorkflowContainerToken.For(container);

        }
        private LostStolenContainer()
        {

        }

        public static LostStolenContainer Current
        {
            get
            {
                // Before the first Create there is no weak reference at all, so null is returned
                // without calling the extension.
                if (_current == null)
                    return null;
                // Reading the target is left to the Get extension; a container no longer
                // referenced elsewhere may already have been collected by then.
                return _current.Get<LostStolenContainer>();
            }
            private set
            {
                // Each new container gets a new weak reference instead of retargeting the old one.
                _current = new WeakReference<LostStolenContainer>(value);
            }
        }

        public ReplaceCardInfo LostStolenCard
        {
            get
            {
                return _lostStolenCard;
            }
            set
            {
                _lostStolenCard = value;
                // Publishes on every assignment, even when the same card or null is assigned
                // again, since the old value is never compared.
                Messenger.Publish<LostStolenCardMessage>(new LostStolenCardMessage(this, value));
            }
        }
        public string DeliveryAddress
        {
            get
            {
                return _deliveryAddress;
            }
            set
            {
                _deliveryAddress = value;
                Messenger.Publish<AddressInfoMessage>(new AddressInfoMessage(this, value));
            }
        }
        /// <summary>
        /// Unlike DeliveryAddress, setting this raises no message, so listeners only learn of an
        /// address once it is assigned to DeliveryAddress.
        /// </summary>
        public string TempDeliveryAddress
        {
            get
            {
                return _tempDeliveryAddress;
            }
            set
            {
                _tempDeliveryAddress = value;
            }
        }
        public DeliveryOptionViewModel DeliveryInfo
        {
            get
            {
                return _deliveryInfo;
            }
            set
            {
                _deliveryInfo = value;
                Messenger.Publish<DeliveryInfoMessage>(new DeliveryInfoMessage(this, value));
            }
        }

        /// <summary>
        /// Same split as the address: this changes silently, while DeliveryInfo publishes
        /// DeliveryInfoMessage.
        /// </summary>
        public DeliveryOptionViewModel TempDeliveryInfo
        {
            get
            {
                return _tempDeliveryInfo;
            }
            set
            {
                _tempDeliveryInfo = value;
            }
        }

        public IList<NameValueRowViewModel> OtherShippingOptions
        {
            get { return _otherShippingOptions; } set { _otherShippingOptions = value; }
        }
        public IList<NameValueRowViewModel> ShippingOptions
        {
            get { return _shippingOptions; } set { _shippingOptions = value; }
        }

        public TransferAccountInfoViewModel TransferAccount
        {
            get
            {
                return _transferAccount;
            }
            set
            {
                _transferAccount = value;
                Messenger.Publish<TransferAccountMessage>(new TransferAccountMessage(this, value));
            }
        }
        public bool PossibleFraud
        {
            get
            {
                return _possibleFraud;
            }
            set
            {
                _possibleFraud = value;
                Messenger.Publish<PossibleFraudMessage>(new PossibleFraudMessage(this, value));
            }
        }
        public bool PINLost
        {
            get
            {
                return _pinComprimised;
            }
            set
            {
                _pinComprimised = value;
                Messenger.Publish<PINLostMessage>(new PINLostMessage(this, value));
            }
        }
        public CreditCardLossLocationInfo Location
        {
            get
            {
                return _reportLocationInfo;
            }
            set
            {
                _reportLocationInfo = value;
                Messenger.Publish<LocationMessage>(new LocationMessage(this, value));
            }
        }
        /// <summary>
        /// Stored silently; only Country publishes, so a listener reading CountryCode when a
        /// CountryMessage arrives sees the matching code only if the code was set before the name.
        /// </summary>
        public string CountryCode
        {
            get
            {
                return _countryCode;
            }
            set
            {
                _countryCode = value;
            }
        }
        public string Country
        {
            get
            {
                return _country;
            }
            set
            {
                _country = value;
                Messenger.Publish<CountryMessage>(new CountryMessage(this, value));
            }
        }
        /// <summary>
        /// Same ordering rule as CountryCode: set StateCode before State so StateMessage listeners
        /// see the matching code.
        /// </summary>
        public string StateCode
        {
            get
            {
                return _stateCode;
            }
            set
            {
                _stateCode = value;
            }
        }
        public string State
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
                Messenger.Publish<StateMessage>(new StateMessage(this, value));
            }
        }
        /// <summary>
        /// The member's mailing address as the delivery step found it; no message is raised.
        /// </summary>
        public Models.API.Settings.AddressInfo MailingAddress { get; set; }

        public CardStatusReason Reason
        {
            get
            {
                return _reason;
            }
            set
            {
                // The field is assigned before publishing, as in every publishing setter here, so
                // a listener reading Reason back from the container sees the new value.
                _reason = value;
                Messenger.Publish<ReasonMessage>(new ReasonMessage(this, value));
            }
        }
    }
}
