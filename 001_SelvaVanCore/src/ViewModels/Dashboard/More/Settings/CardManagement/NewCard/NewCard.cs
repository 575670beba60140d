/*
 * Defines three message types that carry new-card ordering data (an account, a card holder name
 * and a card type) as the AldevoMessage payload, plus two table rows that show that data. Each
 * message exposes its payload, read from MessageObject, under a typed property. Each row takes a
 * selection callback and an info object.
 */
using System;
using SelvaVan.Core.Services;
using SelvaVan.Core.Messages;
using MvvmCross.Core.ViewModels;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Core.Models.API.CardManagement.MemberNames;
using SelvaVan.Core.Models.API.CardManagement.NewCardTypes;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard;
using SelvaVan.Core.Models.API.CardManagement.NewCardAccounts;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.NewCard
{
    public class NewCardAccountMessage : AldevoMessage<OrderNewCardAccountInfo>
    {
        public OrderNewCardAccountInfo NewCardAccountInfo => MessageObject;

        public NewCardAccountMessage(object sender, OrderNewCardAccountInfo info) : base(sender, info)
        {
        }
    }

    public class NewCardMemberMessage : AldevoMessage<CardHolderNameInfo>
    {
        public CardHolderNameInfo NewCardAccountInfo => MessageObject;

        public NewCardMemberMessage(object sender, CardHolderNameInfo info) : base(sender, info)
        {
        }
    }
     
    public class NewCardInfoMessage : AldevoMessage<CardTypeInfo>
    {
        public CardTypeInfo NewCardInfo => MessageObject;

        public NewCardInfoMessage(object sender, CardTypeInfo info) : base(sender, info)
        {
        }
    }

    public class NewCardRowViewModel : MultilineRowViewModel
    {
        /// <summary>
        /// The info object must be non-null whenever name or value is null, because the fallbacks
        /// below read its fields. When both are given, info is never read.
        /// </summary>
        public NewCardRowViewModel(Action onSelected, OrderNewCardAccountInfo info, string name = null, string value = null) 
            : base(StringServices.LocalizedString("NewCardViewModel.Title"), name, value, null)
        {
            Image = Images.CardManagement.VisaCardImage;

            OnSelected = onSelected;

            // An explicit argument wins over the info field: name "Checking" stays as given, while
            // a null name shows info.AccountDescription.
            Name = name ?? info.AccountDescription;
            Description = value ?? info.CardTypeDesc;
        }
    }

    public class NewCardImageRowViewModel : NameValueRowViewModel
    {
        private string _cardImage;
        public string CardImage
        {
            get { return _cardImage; }
            set { SetProperty(ref _cardImage, value); }
        }

        /// <summary>
        /// The base row gets no value; the card image travels in CardImage instead.
        /// </summary>
        public NewCardImageRowViewModel(Action onSelected, CardTypeInfo info)
            : base(onSelected, StringServices.LocalizedString("NewCardViewModel.ProductType"), null, true)
        {
            Image = Images.CardManagement.VisaCardImage;

            OnSelected = onSelected;
            // SetProperty raises a change notification, so a bound view refreshes when the image
            // is replaced later.
            CardImage = info.CardImage;
        }
    }
}
