/*
 * Shows a yes/no dialog that confirms a deletion. Prepare builds the description from the item
 * name, resolves a message type from its name and stores an identifier. Either button first closes
 * the dialog, then creates that message type by reflection with the sender, a confirmed flag and
 * the identifier, and publishes it so subscribers learn the answer. Prepare must run before either
 * button is used.
 */
using System;
using System.Threading.Tasks;
using SelvaVan.Core.Services;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.ViewModels.Dialogs
{
	public class DeleteConfirmationDialogViewModel
		: DialogViewModel, 
          IMvxViewModel<DeleteConfirmationDialogParameters>
	{
		protected readonly IMvxMessenger _messengerService;

        private Guid _id;

        public Type MessageType;

		public DeleteConfirmationDialogViewModel()
		{
			_messengerService = Mvx.Resolve<IMvxMessenger>();
			// This replaces the base class's ActionCommand, which is wired to DoAction, so "Yes"
			// runs DoConfirm instead.
			ActionCommand = new UserCommand(DoConfirm);
			AlertImage = Image.Warning;
			AlertTitle = StringServices.LocalizedString("AreYouSure");
		    ActionCommand.Title = StringServices.LocalizedString("Yes");
            DismissCommand.Title = StringServices.LocalizedString("No");
		}

		public void Prepare (DeleteConfirmationDialogParameters parameter)
		{
			Description = StringServices.LocalizedString("ConfirmDelete", parameter.DeleteItem);
            // Type.GetType returns null for a name it cannot resolve, and a null type makes the
            // later Activator call throw.
            MessageType = Type.GetType(parameter.MessageTypeName);
            _id = parameter.Identifier;
		}

        public override async Task DismissViewModel()
        {
            await BaseViewModel._navigationService.Close(this);
            // The message type needs a constructor taking (sender, bool, Guid); here false marks
            // "No".
            var m = (MvxMessage)Activator.CreateInstance(MessageType, this, false, _id);
            _messengerService.Publish(m);
        }

        public async void DoConfirm()
	    {
	        await BaseViewModel._navigationService.Close(this);
            var m = (MvxMessage)Activator.CreateInstance(MessageType, this, true, _id);
            _messengerService.Publish(m);
	    }
    }
}
