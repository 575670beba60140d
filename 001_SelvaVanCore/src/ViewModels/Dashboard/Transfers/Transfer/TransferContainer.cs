/*
 * Holds the state of one transfer in progress, shared by the workflow steps through the static
 * Current. Create makes a fresh container and returns a token for it, while Current refers to it
 * only weakly. Most setters store the value and then publish a ReviewTransferViewModel message so
 * the review screen follows along; ToSubAccountID, DateInfo and MaxTransferAmount publish nothing.
 * WithdrawDate derives PostDate from DateInfo, so DateInfo must be set first, and
 * MaxTransferAmount reads FromAccount.
 */
using System;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API.Transfer;
using SelvaVan.Core.Models.API.Transfer.Accounts;
using SelvaVan.Core.Models.API.Transfer.TransferDates;
using SelvaVan.Core.Services;
using Conditions;

namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer
{
    public class TransferContainer : WorkflowContainer
    {
        /// <summary>
        /// Weak, so a container nothing else references can be collected; readers of Current should
        /// expect null.
        /// </summary>
        private static WeakReference<TransferContainer> _transferContainer;

        public static WorkflowContainerToken Create()
        {
            var _ = Current;

            var container = new TransferContainer();
            // Replaces any earlier container, which is no longer reachable through Current
            // afterward.
            Current = container;

            return WorkflowContainerToken.For(container);
        }

        private TransferContainer()
        {
            // Initial maximum, kept until MaxTransferAmount is assigned.
            _maxTransferAmount = new decimal(-1, -1, -1, false, (byte) 0);
        }

        public static TransferContainer Current
        {
            get
            {
                // Null until Create has been called at least once.
                if(_transferContainer == null)
                    return null;

                return _transferContainer.Get();
            }

            private set { _transferContainer = new WeakReference<TransferContainer>(value); }
        }

        private TransferAccountInfo _fromAccount;
        public TransferAccountInfo FromAccount
        {
            get { return _fromAccount; }
            set
            {
                _fromAccount = value;
                // Publishes on every assignment, including null or an unchanged account, since no
                // equality check is made.
                Messenger.Publish(new ReviewTransferViewModel.FromTransferAccountMessage(this, value));
            }
        }

        private TransferAccountInfo _toAccount;
        public TransferAccountInfo ToAccount
        {
            get { return _toAccount; }
            set
            {
                _toAccount = value;
                Messenger.Publish(new ReviewTransferViewModel.ToTransferAccountMessage(this, value));
            }
        }

        private string _toSubAccountId;
        public string ToSubAccountID
        {
            get { return _toSubAccountId; }
            set { _toSubAccountId = value; }
        }

        private decimal _transferAmount;
        public decimal TransferAmount
        {
            get { return _transferAmount; }
            set
            {
                _transferAmount = value;
                Messenger.Publish(new ReviewTransferViewModel.TransferAmountMessage(this, value));
            }
        }

        private DateTime _withdrawDate;
        public DateTime WithdrawDate
        {
            get { return _withdrawDate; }
            set
            {
                _withdrawDate = value;
                // With DateInfo still null, the withdraw date is stored but PostDate keeps its old
                // value and no message is sent.
                if (DateInfo != null)
                {
                    // The post date is always derived here from the date rules; it has no public
                    // setter.
                    PostDate = DateInfo.CalculatePostDate(value);
                    Messenger.Publish(new ReviewTransferViewModel.WithdrawDateTransferMessage(this, WithdrawDate, PostDate));
                }
            }
        }

        private DateTime _postDate;
        public DateTime PostDate
        {
            get { return _postDate; }
            private set { _postDate = value; }
        }

        private decimal _maxTransferAmount;
        public decimal MaxTransferAmount
        {
            get
            {
                // A line of credit (a loan account drawn from) is limited only by the set maximum;
                // other account types are also capped by their balance. Throws if FromAccount is
                // null.
                if(FromAccount.AccountType == TransferAccountType.LoanAccount)
                    return _maxTransferAmount;

                // Example: with a set maximum of 5000 and a balance of 1200, a non-loan account
                // allows 1200, whereas a loan account allows 5000.
                return Math.Min(_maxTransferAmount, FromAccount.Balance);
            }
            set { _maxTransferAmount = value; }
        }

        private TransferDateInfo _dateInfo;
        public TransferDateInfo DateInfo
        {
            get { return _dateInfo; }
            set { _dateInfo = value; }
        }

        public enum ApplyToYearType
        {
            ThisYear,
            LastYear
        }

        private ApplyToYearType _applyToYear;
        /// <summary>
        /// Setting this always publishes, so the review screen shows the chosen year even when it
        /// equals the default ThisYear.
        /// </summary>
        public ApplyToYearType ApplyToYear
        {
            get { return _applyToYear; }
            set
            {
                _applyToYear = value;
                Messenger.Publish(new ReviewTransferViewModel.ApplyToYearMessage(this, value));
            }
        }

        private string _memo;
        public string Memo
        {
            get { return _memo; }
            set
            {
                _memo = value;
                Messenger.Publish(new ReviewTransferViewModel.TransferMemoMessage(this, value));
            }
        }
    }
}
