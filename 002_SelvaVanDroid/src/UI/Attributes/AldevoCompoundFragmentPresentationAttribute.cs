using System;
using MvvmCross.Droid.Views.Attributes;

namespace SelvaVan.Droid.UI.Attributes
{
	/// <summary>
	/// Adds separate host settings for handsets and tablets to the standard fragment presentation.
	/// Both content ids default to the window's root content view.
	/// </summary>
	public class AldevoCompoundFragmentPresentationAttribute : MvxFragmentPresentationAttribute
	{
		/// <summary>
		/// Gets or sets the <see cref="System.Type"/> of the view model of the activity hosting the fragment on handsets.
		/// </summary>
		public Type HandsetActivityHostViewModelType { get; set; }

		/// <summary>
		/// Gets or sets the <see cref="System.Type"/> of the view model of the activity hosting the fragment on tablets.
		/// </summary>
		public Type TabletActivityHostViewModelType { get; set; }

		/// <summary>
		/// Gets or sets the <see cref="System.Type"/> of the fragment view hosting the fragment on tablets.
		/// </summary>
		public Type TabletFragmentHostViewType { get; set; }

		/// <summary>
		/// Gets or sets the resource ID of the Layout element holding the fragment on handsets.
		/// </summary>
		public int HandsetFragmentContentId { get; set; } = Android.Resource.Id.Content;

		/// <summary>
		/// Gets or sets the resource ID of the Layout element holding the fragment on tablets.
		/// </summary>
		public int TabletFragmentContentId { get; set; } = Android.Resource.Id.Content;
	}
}
