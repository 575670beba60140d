/*
 * Abstract base for account rows that can be selected. It adds an image and an enabled flag, which
 * starts false. Its command runs the subclass's DoSelectedCommand.
 */
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
	public abstract class ActionableAccountInfoViewModel : AccountInfoViewModel
	{
		private Image _image;
		public Image Image {
			get { return _image; }
			set { SetProperty (ref _image, value, nameof (Image)); }
		}

		private bool _enabled;
		public bool Enabled {
			get { return _enabled; }
			set { SetProperty (ref _enabled, value, nameof (Enabled)); }
		}

		public MvxAsyncCommand SelectedCommand {
			get {
				// Each read of this property builds a new command instance.
				return new MvxAsyncCommand (DoSelectedCommand);
			}
		}

		protected abstract Task DoSelectedCommand ();

		protected ActionableAccountInfoViewModel ()
		{
			_enabled = false;
		}
	}
}
