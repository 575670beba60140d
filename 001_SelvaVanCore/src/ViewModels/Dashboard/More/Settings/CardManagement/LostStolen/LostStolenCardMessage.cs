/*
 * Message types that carry one value each from a lost/stolen card selection screen back to whoever
 * listens: the chosen card, the status reason, the loss location, a state or country string, and
 * two yes/no answers. Each subclass passes its sender and value to the AldevoMessage base and
 * reads the value back through a named property over MessageObject.
 */
using SelvaVan.Core.Messages;
using SelvaVan.Core.Models.API.CardManagement.LostStolenCreditSubmit;
using SelvaVan.Core.Models.API.CardManagement.TravelNotification;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen
{
    /// <summary>
    /// Carries the card picked for reporting as lost or stolen.
    /// </summary>
    public class LostStolenCardMessage : AldevoMessage<CardInfo>
    {
        public CardInfo ReplaceCardInfo => MessageObject;

        public LostStolenCardMessage(object sender, CardInfo info) : base(sender, info)
        {
        }
    }

    public class ReasonMessage : AldevoMessage<CardStatusReason>
    {
        public CardStatusReason Reason => MessageObject;

        public ReasonMessage(object sender, CardStatusReason reason) : base(sender, reason)
        {
        }
    }

    public class LocationMessage : AldevoMessage<CreditCardLossLocationInfo>
    {
        public CreditCardLossLocationInfo Location => MessageObject;

        public LocationMessage(object sender, CreditCardLossLocationInfo location) : base(sender, location)
        {
        }
    }

    /// <summary>
    /// State and country both travel as plain strings, so the message type alone tells a receiver
    /// which field the value fills.
    /// </summary>
    public class StateMessage : AldevoMessage<string>
    {
        public string State => MessageObject;

        public StateMessage(object sender, string state) : base(sender, state)
        {
        }
    }

    public class CountryMessage : AldevoMessage<string>
    {
        public string Country => MessageObject;

        public CountryMessage(object sender, string country) : base(sender, country)
        {
        }
    }

    /// <summary>
    /// The flag says whether the card's PIN was lost along with the card.
    /// </summary>
    public class PINLostMessage : AldevoMessage<bool>
    {
        public bool PINLost => MessageObject;

        public PINLostMessage(object sender, bool PINLost) : base(sender, PINLost)
        {
        }
    }

    public class PossibleFraudMessage : AldevoMessage<bool>
    {
        public bool PossibleFraud => MessageObject;

        public PossibleFraudMessage(object sender, bool possibleFraud) : base(sender, possibleFraud)
        {
        }
    }
}
