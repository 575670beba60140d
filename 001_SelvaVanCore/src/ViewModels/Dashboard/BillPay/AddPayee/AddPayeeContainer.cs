using SelvaVan.Core.Extensions;
using System;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.AddPayee
{
    /// <summary>
    /// The Workflow context for adding a payee to the user's list.
    /// </summary>
    public class AddPayeeContainer : WorkflowContainer
    {
        /// <summary>
        /// The specific implementation for yielding a new Workflow Token
        /// </summary>
        /// <returns></returns>
        public static WorkflowContainerToken Create()
        {
            // This value is read and then never used, so any previous container is simply replaced
            // and is not released here.
            var current = Current;

            var container = new AddPayeeContainer();

            // Only a weak reference is stored, so the returned token, or some other holder, must
            // keep the container alive; otherwise Current can become null after a garbage
            // collection.
            Current = container;

            return WorkflowContainerToken.For(container);
        }

        /// <summary>
        /// The Workflow Context backing store
        /// </summary>
        private static System.WeakReference<AddPayeeContainer> _currentReference;

        /// <summary>
        /// The currently available Workflow Context for adding a new payee,
        /// or Null if there is no currently available context.
        /// </summary>
        public static AddPayeeContainer Current
        {
            get
            {
                var weakRef = _currentReference;

                if (weakRef == null)
                {
                    return null;
                }

                // Returns null both when nothing has been created yet and when the last container
                // has already been collected.
                return weakRef.Get();
            }

            private set
            {
                // Each assignment allocates a new weak reference. Assigning null stores a
                // reference to null, which the getter also reports as null.
                _currentReference = new System.WeakReference<AddPayeeContainer>(value);
            }
        }

        private string _payeeName;

        /// <summary>
        /// The backing field Implementation of the <see cref="PayeeName"/> property.
        /// Upon assignment, the <see cref="ReviewAddPayeeViewModel.PayeeNameMessage"/>
        /// is also published.
        /// </summary>
        public string PayeeName
        {
            get
            {
                return _payeeName;
            }

            set
            {
                _payeeName = value;
                // A message is published on every assignment, even when the value has not changed
                // or is null, so subscribers may see the same value more than once.
                Messenger.Publish(new ReviewAddPayeeViewModel.PayeeNameMessage(this, value));
            }
        }

        private ReviewAddPayeeViewModel.PayeeAddressMessagePayload _payeeAddress;

        /// <summary>
        /// The backing field Implementation of the <see cref="PayeeAddress"/> property.
        /// Upon assignment, a new <see cref="ReviewAddPayeeViewModel.PayeeAddressMessage"/>
        /// is also published.
        /// </summary>
        public ReviewAddPayeeViewModel.PayeeAddressMessagePayload PayeeAddress
        {
            get
            {
                return _payeeAddress;
            }

            set
            {
                _payeeAddress = value;
                // The payload object is published as it is, so changing its members later does not
                // publish again.
                Messenger.Publish(new ReviewAddPayeeViewModel.PayeeAddressMessage(this, _payeeAddress));
            }
        }

        private string _payeeNameOnAccount;
        /// <summary>
        /// The Backing field implementation of the <see cref="PayeeNameOnAccount"/> property.
        /// Upon assignment, a new <see cref="ReviewAddPayeeViewModel.PayeeNameOnAccountMessage"/>
        /// is also published.
        /// </summary>
        public string PayeeNameOnAccount
        {
            get
            {
                return _payeeNameOnAccount;
            }

            set
            {
                _payeeNameOnAccount = value;
                Messenger.Publish(new ReviewAddPayeeViewModel.PayeeNameOnAccountMessage(this, value));
            }
        }

        private string _accountNumber;
        /// <summary>
        /// The backing field implementation of the <see cref="AccountNumber"/> property.
        /// Upon assignment, a new <see cref="ReviewAddPayeeViewModel.PayeeAccountNumberMessage"/>
        /// is also published.
        /// </summary>
        public string AccountNumber
        {
            get
            {
                return _accountNumber;
            }
            set
            {
                _accountNumber = value;
                Messenger.Publish(new ReviewAddPayeeViewModel.PayeeAccountNumberMessage(this, value));
            }
        }

        private string _phoneNumber;
        /// <summary>
        /// The backing field implementation of the <see cref="PhoneNumber"/> property.
        /// Upon assignment, a new <see cref="ReviewAddPayeeViewModel.PayeePhoneNumberMessage"/>
        /// is also published.
        /// </summary>
        public string PhoneNumber
        {
            get
            {
                return _phoneNumber;
            }

            set
            {
                _phoneNumber = value;
                Messenger.Publish(new ReviewAddPayeeViewModel.PayeePhoneNumberMessage(this, value));
            }
        }

        private string _nickname;
        /// <summary>
        /// The backing field implementation of the <see cref="Nickname"/> property.
        /// Upon assignment, a new <see cref="ReviewAddPayeeViewModel.PayeeNicknameMessage"/>
        /// is also published.
        /// </summary>
        public string Nickname
        {
            get
            {
                return _nickname;
            }
            set
            {
                _nickname = value;
                Messenger.Publish(new ReviewAddPayeeViewModel.PayeeNicknameMessage(this, value));
            }
        }
    }
}
