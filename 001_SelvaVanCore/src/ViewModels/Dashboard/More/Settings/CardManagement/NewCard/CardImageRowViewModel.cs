/*
 * Wraps one card type's info as a table row whose image comes from that info and whose dimmed flag
 * notifies bound views on every change.
 */
using System;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.CardManagement.NewCardTypes;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.NewCard
{
    public class CardImageRowViewModel : RowViewModel
    {
        CardTypeInfo _cardInfo;
        bool _isDimmed;

        public CardImageRowViewModel(CardTypeInfo info, Action onSelected = null, bool isDimmed = false) : base(true,true)
        {
            CardInfo = info;
            OnSelected = onSelected;
            IsDimmed = isDimmed;
        }
       
        public string CardImage
        {
            // Reads from whatever CardInfo currently holds, so assigning a new CardInfo changes
            // this value without raising a notification.
            get { return _cardInfo.CardImage; }

        }

        public CardTypeInfo CardInfo
        {
            get { return _cardInfo; }
            set { _cardInfo = value; }
        }

        public bool IsDimmed
        {
            get { return _isDimmed; }
            set
            {
                _isDimmed = value;
                // Runs even for the constructor's initial value, since the constructor assigns
                // through this setter.
                RaisePropertyChanged(nameof(IsDimmed));
            }
        }
    }
}
