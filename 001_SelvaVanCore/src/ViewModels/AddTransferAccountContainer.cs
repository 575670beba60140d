/*
 * Holds the fields a user enters while adding a transfer account and announces each change through
 * Messenger. Create builds the instance, records it as Current through a weak reference and
 * returns a workflow token. Every setter stores its value before publishing, so listeners that
 * read the property see the new value. Routing number and institution name are only published
 * together, once both are set.
 */
using System;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models;
using static SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount.ReviewAddTransferViewModel;

namespace SelvaVan.Core.ViewModels
{
    public class AddTransferAccountContainer : WorkflowContainer
    {
        /// <summary>
        /// This is weak, so Current does not by itself keep a finished container alive, and each
        /// Create call replaces it.
        /// </summary>
        private static WeakReference<AddTransferAccountContainer> currentReference;

        private AccountType accountType;
        private string accountNumber;
        private string routingNumber;
        private string institutionName;
        private string nickname;
        private string membershipAccountNumber;
        private string lastName;

        public static WorkflowContainerToken Create()
        {
            var container = new AddTransferAccountContainer();
            // Current is set before the token is returned, so code reached through the token can
            // find this instance via Current.
            Current = container;
            return WorkflowContainerToken.For(container);
        }

        /// <summary>
        /// The constructor is private, so instances come only from Create, which keeps Current in
        /// step.
        /// </summary>
        private AddTransferAccountContainer()
        {
        }

        public static AddTransferAccountContainer Current
        {
            // This returns null until Create has run once.
            get { return currentReference == null ? null : currentReference.Get<AddTransferAccountContainer>(); }
            private set { currentReference = new WeakReference<AddTransferAccountContainer>(value); }
        }

        public AccountType AccountType
        {
            get { return accountType; }
            set
            {
                accountType = value;
                // A message is published on every assignment, even when the value is unchanged.
                Messenger.Publish(new AccountTypeMessage(this, value));
            }
        }

        public string AccountNumber
        {
            get { return accountNumber; }
            set
            {
                accountNumber = value;
                Messenger.Publish(new AccountNumberMessage(this, value));
            }
        }

        public string RoutingNumber
        {
            get { return routingNumber; }
            set
            {
                routingNumber = value;
                // Nothing is sent until there is an institution name: setting RoutingNumber first
                // publishes nothing, and setting InstitutionName afterwards publishes one message
                // carrying both.
                if (InstitutionName != null)
                    Messenger.Publish(new RoutingNumberMessage(this, new RoutingNumberMessagePayload {RoutingNumber = value,
                                                          InstitutionName = InstitutionName}));
            }
        }

        public string InstitutionName
        {
            get { return institutionName; }
            set
            {
                institutionName = value;
                // This mirrors the check in RoutingNumber, so whichever of the two is set second
                // sends the combined payload.
                if (RoutingNumber != null)
                    Messenger.Publish(new RoutingNumberMessage(this, new RoutingNumberMessagePayload {RoutingNumber = RoutingNumber,
                                                          InstitutionName = value}));
            }
        }

        public string Nickname
        {
            get { return nickname; }
            set
            {
                nickname = value;
                Messenger.Publish(new NicknameMessage(this, value));
            }
        }

        public string MembershipAccountNumber
        {
            get { return membershipAccountNumber; }
            set
            {
                membershipAccountNumber = value;
                Messenger.Publish(new MembershipAccountNumberMessage(this, value));
            }
        }

        public string LastName
        {
            get { return lastName; }
            set
            {
                lastName = value;
                Messenger.Publish(new LastNameMessage(this, value));
            }
        }
    }
}
