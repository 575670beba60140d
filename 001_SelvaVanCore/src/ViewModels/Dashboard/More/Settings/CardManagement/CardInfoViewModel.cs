/*
 * Builds one card's row in a name/value settings table, storing the card and filling Name and
 * Description from explicit arguments when given. Otherwise it composes both from localized
 * strings and the card's fields. Description is raised through SetProperty, so bound views see the
 * change.
 */
using System;

using SelvaVan.Core.Models.API.CardManagement;
using SelvaVan.Core.Models.API.CardManagement.TravelNotification;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Table;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement
{
	public class CardInfoViewModel : NameValueRowViewModel
	{
		/// <summary>
		/// Selected card information
		/// </summary>
		public CardInfo CardInfo;

		string _description;

		/// <summary>
		/// Description of the card being
		/// </summary>
		/// <value>The description.</value>
		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				SetProperty(ref _description, value, "SETTINGS_CARDMANAGEMENT_CARDINFO_DESCRIPTION");
			}
		}

		/// <summary>
		/// Each non-null argument skips its derived part. Only those derived parts read the card's
		/// fields, so with both arguments given the card is just stored.
		/// </summary>
		public CardInfoViewModel(CardInfo info, string name = null, string value = null) : base (name, value, enabled:true)
		{
			CardInfo = info;

			if(name != null)
			{
				Name = name;
			}
			else
			{
				string cardType;
				switch(info.CardType)
				{
					case CardInfoType.Credit:
						cardType = StringServices.LocalizedString("CREDIT", Array.Empty<object>());
						break;
					case CardInfoType.Debit:
						cardType = StringServices.LocalizedString("DEBIT", Array.Empty<object>());
						break;
					case CardInfoType.Visa:
						cardType = StringServices.LocalizedString("VISA", Array.Empty<object>());
						break;
					// Unrecognised card types get an empty prefix, so the derived name then starts
					// with the delimiter.
					default:
						cardType = "";
						break;
				}
				// For example, a credit card yields localized "CREDIT", delimiter, "CARD",
				// delimiter, then the LastFour result for its number.
				Name = $"{cardType}{StringServices.LocalizedString("DEFAULT_CARDNUMBER_DELIMITER", Array.Empty<object>())}{StringServices.LocalizedString("CARD", Array.Empty<object>())}{StringServices.LocalizedString("DEFAULT_CARDNUMBER_DELIMITER", Array.Empty<object>())}{info.CardNumber.LastFour()}";
			}

			if(value != null)
			{
				Description = value;
			}
			else
			{
				// A non-empty ShareDescription wins over CardDescription, and a null
				// CardDescription falls back to an empty string.
				string cardDesc = (!string.IsNullOrEmpty(info.ShareDescription)) ? info.ShareDescription : info.CardDescription;
				if(cardDesc == null)
				{
					cardDesc = "";
				}

				string shareId = "";
				if(!string.IsNullOrEmpty(info.ShareID))
				{
					shareId = $"{StringServices.LocalizedString("DEFAULT_PARENTHESES_OPEN", Array.Empty<object>())}{info.ShareID}{StringServices.LocalizedString("DEFAULT_PARENTHESES_CLOSE", Array.Empty<object>())}";
				}
				// The delimiter is appended even when shareId is empty, so a card with no share ID
				// ends its description with the delimiter.
				Description = $"{cardDesc}{StringServices.LocalizedString("DEFAULT_CARDNUMBER_DELIMITER", Array.Empty<object>())}{shareId}";
			}
		}
	}
}
