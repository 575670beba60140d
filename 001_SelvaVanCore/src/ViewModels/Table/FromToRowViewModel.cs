/*
 * Table row view model that holds a from-account and a to-account of generic types and exposes
 * their descriptions and a separate enabled flag for each side for binding. Tapping either side
 * runs a command that calls an Action the caller supplied. Setting an account also raises change
 * for its derived description, so bound labels refresh. The constructor assigns both accounts
 * through their setters before storing the two actions.
 */
using System;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using SelvaVan.Core.Models;

namespace SelvaVan.Core.ViewModels.Table
{
    public class FromToRowViewModel<TFromAccount, TToAccount> : RowViewModel, IFromToRowViewModel where TFromAccount : IFromAccount where TToAccount : IToAccount
    {
        public Action FromAccountSelectedAction;
        private TFromAccount fromAccount;
        public Action ToAccountSelectedAction;
        private TToAccount toAccount;
        private bool toAccountEnabled;
        private bool fromAccountEnabled;

        /// <summary>
        /// Each read builds a new MvxCommand. The action field is read when the command runs, not
        /// when it is built, so replacing FromAccountSelectedAction later takes effect, and a null
        /// action makes the tap do nothing.
        /// </summary>
        public ICommand FromAccountSelected
        {
            get
            {
                return new MvxCommand(() =>
                {
                    if (FromAccountSelectedAction == null)
                    {
                        return;
                    }
                    FromAccountSelectedAction();
                });
            }
        }

        public TFromAccount FromAccount
        {
            get 
            { 
                return fromAccount; 
            }
            set
            { 
                this.SetProperty(ref fromAccount, value, "FromAccount"); 
                // FromAccountDescription is computed and has no setter of its own, so its change
                // is raised by hand here, on every set, whether or not SetProperty saw a new
                // value.
                this.RaisePropertyChanged(() => FromAccountDescription);
            }
        }

        public ICommand ToAccountSelected
        {
            get
            {
                // Works the same way as FromAccountSelected: the current ToAccountSelectedAction
                // is read at run time, and a null action is ignored.
                return new MvxCommand(() =>
                {
                    if (ToAccountSelectedAction == null)
                    {
                        return;
                    }
                    ToAccountSelectedAction();
                });
            }
        }

        public TToAccount ToAccount 
        { 
            get 
            { 
                return toAccount; 
            }
            set
            { 
                this.SetProperty(ref toAccount, value, "ToAccount"); 
                this.RaisePropertyChanged(() => ToAccountDescription);
            } 
        }

        /// <summary>
        /// The accounts go through their setters so that description notifications fire. The two
        /// per-side enabled flags are not set here, so they start false.
        /// </summary>
        public FromToRowViewModel(TFromAccount fromAccount, TToAccount toAccount, Action fromAccountSelected, Action toAccountSelected, bool enabled = true) : base(true, false) 
        {
            FromAccount = fromAccount;
            ToAccount = toAccount;
            Enabled = enabled;
            FromAccountSelectedAction = fromAccountSelected;
            ToAccountSelectedAction = toAccountSelected;
        }

        public string FromAccountDescription
        {
            get
            {
                TFromAccount account = this.FromAccount;
                // If TFromAccount is a value type, this comparison is always false and the
                // description is always read.
                if (account == null)
                {
                    return null;
                }
                return account.FromDescription;
            }
        }

        public string ToAccountDescription
        {
            get
            {
                TToAccount account = this.ToAccount;
                if (account == null)
                {
                    return null;
                }
                return account.ToDescription;
            }
        }

        public bool ToAccountEnabled
        {
            get 
            { 
                return toAccountEnabled; 
            }
            set
            { 
                this.SetProperty(ref toAccountEnabled, value, "ToAccountEnabled"); 
            }
        }

        public bool FromAccountEnabled
        {
            get 
            { 
                return fromAccountEnabled; 
            }
            set
            { 
                this.SetProperty(ref fromAccountEnabled, value, "FromAccountEnabled"); 
            }
        }
    }
}
