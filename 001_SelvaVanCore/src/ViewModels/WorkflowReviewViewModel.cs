/*
 * Base view model for a review screen that keeps an ordered list of review rows and reacts to
 * messenger messages. The constructor subscribes to progress, finalize and clear-review messages;
 * progress updates Progress and the landing flag, finalize reveals the complete-review command and
 * calls Resume, and clear-review cuts the list from a given row onward. Derived classes add or
 * replace rows through AddOrUpdateReviewItem and trim the list through ClearReviewWhere. Dispose
 * and Close release both these tokens and any extra tokens that derived classes store in
 * Subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Table;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.ViewModels
{
    public abstract class WorkflowReviewViewModel : LoadableViewModel, IReviewViewModel
    {
        protected readonly IMvxMessenger Messenger;
        /// <summary>
        /// Optional extra tokens from derived classes; it may stay null, and both Dispose and Close
        /// check for null before disposing each token.
        /// </summary>
        protected IList<MvxSubscriptionToken> Subscriptions;
        private readonly MvxSubscriptionToken _progressMessageSubscriptionToken;
        private readonly MvxSubscriptionToken _finalizeMessageSubscriptionToken;
        private readonly MvxSubscriptionToken _clearReviewMessageSubscriptionToken;

        private double _progress;
        private UserCommand _completeReviewUserCommand;
        private string _header;
        private string _reviewTitle;
        private string _subheader;
        private bool _showReviewLanding;
        private string _reviewLandingHeader;
        private string _reviewLandingDetail;

        private MvxObservableCollection<Core.ViewModels.Table.RowViewModel> _reviewItems;

        public abstract System.Windows.Input.ICommand RowSelectedCommand { get; }

        public WorkflowReviewViewModel()
        {
            Messenger = MvvmCross.Platform.Mvx.Resolve<IMvxMessenger>();
            _showReviewLanding = true;
            _reviewItems = new MvxObservableCollection<Core.ViewModels.Table.RowViewModel>();

            // Subscriptions are weak, and the tokens are kept in readonly fields so that Dispose
            // and Close can release them later.
            _progressMessageSubscriptionToken = Messenger.Subscribe<Core.Messages.ProgressMessage>(
                (message) =>
                {
                    Progress = message.Progress;
                    // The landing view shows only while progress is below 5; for example, progress
                    // 3 keeps it visible and progress 5 hides it.
                    ShowReviewLanding = Progress < 5;
                }, MvxReference.Weak);

            _finalizeMessageSubscriptionToken = Messenger.Subscribe<FinalizeWorkflowMessage>(
                OnFinalizeMessage, MvxReference.Weak);

            _clearReviewMessageSubscriptionToken = Messenger.Subscribe<ClearReviewMessage>(
                OnClearReview, MvxReference.Weak);
        }

        public double Progress
        {
            get { return _progress; }
            private set { this.SetProperty(ref _progress, value); }
        }

        public UserCommand CompleteReviewUserCommand
        {
            get { return _completeReviewUserCommand; }
            set { this.SetProperty(ref _completeReviewUserCommand, value); }
        }

        public string Header
        {
            get { return _header; }
            set { this.SetProperty(ref _header, value); }
        }

        public string ReviewTitle
        {
            get { return _reviewTitle; }
            set { this.SetProperty(ref _reviewTitle, value); }
        }

        public string Subheader
        {
            get { return _subheader; }
            set { this.SetProperty(ref _subheader, value); }
        }

        public bool ShowReviewLanding
        {
            get { return _showReviewLanding; }
            set { this.SetProperty(ref _showReviewLanding, value); }
        }

        public string ReviewLandingHeader
        {
            get { return _reviewLandingHeader; }
            set { this.SetProperty(ref _reviewLandingHeader, value); }
        }

        public string ReviewLandingDetail
        {
            get { return _reviewLandingDetail; }
            set { this.SetProperty(ref _reviewLandingDetail, value); }
        }

        public MvxObservableCollection<Core.ViewModels.Table.RowViewModel> ReviewItems
        {
            get { return _reviewItems; }
            private set { this.SetProperty(ref _reviewItems, value); }
        }

        /// <summary>
        /// Removes every row from reviewItemIndex to the end; with 5 rows and index 2, rows 2, 3
        /// and 4 go and 2 remain. An index at or past Count removes nothing.
        /// CompleteReviewUserCommand must already be set, because it is hidden here in every case.
        /// </summary>
        protected virtual void ClearReview(int reviewItemIndex)
        {
            // Removing at the same index each pass works because later rows shift down into it.
            while (ReviewItems.Count > reviewItemIndex)
            {
                ReviewItems.RemoveAt(reviewItemIndex);
            }

            CompleteReviewUserCommand.Hidden = true;
        }

        /// <summary>
        /// Finalizing makes the complete-review command visible again, reversing what ClearReview
        /// does, and then hands control to Resume.
        /// </summary>
        protected virtual void OnFinalizeMessage(FinalizeWorkflowMessage message)
        {
            CompleteReviewUserCommand.Hidden = false;
            Resume();
        }

        protected virtual void OnClearReview(ClearReviewMessage message)
        {
            ClearReview(message.Row);
        }

        /// <summary>
        /// Extra tokens are disposed first, then the three constructor subscriptions are
        /// unsubscribed by message type.
        /// </summary>
        public override void Dispose()
        {
            if (Subscriptions != null)
            {
                foreach (var token in Subscriptions)
                {
                    token.Dispose();
                }
            }

            Messenger.Unsubscribe<Core.Messages.ProgressMessage>(_progressMessageSubscriptionToken);
            Messenger.Unsubscribe<ClearReviewMessage>(_clearReviewMessageSubscriptionToken);
            Messenger.Unsubscribe<FinalizeWorkflowMessage>(_finalizeMessageSubscriptionToken);
        }

        /// <summary>
        /// Releases the extra tokens and the progress and finalize tokens before delegating the
        /// close to the base class.
        /// </summary>
        protected bool Close(MvvmCross.Core.ViewModels.IMvxViewModel viewModel)
        {
            if (Subscriptions != null)
            {
                foreach (var token in Subscriptions)
                {
                    token.Dispose();
                }
            }

            _progressMessageSubscriptionToken.Dispose();
            _finalizeMessageSubscriptionToken.Dispose();

            return base.Close(viewModel);
        }

        /// <summary>
        /// Replaces the first row matching where at the same index, so its position is kept. If
        /// none matches, newItem goes before the first row matching precedingElement, or at the end
        /// if there is no such row or no predicate. For example, with rows [A, C], no match and
        /// precedingElement selecting C, the result is [A, new, C].
        /// </summary>
        protected virtual void AddOrUpdateReviewItem(Core.ViewModels.Table.RowViewModel newItem, Func<Core.ViewModels.Table.RowViewModel, bool> where, Func<Core.ViewModels.Table.RowViewModel, bool> precedingElement = null)
        {
            var existingItem = ReviewItems.Select((item, index) => new { Index = index, Item = item })
                .FirstOrDefault(entry => where(entry.Item));

            if (existingItem != null)
            {
                ReviewItems[existingItem.Index] = newItem;
                return;
            }

            if (precedingElement != null)
            {
                var insertBefore = ReviewItems.Select((item, index) => new { Index = index, Item = item })
                    .FirstOrDefault(entry => precedingElement(entry.Item));

                if (insertBefore != null)
                {
                    ReviewItems.Insert(insertBefore.Index, newItem);
                    return;
                }
            }

            ReviewItems.Add(newItem);
        }

        /// <summary>
        /// Matches rows by exact runtime type, so a row whose type derives from newItem's type is
        /// not replaced. A null precedingType means the new row is appended when there is no match.
        /// </summary>
        protected virtual void AddOrUpdateReviewItem(Core.ViewModels.Table.RowViewModel newItem, Type precedingType = null)
        {
            Func<Core.ViewModels.Table.RowViewModel, bool> precedingElement = null;

            if (precedingType != null)
            {
                precedingElement = (item) => item.GetType() == precedingType;
            }

            AddOrUpdateReviewItem(newItem, (item) => item.GetType() == newItem.GetType(), precedingElement);
        }

        /// <summary>
        /// Finds the first row satisfying condition and clears it together with all rows after it.
        /// Returns false, and changes nothing, when no row matches.
        /// </summary>
        protected virtual bool ClearReviewWhere(Func<Core.ViewModels.Table.RowViewModel, bool> condition)
        {
            var resultRow = ReviewItems.Select((item, index) => new { Index = index, Item = item })
                .FirstOrDefault(entry => condition(entry.Item));

            if (resultRow != null)
            {
                ClearReview(resultRow.Index);
            }

            return resultRow != null;
        }

        /// <summary>
        /// Uses an exact runtime type comparison, so rows of derived types do not match.
        /// </summary>
        protected virtual bool ClearReviewWhere(Type type)
        {
            return ClearReviewWhere(item => item.GetType() == type);
        }
    }
}
