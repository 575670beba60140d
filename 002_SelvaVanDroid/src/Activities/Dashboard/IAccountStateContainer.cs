/*
 * Holds an AccountState that callers can read and replace, plus an event that carries an account
 * state to subscribers.
 */
using System;

using SelvaVan.Core.ViewModels.Dashboard.Accounts;

namespace SelvaVan.Droid.Activities.Dashboard
{
    public interface IAccountStateContainer
    {
        AccountState State { get; set; }

        event Action<AccountState> AccountStateChanged;
    }
}
