/*
 * Loads the secure-message categories when the first compose step opens, wraps each as a
 * selectable row, and preselects the one marked as default. Tapping a row moves the single
 * selection and enables Next. Initialize, OnCellSelected and DoNext share the current choice in
 * _selected. Next hands that choice to the subject step, with the subject and body still empty.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using SelvaVan.Core.Models.API.SecureMessaging;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.SecureMessages;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Table;
using MvvmCross.Core.ViewModels;
using Refit;

namespace SelvaVan.Core.ViewModels.Dashboard.MessageCenter.Compose
{
    [Analytics("Secure Message Topic", "Message Center")]
    public class MessageCategorySelectionViewModel
        : WorkflowViewModel,
            ILoadableViewModel,
            IMultipleChoiceViewModel<MessageCategoryRowViewModel>
    {
        public override string HelpKey => WorkflowViewModel.HelpFileKeys.DepositAccountSelection;

        /// <summary>
        /// Backing store for Options. Initialize clears it and refills it in place rather than
        /// replacing the collection.
        /// </summary>
        public ObservableCollection<MessageCategoryRowViewModel> _Options =
            new ObservableCollection<MessageCategoryRowViewModel>();

        private readonly ISecureMessagesService _secureMessagesService;

        /// <summary>
        /// Progress of this first compose step (category, then subject, then body); no step is
        /// complete yet when it opens.
        /// </summary>
        private const double CompleteInitialProgress = 0;

        public MessageCategorySelectionViewModel(ISecureMessagesService secureMessagesService)
        {
            _secureMessagesService = secureMessagesService;
            Title = StringServices.LocalizedString(StringsToken.Common_Messages);
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            Subheader = StringServices.LocalizedString(StringsToken.MessageCategory_SelectACategory);
            CancelUserCommand.Hidden = true;
            InitialProgress = CompleteInitialProgress;
            Header = StringServices.LocalizedString(StringsToken.Accounts_Accounts);

            Options.Clear();
            // The category fetch goes through the Load helper, which is given this view model as
            // its loadable target, and is awaited before the result is read.
            var messageCategoriesTask = Load.Get()
                .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                .Call(token => _secureMessagesService.MessageCategories(token));
            await messageCategoriesTask;
            {
                // Only a successful result with a non-null Info list fills the options. On failure
                // or a null list, Options stays empty and this method leaves Next as it was.
                if (messageCategoriesTask.Result.IsSuccess && (messageCategoriesTask.Result.Value.Info != null))
                {
                    foreach (var c in messageCategoriesTask.Result.Value.Info)
                    {
                        var category = new MessageCategoryRowViewModel
                        {
                            Type = c.MessageCategoryType, Description = c.Description
                        };
                        // The default category becomes the current choice without a tap and
                        // enables Next, so the user can continue straight away.
                        if (c.IsDefault)
                        {
                            category.Selected = true;
                            _selected = category;
                            CompleteUserCommand.Enabled = true;
                        }

                        Options.Add(category);
                    }
                }
            }
        }

        private bool _isLoading;

        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }

        public ObservableCollection<MessageCategoryRowViewModel> Options
        {
            get => _Options;
            set => SetProperty(ref _Options, value);
        }

        public ICommand CellSelectedCommand => new MvxCommand<MessageCategoryRowViewModel>(OnCellSelected);

        /// <summary>
        /// The one current choice: set by Initialize for a default category and by OnCellSelected,
        /// and read by DoNext. It is null until one of those sets it.
        /// </summary>
        MessageCategoryRowViewModel _selected;

        public override void Resume()
        {
            base.Resume();
            // Returning to this step from a later one puts its progress back to the initial value.
            Progress = CompleteInitialProgress;
        }

        protected override async Task DoNext()
        {
            // Like the subject and body steps, the step's own progress is set again before moving
            // on, which clears the busy state.
            Progress = CompleteInitialProgress;
            // Only the category is known at this step. The subject and body slots are passed as
            // null for the later steps to fill.
            var parameters = new MessageComposeParameters(null, null, _selected);
            await _navigationService.Navigate<MessageSubjectViewModel, MessageComposeParameters>(parameters);
        }

        /// <summary>
        /// Clears the previous row's flag before marking the new one, so only one row shows as
        /// selected. Tapping the already selected row clears and then sets the same flag, so it
        /// stays selected.
        /// </summary>
        public void OnCellSelected(MessageCategoryRowViewModel category)
        {
            {
                var old = _selected;
                if (old != null)
                {
                    old.Selected = false;
                }
            }
            category.Selected = true;
            CompleteUserCommand.Enabled = true;
            _selected = category;
        }
    }

    public class MessageCategoryRowViewModel : RowViewModel, IOptionViewModel
    {
        private MessageCategoryTypes _Type;

        public MessageCategoryTypes Type
        {
            get => _Type;
            set => SetProperty(ref _Type, value);
        }

        private string _Description;

        public string Description
        {
            get => _Description;
            set => SetProperty(ref _Description, value);
        }

        /// <summary>
        /// Exposes Description under the option name. Both accessors use the same backing field as
        /// Description.
        /// </summary>
        public string Name
        {
            get { return Description; }
            set { _Description = value; }
        }

        public MessageCategoryRowViewModel() : base(true, false)
        {
        }
    }

    /// <summary>
    /// Carries the message being composed from step to step: category first, then subject, then
    /// body.
    /// </summary>
    public class MessageComposeParameters
    {
        public string Subject;
        public string Body;
        public MessageCategoryRowViewModel Category;

        public MessageComposeParameters(string subject, string body, MessageCategoryRowViewModel category)
        {
            Subject = subject;
            Body = body;
            Category = category;
        }
    }
}
