using Conditions;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Login
{
	/// <summary>
	/// Base enable view model.
	/// </summary>
	public abstract class BaseEnableViewModel : LoadableViewModel, IMvxViewModel<LoginOptionParameters>
	{
		/// <summary>
		/// The parameter.
		/// </summary>
		public LoginOptionParameters Parameter { get; private set; }

		/// <summary>
		/// Gets or sets the enable user command.
		/// </summary>
		/// <value>The enable user command.</value>
		public abstract AsyncUserCommand EnableUserCommand { get; set; }

		/// <summary>
		/// Gets or sets the no thanks user command.
		/// </summary>
		/// <value>The no thanks user command.</value>
		public abstract AsyncUserCommand NoThanksUserCommand { get; set; }
		/// <summary>
		/// The detail text.
		/// </summary>
		private string _detailText;

		/// <summary>
		/// Gets the detail text.
		/// </summary>
		/// <value>The detail text.</value>
		public virtual string DetailText
		{
			get => _detailText;
			// Derived classes may override DetailText, and this setter raises no change
			// notification, so the view reads it once rather than tracking later updates.
			protected set => _detailText = value;
		}

		/// <summary>
		/// The header.
		/// </summary>
		private string _header;

		/// <summary>
		/// Gets or sets the header.
		/// </summary>
		/// <value>The header.</value>
		public string Header
		{
			get => _header;
			// SetProperty raises a change notification only when the value differs, so bound
			// headers refresh on assignment.
			set => SetProperty(ref _header, value);
		}

		/// <summary>
		/// Prepare the specified parameter.
		/// </summary>
		/// <param name="parameter">Parameter.</param>
		public void Prepare(LoginOptionParameters parameter)
		{
			// The parameter is stored before the check, and a null argument makes Prepare throw,
			// so navigation must always pass one.
			Parameter = parameter;
			Condition.Requires(Parameter).IsNotNull();
		}
	}
}
