/*
 * Carries a card identifier to the step that reviews a new-card order; the constructor stores it
 * in a public field without checking it for null or empty.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Cheesebaron.MvxPlugins.Settings.Interfaces;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard;
using SelvaVan.Core.Models.API.CardManagement;
using SelvaVan.Core.Models.API.CardManagement.MemberNames;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.NewCard
{
	public class ReviewNewCardParameter
	{
		public string CardId;

		public ReviewNewCardParameter(string cardId)
		{
			CardId = cardId;
		}
	}
}
