/*
 * A tappable row pairing a localized "Member Name" label with the given member name, drawn with
 * the person icon and storing onSelected as its selection action.
 */
using System;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Core.Services;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard
{
    public class MemberNameRowViewModel : NameValueRowViewModel
    {
        public MemberNameRowViewModel(Action onSelected, string memberName) : base(onSelected, StringServices.LocalizedString("Member Name"), memberName)
        {
            Image = Image.Person;
            OnSelected = onSelected;
        }
    }
}
