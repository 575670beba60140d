using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Table;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings
{
	/// <summary>
	/// This is a simple view model used to represent a row for the user's membership number in the details screen.
	/// </summary>
	public class MembershipNumberViewModel : NameValueRowViewModel
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="MembershipNumberViewModel" /> class.
        /// </summary>
        /// <param name="number">Number.</param>
        public MembershipNumberViewModel(string number)
            : base(StringServices.LocalizedString("membershipNumericLabel"), number, true, Image.None)
        {
            // Assigned after the base constructor runs, so the row shows no icon whatever the base
            // constructor set.
            Image = Image.None;

            // Keeps the row selected after a tap, so clearing the selection is left to other code.
            DeselectAutomatically = false;
        }
    }
}
