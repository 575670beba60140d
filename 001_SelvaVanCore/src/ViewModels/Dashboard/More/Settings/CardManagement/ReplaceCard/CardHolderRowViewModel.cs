/*
 * Wraps one card holder record as a selectable name row, passing its Name to the base row and
 * assigning Name again after Member is stored.
 */
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API.CardManagement.MemberNames;
using SelvaVan.Core.ViewModels.Table;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard
{
    public class CardHolderRowViewModel : NameValueRowViewModel
    {
        public CardHolderNameInfo Member { get; set; }

        public CardHolderRowViewModel(CardHolderNameInfo member)
            : base(member.Name)
        {
            Member = member;
            Name = Member.Name;
        }
    }
}
