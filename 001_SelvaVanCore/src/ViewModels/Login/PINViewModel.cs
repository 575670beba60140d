/*
 * Base for PIN entry models: a changed six-character PIN runs the subclass's PinComplete on the
 * main thread, and WrongPin raises OnWrongPin on a pool thread.
 */
using System;
using System.Threading.Tasks;

namespace SelvaVan.Core.ViewModels.Login
{

	public abstract class PINViewModel : LoadableViewModel
	{
		protected abstract Task PinComplete();

		private string _PIN;

		public string PIN
		{
			get { return _PIN; }
			set
			{
				if (SetProperty(ref _PIN, value))
				{
					// Setting the same PIN again makes SetProperty return false, so PinComplete is
					// not run twice in a row.
					if (value != null && value.Length == 6)
					{
						Task.Run(() =>
						{
							Dispatcher.RequestMainThreadAction(
								async () =>
								{
									await PinComplete();
								});
						});
					}
				}
			}
		}

		public event EventHandler OnWrongPin;
		protected void WrongPin()
		{
			var handler = OnWrongPin;
			if (handler == null) return;
			Task.Run(() => handler(this, null));
		}

	}

}
