/*
 * Runs the step of the new-card workflow where the user picks an account. Accounts are loaded from
 * the card management service into Options, and the chosen one is stored in the shared
 * NewCardContainer.Current. On the next step, the cardholder names for that account's ShareID are
 * loaded into the container, and the view moves to the member step. MvvmCross calls Prepare before
 * Initialize, and Initialize runs the base setup before loading the list.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard;
using System.Threading.Tasks;
using System.Windows.Input;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API.CardManagement.NewCardAccounts;
using SelvaVan.Core.Models.API.CardManagement.NewCardNames;
using SelvaVan.Core.Services.API.CardManagement;
using SelvaVan.Core.Utilities;
using MvvmCross.Core.ViewModels;
using static SelvaVan.Core.Services.StringServices;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.NewCard
{
  /// <summary>
  /// Navigation parameter that carries the card id into Prepare.
  /// </summary>
  public class ChooseNewCardAccountParameters
  {
    public string CardId;

    public ChooseNewCardAccountParameters(string cardId)
    {
      CardId = cardId;
    }
  }

  [Analytics("New Card - Choose Account", "New Card")]
  public class ChooseNewCardAccountViewModel : NewCardWorkflowViewModel, ILoadableViewModel,
    IMultipleChoiceViewModel<AccountInfoViewModel>, IReloadableViewModel,
    IMvxViewModel<ChooseNewCardAccountParameters>
  {
    private readonly ICardManagementService cardService;

    private string cardId;

    private ObservableCollection<AccountInfoViewModel> options = new ObservableCollection<AccountInfoViewModel>();

    private bool isLoading;

    public override string HelpKey { get { return "CreditCard.ChooseAccount"; } }

    public ChooseNewCardAccountViewModel(ICardManagementService cardManagementService)
    {
      cardService = cardManagementService;

      {
        Title = LocalizedString("NEW_CARD_TITLE");
        CancelUserCommand.Hidden = true;
        Header = LocalizedString("NEW_CARD_CHOOSE_ACCOUNT_HEADER");
        Subheader = LocalizedString("NEW_CARD_CHOOSE_ACCOUNT_SUBHEADER");
      }
    }

    /// <summary>
    /// A null parameter would throw here, because CardId is read without a check.
    /// </summary>
    public void Prepare(ChooseNewCardAccountParameters parameter)
    {
      cardId = parameter.CardId;
    }

    public override async Task Initialize()
    {
      await base.Initialize();
      await ReloadViewModel();
    }

    public ObservableCollection<AccountInfoViewModel> Options
    {
      get { return options; }
      set { SetProperty(ref options, value); }
    }

    public bool IsLoading
    {
      get { return isLoading; }
      set { SetProperty(ref isLoading, value); }
    }

    public ICommand CellSelectedCommand
    {
      // A new command is built on each read, so bindings get a fresh instance every time.
      get { return new MvxCommand<AccountInfoViewModel>(OnCellSelected); }
    }

    private void OnCellSelected(AccountInfoViewModel account)
    {
      // DoNext later reads ShareID from this stored account.
      NewCardContainer.Current.Account = account.AccountInfo;

      {
        // Picking any account completes the step, so Complete is enabled and progress goes to 100.
        CompleteUserCommand.Enabled = true;
        Progress = 100;
        // Deselecting first and then marking the tapped row leaves exactly one option selected; in
        // the reverse order the tapped row would be cleared too.
        Options.DeselectAll();

        account.Selected = true;
      }
    }

    protected override async Task DoNext()
    {
      // The cardholders of the chosen account are loaded here for the member step, which lists
      // them from the container.
      var names = await Load.Get().WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
        .Call(cardService.GetNewCardNames, NewCardContainer.Current.Account.ShareID);
      // On failure the view stays on this step and the container's Members list is left as it was.
      if (!names.IsSuccess)
      {
        return;
      }

      // Replaces any earlier Members list, with one row per returned name.
      NewCardContainer.Current.Members = new ObservableCollection<CardHolderRowViewModel>(names.Value.CardHolderNames.Select(name => new CardHolderRowViewModel(name)));
      await NavigateTo<ChooseNewCardMemberViewModel>(HintNext);
    }

    public async Task ReloadViewModel()
    {
      IsLoading = true;

      // Clears the earlier choice, so a stale account can't reach DoNext after a reload.
      NewCardContainer.Current.Account = null;

      var accounts = await Load.Get().WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this)).Call(cardService.GetNewCardAccounts);
      if (accounts.IsSuccess)
      {
        // The list is cleared only after a successful load, so a failed reload keeps the old
        // options on screen.
        Options.Clear();

        foreach (var account in accounts.Value.NewCardAccountList)
        {
          Options.Add(new AccountInfoViewModel(account));
          // Every option starts unselected.
          Options[Options.Count - 1].Selected = false;
        }
      }

      IsLoading = false;
    }
  }
}
