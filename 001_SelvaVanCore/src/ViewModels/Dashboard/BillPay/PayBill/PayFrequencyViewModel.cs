/*
 * Lets the user pick a payment frequency from those in the shared PaymentContainer. The
 * constructor builds one option per available frequency and marks the one matching the container's
 * current frequency. Tapping a cell goes through HandlSelection, which moves the single selected
 * flag. The complete command writes the chosen frequency back to the container and closes the
 * view.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using SelvaVan.Core.Messages;
using SelvaVan.Core.Models.API.BillPay.PaymentFrequency;
using SelvaVan.Core.Services;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.PayBill
{
    [Analytics("Bill Pay - Frequency", "Bill Pay")]
    public class PayFrequencyViewModel : LoadableViewModel, IFormViewModel, IMultipleChoiceViewModel<AccountFrequencyOptionViewModel>
    {
        AccountFrequencyOptionViewModel _selected;
        ObservableCollection<AccountFrequencyOptionViewModel> _options;
        string _header;
        string _subheader;
        AsyncUserCommand _completeCommand;

        public override string HelpKey
        {
            get
            {
                return "help_payment_frequency";
            }
        }

        public PayFrequencyViewModel()
        {
            Title = StringServices.LocalizedString("pay_frequency_title");

            Options = new ObservableCollection<AccountFrequencyOptionViewModel>();

            // This placeholder keeps _selected non-null when no available frequency matches the
            // current one. In that case HandlSelection clears the flag on an option that is not in
            // the list, and DoUpdateFrequncy writes the current frequency back unchanged.
            _selected = new AccountFrequencyOptionViewModel() { Frequency = PaymentContainer.Current.CurrentFrequency };

            Subheader = StringServices.LocalizedString("pay_frequency_subheader");
            CompleteUserCommand = new AsyncUserCommand(DoUpdateFrequncy, StringServices.LocalizedString("contact_edit_update"), true, false);

            Header = StringServices.LocalizedString("pay_frequency_header");
            foreach (var f in PaymentContainer.Current.AvailableFrequencies)
            {
                // Only the option matching CurrentFrequency starts selected. If several match, the
                // last one becomes _selected, but each of them keeps Selected set to true.
                bool selected = f == PaymentContainer.Current.CurrentFrequency;

                var option = new AccountFrequencyOptionViewModel { Frequency = f, Selected = selected };

                if (selected)
                {
                    _selected = option;
                }

                // Options with the default ID go to the front of the list. If more than one has
                // that ID, the last one inserted ends up first.
                if (f.Id.Equals(PaymentFrequency.DefaultID))
                {
                    Options.Insert(0, option);
                }
                else
                {
                    Options.Add(option);
                }
            }
        }

        public async Task DoUpdateFrequncy()
        {
            // The selection is copied into the shared container before Close, so the previous
            // screen can read the new frequency.
            PaymentContainer.Current.CurrentFrequency = _selected.Frequency;
            await Close();
        }

        public void HandlSelection(AccountFrequencyOptionViewModel frequency)
        {
            // The old option is cleared before the new one is flagged, so at most one option built
            // here shows as selected at a time.
            _selected.Selected = false;
            _selected = frequency;
            _selected.Selected = true;
        }

        #region UI Props

        public ICommand CellSelectedCommand
        {
            get
            {
                // Each read of this property builds a new command instance that wraps
                // HandlSelection.
                return new MvxCommand<AccountFrequencyOptionViewModel>(HandlSelection);
            }
        }

        public ObservableCollection<AccountFrequencyOptionViewModel> Options
        {
            get
            {
                return _options;
            }
            set
            {
                // Assigning a new collection here raises no property-change notification. Views
                // only see changes made inside the existing ObservableCollection.
                _options = value;
            }
        }

        public string Header
        {
            get
            {
                return _header;
            }
            set
            {
                SetProperty(ref _header, value, "Header");
            }
        }

        public string Subheader
        {
            get
            {
                return _subheader;
            }
            set
            {
                SetProperty(ref _subheader, value, "Subheader");
            }
        }

        public AsyncUserCommand CompleteUserCommand
        {
            get
            {
                return _completeCommand;
            }
            set
            {
                SetProperty(ref _completeCommand, value, "CompleteUserCommand");
            }
        }

        #endregion

    }
}
