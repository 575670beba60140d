using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Table;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings
{
	/// <summary>
	/// This row is used to navigate the user to the update settings screen.
	/// </summary>
	public class UpdateInfoRowViewModel : NameValueRowViewModel
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="UpdateInfoRowViewModel"/> class.
		/// </summary>
		public UpdateInfoRowViewModel()
			: base(StringServices.LocalizedString("update"), "", true, Image.None)
		{
			// Runs after the base constructor, so the row ends up showing the settings icon
			// instead of the Image.None passed to it.
			Image = Image.Settings;

			// Keeps the row selected after it is tapped.
			DeselectAutomatically = false;
		}
	}
}
