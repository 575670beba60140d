/*
 * Name/value table rows for the lost/stolen form: reason, loss location, state, country and
 * whether the PIN was lost. Each row pairs a localized label with the current value, shows an icon
 * and runs the supplied callback on tap so the screen can open a picker.
 */
using System;
using SelvaVan.Core.Models.API.CardManagement.LostStolenCreditSubmit;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Table;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen
{
    public class ReasonRowViewModel : NameValueRowViewModel
    {
        public ReasonRowViewModel(Action onSelected, string reason) : base(StringServices.LocalizedString("settings_card_management_lost_stolen_reason"), reason)
        {
            Image = Image.pencil;
            OnSelected = onSelected;
        }
    }

    public class LocationRowViewModel : NameValueRowViewModel
    {
        public LocationRowViewModel(Action onSelected, string location) : base(StringServices.LocalizedString("settings_card_management_lost_stolen_where"), location)
        {
            Image = Image.location;
            OnSelected = onSelected;
        }
    }

    /// <summary>
    /// State and country rows reuse the location icon, and their value parameter is also named
    /// location.
    /// </summary>
    public class StateRowViewModel : NameValueRowViewModel
    {
        public StateRowViewModel(Action onSelected, string location) : base(StringServices.LocalizedString("settings_card_management_state"), location)
        {
            Image = Image.location;
            OnSelected = onSelected;
        }
    }

    public class CountryRowViewModel : NameValueRowViewModel
    {
        public CountryRowViewModel(Action onSelected, string location) : base(StringServices.LocalizedString("settings_card_management_country"), location)
        {
            Image = Image.location;
            OnSelected = onSelected;
        }
    }
    public class PINLostRowViewModel : NameValueRowViewModel
    {

        /// <summary>
        /// The boolean is turned into localized yes or no text, so a false answer still shows a
        /// value instead of an empty cell.
        /// </summary>
        public PINLostRowViewModel(Action onSelected, bool compromised) : base(StringServices.LocalizedString("settings_card_management_lost_stolen_pin"), compromised ? StringServices.LocalizedString("common_yes") : StringServices.LocalizedString("common_no"))
        {

            Image = Image.lock_closed;
            OnSelected = onSelected;
        }
    }
}
