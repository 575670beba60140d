/*
 * Base for the steps of a multi-step workflow: it holds a header, a subheader and a progress
 * value, and every progress change is broadcast as a ProgressMessage through the messenger. Each
 * subclass implements DoNext, which the complete command runs with that command disabled until it
 * finishes. The cancel command runs DoPreviousAsync, which by default closes this view model, and
 * CloseModalCommand closes it directly. The static HintPrevious, HintNext and HintSwitchWorkflow
 * bundles carry the presentation values that HintExtensions tests, so the code that navigates and
 * the code that reads the bundle agree on direction.
 */
using SelvaVan.Core.Messages;
using SelvaVan.Core.ViewModels.Dashboard;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Login;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using static SelvaVan.Core.ViewModels.Dialogs.LogoutDialogViewModel;

namespace SelvaVan.Core.ViewModels
{
    public abstract class WorkflowViewModel : BaseViewModel, IWorkflowViewModel
    {
        public static class HelpFileKeys
        {
            public const string DepositAccountSelection = Constants.HelpSectionKeys.MobileDeposit;
        }

        /// <summary>
        /// Resolved once in the constructor and shared with subclasses; the Progress setter
        /// publishes through it.
        /// </summary>
        protected readonly IMvxMessenger _messengerService;

        protected WorkflowViewModel()
        {
            _messengerService = Mvx.Resolve<IMvxMessenger>();
            // The previous button and the back key run the cancel command, so it steps back.
            CancelUserCommand = new AsyncUserCommand(DoPreviousAsync);
            // Runs DoCompletingAsync, which sets this same command's Enabled to false while DoNext
            // is in progress.
            CompleteUserCommand = new AsyncUserCommand(DoCompletingAsync, null, false);
            // Closes this view model without going through DoPreviousAsync, so a subclass override
            // of the previous step does not run here.
            CloseModalCommand = new MvxAsyncCommand(DoCancelingAsync);
        }

        private double _progress;
        public double Progress
        {
            get
            {
                return _progress;
            }
            set
            {
                // The publish is unconditional, so listeners get a ProgressMessage on every set,
                // even when SetProperty finds the value unchanged.
                SetProperty(ref _progress, value);
                _messengerService.Publish(new ProgressMessage(this, value));
            }
        }

        private string _header;
        public string Header
        {
            get
            {
                return _header;
            }
            set
            {
                SetProperty(ref _header, value);
            }
        }

        private string _subheader;
        public string Subheader
        {
            get
            {
                return _subheader;
            }
            set
            {
                SetProperty(ref _subheader, value);
            }
        }

        private AsyncUserCommand _cancelUserCommand;
        public AsyncUserCommand CancelUserCommand
        {
            get
            {
                return _cancelUserCommand;
            }
            private set
            {
                SetProperty(ref _cancelUserCommand, value);
            }
        }

        private AsyncUserCommand _completeUserCommand;
        public AsyncUserCommand CompleteUserCommand
        {
            get
            {
                return _completeUserCommand;
            }
            private set
            {
                SetProperty(ref _completeUserCommand, value);
            }
        }

        public MvxAsyncCommand CloseModalCommand { get; private set; }

        /// <summary>
        /// Reading returns the stored field, while writing goes through Progress, so setting an
        /// initial value also publishes a ProgressMessage.
        /// </summary>
        protected double InitialProgress
        {
            get
            {
                return _progress;
            }
            set
            {
                Progress = value;
            }
        }

        /// <summary>
        /// By default stepping back just closes this view model; subclasses can override it to go
        /// back differently.
        /// </summary>
        protected virtual async Task DoPreviousAsync()
        {
            await _navigationService.Close(this);
        }

        /// <summary>
        /// Moves the workflow forward; here it is called from DoCompletingAsync.
        /// </summary>
        protected abstract Task DoNext();

        /// <summary>
        /// Each access builds a new bundle, so callers do not share one; its data makes
        /// HasPreviousHint return true.
        /// </summary>
        public static IMvxBundle HintPrevious
        {
            get
            {
                return new MvxBundle(new Dictionary<string, string>() { { HintExtensions.Presentation, HintExtensions.PresentDirectionPrevious } });
            }
        }
        public static IMvxBundle HintNext
        {
            get
            {
                return new MvxBundle(new Dictionary<string, string>() { { HintExtensions.Presentation, HintExtensions.PresentDirectionNext } });
            }
        }
        public static IMvxBundle HintSwitchWorkflow
        {
            get
            {
                return new MvxBundle(new Dictionary<string, string>() { { HintExtensions.Presentation, HintExtensions.SwitchWorkflowPresentation } });
            }
        }

        private async Task DoCancelingAsync()
        {
            await _navigationService.Close(this);
        }

        /// <summary>
        /// Any exception from DoNext still reaches the caller, but only after the command has been
        /// enabled again.
        /// </summary>
        private async Task DoCompletingAsync()
        {
            CompleteUserCommand.Enabled = false;
            try
            {
                await DoNext();
            }
            finally
            {
                // Re-enabled whether or not DoNext throws.
                CompleteUserCommand.Enabled = true;
            }
        }
    }
}
