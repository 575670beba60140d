/*
 * Hosts the account detail screens and keeps one AccountState that those screens can read or
 * change through IAccountStateContainer. Assigning State stores the value, repaints the window
 * background to match it and then raises AccountStateChanged so listeners can react to the new
 * state.
 */
using System;

using Android.App;
using Android.Content.PM;

using SelvaVan.Core.ViewModels;
using SelvaVan.Droid.Extensions;
using SelvaVan.Core.ViewModels.Dashboard.Accounts;

namespace SelvaVan.Droid.Activities.Dashboard.Accounts
{
    [Activity(
        Name = "selvavan.droid.activities.dashboard.accounts.AccountDetailContainerActivity",
		Theme = "@style/TransparentStatusBar",
		ScreenOrientation = ScreenOrientation.Behind,
		LaunchMode = LaunchMode.SingleTop
	)]
	public class AccountDetailContainerActivity : AldevoActivity< AccountDetailContainerViewModel >, IAccountStateContainer
	{
        /// <summary>
        /// Starts as Regular, but no background is applied until State is first assigned, because
        /// this initializer does not call SetAccountState.
        /// </summary>
        AccountState _state = AccountState.Regular;

        public AccountState State
        {
            get { return _state; }
            // Every assignment repaints and raises the event, even when the value is unchanged.
            set { SetAccountState(value); }
        }

        public event Action<AccountState> AccountStateChanged;

        void SetAccountState(AccountState state)
        {
            _state = state;

            // Blue is the fallback, so any state without a case below keeps the blue gradient.
            int drawableId = Resource.Drawable.gradient_blue_menu;
            
            switch(_state)
            {
                case AccountState.Regular:
                    drawableId = Resource.Drawable.gradient_blue_menu;
                    break;
                case AccountState.PositivePay:
                    drawableId = Resource.Drawable.gradient_blue_menu;
                    break;
                case AccountState.LockCard:
                    drawableId = Resource.Drawable.gradient_gray_menu;
                    break;
            }

            this.SetWindowBackgroundDrawable(drawableId);

            // Raised only after the background has changed; with no subscribers the
            // null-conditional call does nothing.
            AccountStateChanged?.Invoke(state);
        }

        protected override int LayoutResource => Resource.Layout.activity_account_detail_container;
    }

    /// <summary>
    /// Empty view model whose only role is to satisfy the activity's generic type argument.
    /// </summary>
    public class AccountDetailContainerViewModel : BaseViewModel { }
}
