/*
 * Holds the choices of one mobile deposit: the target account, the amount, both check images and
 * their warnings. Each change to the account, the amount or an image is announced to the review
 * screen through the messenger. Create starts a new deposit by making a fresh container, making it
 * Current and returning a token for it; each later call replaces the previous Current. The static
 * field keeps only a weak reference, so it does not by itself keep the container alive.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.Deposit
{
    using System;
    using MvvmCross.Plugins.Messenger;
    using SelvaVan.Core.Models.API.Account;
    using SelvaVan.Core.Extensions;

    public class DepositContainer : WorkflowContainer
    {
        #region Create and enforced singleton

        static WeakReference<DepositContainer> instance;

        public static WorkflowContainerToken Create()
        {
            DepositContainer container = null;
                container = new DepositContainer();
                Current = container;

            return WorkflowContainerToken.For(container);
        }

        private DepositContainer()
        {
        }

        public static DepositContainer Current
        {
            get { return instance == null ? null : instance.Get(); }
            private set { instance = new WeakReference<DepositContainer>(value); }
        }
        #endregion
        
        public ShareInfo ToAccount
        {
            get { return this.toAccount; }
            set
            {
                this.toAccount = value;
                // This publishes even when the same account is set again, since no equality check
                // guards the message.
                this.Messenger.Publish(new ReviewDepositViewModel.ToDepositAccountMessage(this, value));
            }
        }
        ShareInfo toAccount;

        public decimal DepositAmount
        {
            get { return this.depositAmount; }
            set
            {
                this.depositAmount = value;
                // Every set publishes the amount, including zero and repeats of the same value.
                this.Messenger.Publish(new ReviewDepositViewModel.DepositAmountMessage(this, value));
            }
        }
        decimal depositAmount;
        
        public byte[] FrontImage
        {
            get { return this.frontImage; }
            set
            {
                this.frontImage = value;
                // The field is stored first, and then the bytes are sent as a Base64 string. A
                // null array makes Convert.ToBase64String throw after the field has already
                // changed.
                this.Messenger.Publish(new ReviewDepositViewModel.DepositFrontImageMessage(this, Convert.ToBase64String(value)));
            }
        }
        byte[] frontImage;
        /// <summary>
        /// The warning fields are plain and publish nothing when set.
        /// </summary>
        public string FrontWarnings;

        public byte[] BackImage
        {
            get { return this.backImage; }
            set
            {
                this.backImage = value;
                this.Messenger.Publish(new ReviewDepositViewModel.DepositBackImageMessage(this, Convert.ToBase64String(value)));
            }
        }
        byte[] backImage;
        public string BackWarnings;

        public string SSOKey
        {
            get { return this.ssoKey; }
            // Unlike the other properties, the key is stored without sending any message.
            set { this.ssoKey = value; }
        }
        string ssoKey;

        /// <summary>
        /// True once both parts chosen before scanning, the amount and the account, are set.
        /// </summary>
        public bool IsMakeDepositComplete => DepositAmount != decimal.Zero && ToAccount != null;

        /// <summary>
        /// The deposit-to step starts at the progress the amount step reaches once an amount is
        /// entered.
        /// </summary>
        public WorkflowStep DepositTo { get; } = new WorkflowStep(39);

        /// <summary>
        /// Progress shown while a step of the deposit workflow is open.
        /// </summary>
        public class WorkflowStep
        {
            public WorkflowStep(double progress)
            {
                Progress = progress;
            }

            public double Progress { get; }
        }
    }
}
