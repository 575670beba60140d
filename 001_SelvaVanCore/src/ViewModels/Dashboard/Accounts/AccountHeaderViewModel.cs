/*
 * Holds the text and state shown in an account's header on the dashboard accounts screen, as
 * bindable properties that raise change notifications through SetProperty. All values are set once
 * in the constructor, and the view binds to them. A New account gets a fixed localized description
 * in place of the caller's heading values.
 */
using SelvaVan.Core.Services;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    public class AccountHeaderViewModel : MvxViewModel
    {
        #region Var Declarations

        /// <summary>
        /// Starts false, but the constructor sets it to true, so every constructed header is
        /// visible until a binding or caller hides it.
        /// </summary>
        private bool _isVisible = false;
        public bool Visible
        {
            get { return _isVisible; }
            set { SetProperty(ref _isVisible, value); }
        }

        private string _title;
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        private string _primaryAccountHolder;
        public string PrimaryAccountHolder
        {
            get { return _primaryAccountHolder; }
            set { SetProperty(ref _primaryAccountHolder, value); }
        }

        private string _heading;
        public string Heading
        {
            get { return _heading; }
            set { SetProperty(ref _heading, value); }
        }

        private string _headingDescription;
        public string HeadingDescription
        {
            get { return _headingDescription; }
            set { SetProperty(ref _headingDescription, value); }
        }

        private string _subHeading;
        public string SubHeading
        {
            get { return _subHeading; }
            set { SetProperty(ref _subHeading, value); }
        }

        private AccountState _state;
        public AccountState State
        {
            get { return _state; }
            set { SetProperty(ref _state, value); }
        }

        #endregion        

        /// <summary>
        /// Every argument is optional, so omitted text arrives as an empty string rather than null,
        /// and state defaults to Share.
        /// </summary>
        public AccountHeaderViewModel(string title ="", string heading = "", string headingDescription = "", string subheading = "", string primaryAccountHolder = "", AccountState state = AccountState.Share)
        {
            Visible = true;

            Title = title;

            PrimaryAccountHolder = primaryAccountHolder;

            // For a New account, heading, subheading and headingDescription are ignored, Heading
            // and SubHeading stay null, and State is never assigned, so it keeps the field's
            // default value rather than New. For example, state Share with heading "Savings" sets
            // all four properties from the arguments.
            if (state != AccountState.New)
            {
                Heading = heading;
                SubHeading = subheading;
                State = state;
                HeadingDescription = headingDescription;
            }
            else
            {
                HeadingDescription = "New account created.".LocalizedString();
            }
        }
    }
}
