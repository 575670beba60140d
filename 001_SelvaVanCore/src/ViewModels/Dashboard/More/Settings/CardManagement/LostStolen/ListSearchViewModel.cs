/*
 * Filters the values of a string dictionary against typed text and lists the matches as selectable
 * rows for a lost/stolen card step. Setting Value decides whether the step can complete, then
 * calls UpdateQuery, which rebuilds Options and picks a State. Selecting a row also allows
 * completion. DoNext copies the selected row's Name and Value into Value and CodeValue, and that
 * assignment runs the query again.
 */
using System;
using System.Threading.Tasks;
using SelvaVan.Core.Services;
using SelvaVan.Core.Utilities;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Core.Extensions;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen
{
    public class ListSearchViewModel : LostStolenWorkflowViewModel, IListSearchViewModel<NameValueRowViewModel>
    {
        #region - Properties -

        public enum ListSearchViewState
        {
            DEFAULT,
            RESULTS,
            EMPTY
        }

        ListSearchViewState _ListSearchViewState;
        public ListSearchViewState State
        {
            get { return _ListSearchViewState; }
            set { SetProperty(ref _ListSearchViewState, value); }
        }

        /// <summary>
        /// Each UpdateQuery cancels the previous source and replaces it; Dispose cancels the
        /// current one.
        /// </summary>
        private CancellationTokenSource _SearchCancellationSource = new CancellationTokenSource();

        /// <summary>
        /// Only the dictionary values are matched against input. Each matching value becomes a
        /// row's first argument and its key the second.
        /// </summary>
        protected Dictionary<string, string> SearchValues = new Dictionary<string, string>();

        ObservableCollection<NameValueRowViewModel> _Options = new ObservableCollection<NameValueRowViewModel>();
        public ObservableCollection<NameValueRowViewModel> Options
        {
            get { return _Options; }
            set { SetProperty(ref _Options, value); }
        }

        public string NoResultsText
        {
            get { return StringServices.LocalizedString("NO_RESULTS"); }
        }

        public string Hint
        {
            get { return ""; }
        }

        string _Value;
        public string Value
        {
            get { return _Value; }
            set
            {
                SetProperty(ref _Value, value);
                RaisePropertyChanged(() => Value);
                // Needs an exact, case-sensitive match on a dictionary value: with values
                // {"Visa"}, typing "visa" lists the row but leaves completion disabled.
                CompleteUserCommand.Enabled = SearchValues.ContainsValue(value);
                // The returned task is not awaited; the query runs synchronously inside this
                // setter.
                UpdateQuery();
            }
        }

        string _Code;
        public string CodeValue
        {
            get { return _Code; }
            set
            {
                SetProperty(ref _Code, value);
            }
        }


        bool _IsLoading;
        public bool IsLoading
        {
            get
            {
                return _IsLoading;
            }
            set
            {
                SetProperty(ref _IsLoading, value);
            }
        }

        public Task UpdateQuery()
        {
            _SearchCancellationSource?.Cancel();
            _SearchCancellationSource = new CancellationTokenSource();
            var searchToken = _SearchCancellationSource.Token;

            // Starts from DEFAULT so a stale RESULTS or EMPTY never survives a new query.
            State = ListSearchViewState.DEFAULT;

            ClearQuery();

            foreach (KeyValuePair<string, string> keypair in SearchValues)
            {
                if (searchToken.IsCancellationRequested)
                    return Task.FromResult(false);

                // A null or empty Value adds no rows, so clearing the text empties the list.
                if (!string.IsNullOrEmpty(Value))
                {
                    // The prefix test ignores case under the current culture, but the equality
                    // check below is ordinal and case-sensitive. For example, "Vi" lists "Visa"
                    // unselected, "Visa" lists it selected, and "visa" lists it unselected.
                    if (keypair.Value.StartsWith(Value, StringComparison.CurrentCultureIgnoreCase))
                    {
                        if (keypair.Value.Equals(Value))
                        {
                            var selected = new NameValueRowViewModel(keypair.Value, keypair.Key, true);
                            selected.Selected = true;
                            Options.Add(selected);
                        }
                        else
                        {
                            Options.Add(new NameValueRowViewModel(keypair.Value, keypair.Key, true));
                        }

                        RaisePropertyChanged(() => Options);
                    }
                }
            }

            // With values {"Visa"}, text "Vi" gives RESULTS, "Mc" gives EMPTY, and empty text or
            // an empty dictionary gives DEFAULT.
            if (Options.Count > 0)
            {
                State = ListSearchViewState.RESULTS;
            }

            else if (SearchValues.Count == 0)
            {
                State = ListSearchViewState.DEFAULT;
            }
            else if (string.IsNullOrEmpty(Value))
            {
                State = ListSearchViewState.DEFAULT;
            }
            else if (!string.IsNullOrEmpty(Value))
            {
                State = ListSearchViewState.EMPTY;
            }

            RaisePropertyChanged(() => State);

            return Task.FromResult(true);
        }

        public void ClearQuery()
        {
            Options.Clear();

            RaisePropertyChanged(() => Options);
        }

        public ICommand CellSelectedCommand
        {
            get
            {
                // A new command wrapping HandleSelection is created on each read.
                return new MvxCommand<NameValueRowViewModel>(HandleSelection);
            }
        }

        protected virtual void HandleSelection(NameValueRowViewModel vm)
        {
            // Clearing every selection first keeps at most one row selected.
            Options.DeselectAll();

            Options.SelectItem(vm);

            // Completion is enabled even if the typed text does not match exactly.
            CompleteUserCommand.Enabled = true;
        }

        protected override Task DoNext()
        {
            // This expects a selected row. Assigning Value rebuilds Options, and the row whose
            // name equals it comes back selected.
            var selectedItem = Options.GetSelectedItem();
            Value = selectedItem.Name;
            CodeValue = selectedItem.Value;
            return Task.CompletedTask;
        }

        public override void Dispose()
        {
            // Cancels any pending query before the base class disposes.
            _SearchCancellationSource?.Cancel();

            base.Dispose();
        }
        #endregion
    }
}
