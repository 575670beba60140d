/*
 * Loads the help content from the configuration service and shows it as searchable
 * question-and-answer sections, navigating to a detail view when a question is tapped and to
 * message composition for customer support. Prepare stores the optional help key and close
 * command, then Initialize builds the sections: any section whose key matches the help key is
 * pinned first and the others are sorted by name. HelpQASections holds the full list and
 * QuerySections the filtered view, rebuilt from it on each QueryString change. Search queries are
 * reported to analytics only after two seconds without a further change, and Dispose cancels both
 * pending operations.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

using MvvmCross.Core.ViewModels;

using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API.Help;
using SelvaVan.Core.Services;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Table;

namespace SelvaVan.Core.ViewModels.Help
{
    [Analytics("Help Center", "Help Center")]
    public class HelpLandingViewModel : LoadableViewModel, 
        IMvxViewModel<HelpLandingViewParameters>
    {
        readonly Services.API.Configuration.IConfigurationService _configService;

        CancellationTokenSource _moreCancelTokenSource;

        public IMvxAsyncCommand CloseCommand { get; private set; }

        // For selecting a specific help Key on entry.
        string _helpKey = "";
        public enum State
        {
            LoadingHelp,
            CompletedLoading,
            ErrorLoading
        }

        State _state = State.LoadingHelp;
        public State LoadingState 
		{ 
			get { return _state; } 
			set { SetProperty(ref _state, value); }
		}

        ObservableCollection<SectionViewModel<QAViewModel>> _helpQASections = new ObservableCollection<SectionViewModel<QAViewModel>>();
        public ObservableCollection<SectionViewModel<QAViewModel>> HelpQASections 
		{ 
			get { return _helpQASections; }
			set { SetProperty(ref _helpQASections, value); }
		}

		ObservableCollection<SectionViewModel<QAViewModel>> _querySections;
        public ObservableCollection<SectionViewModel<QAViewModel>> QuerySections
        {
            get { return _querySections; }
            set { SetProperty(ref _querySections, value); }
        }

        AsyncUserCommand _compressCommand = AsyncUserCommand.Default;
        public AsyncUserCommand SendSupportMessageCommand
        {
			get { return _compressCommand; }
			set { SetProperty(ref _compressCommand, value); }
        }

        public ICommand HelpSelectedCommand { get { return new MvxAsyncCommand<QAViewModel>(DoHelpSelected); } }

        string _queryString;
        public string QueryString
        {
            get { return _queryString; }
            set
            {
                SetProperty(ref _queryString, value);
                UpdateQuery();
            }
        }

        UserCommand _clearCommand = UserCommand.Default;
        public UserCommand ClearSearchUserCommand
        {
			get { return _clearCommand; }
			set { SetProperty(ref _clearCommand, value); }
        }
        void DoClearSearch ()
        {
            QueryString = "";
            UpdateQuery();
        }

        public string SearchPlaceholder { get { return StringServices.LocalizedString ("Help.Search.Placeholder"); } }

        public HelpLandingViewModel(Services.API.Configuration.IConfigurationService configService)
        {
            _configService = configService;
        }

        /// <summary>
        /// Takes the entry parameters; the help key stored here is compared against section keys in
        /// Initialize.
        /// </summary>
        public void Prepare(HelpLandingViewParameters parameter)
        {
            _helpKey = parameter.HelpKey;
            CloseCommand = parameter.CloseCommand;
        }

		public override async Task Initialize()
		{
			await base.Initialize();
			ClearSearchUserCommand = new UserCommand(DoClearSearch);

			// Kept in a field so Dispose can cancel the help request if the view model goes away
			// while it is still running.
			_moreCancelTokenSource = new CancellationTokenSource();
			SendSupportMessageCommand = new AsyncUserCommand(DoSupportMessage, StringServices.LocalizedString ("Help.Service.Customer", true));

			var moreTask = Load.Get()
                              .WithCancellationEnabled(_moreCancelTokenSource.Token)
                              .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
							  .Call(token => _configService.GetHelp(token));
			
			// Set before the await so the heading is in place while the help is still loading.
			Title = StringServices.LocalizedString("Help.Data.Heading");
			var helpResult = await moreTask;

			if (helpResult.IsSuccess)
			{
				LoadingState = State.CompletedLoading;

				SectionViewModel<QAViewModel> specific = null;
				foreach (var info in helpResult.Value.Info)
				{
					// Create Content
					var qas = new List<QAViewModel>();
					// The same text names the section and, trimmed, becomes each question's Title,
					// which is later passed on to the detail view.
					var name = info.Value.SubTitle.Or(info.Value.Title);

					foreach (var qa in info.Value.Questions)
						qas.Add(new QAViewModel(qa) { Title = name.Trim() });

					var section = new SectionViewModel<QAViewModel>(qas, name);

					// The matching section is held back from the alphabetical sort so that it can
					// be placed first afterwards.
					if (string.IsNullOrEmpty(_helpKey) == false && info.Key.Equals(_helpKey))
						specific = section;
					else
					{
						// let's onlly add the non-highlighted one (specific) as part of the alpha sectioning
						HelpQASections.Add (section);
					}
				}

				// Replaces the collection with a copy ordered by trimmed section name, so leading
				// or trailing spaces don't affect the order; the pinned section is then inserted
				// at index 0.
				HelpQASections = new ObservableCollection<SectionViewModel<QAViewModel>> (HelpQASections.OrderBy (section => section.Name.Trim ()));
				if (specific != null)
					HelpQASections.Insert(0, specific);
			}

			else
				LoadingState = State.ErrorLoading;
				
			// Starts the filtered view as a copy of the full list; on a load error both
			// collections are empty.
			QuerySections = new ObservableCollection<SectionViewModel<QAViewModel>>(HelpQASections);
		}

        public async Task DoSupportMessage()
        {
            await _navigationService.Navigate<Dashboard.MessageCenter.Compose.MessageCategorySelectionViewModel> ();
        }

        /// <summary>
        /// Clears the selection in every visible section before marking the tapped row, then opens
        /// the detail with that question and its section title.
        /// </summary>
        public async Task DoHelpSelected (QAViewModel vm)
        {
            foreach (var sec in QuerySections)
                sec.Items.DeselectAll();
            vm.Selected = true;

            await _navigationService.Navigate<HelpDetailViewModel, HelpDetailParameters> (new HelpDetailParameters (vm.Question, vm.Title));
        }

        void UpdateQuery()
        {
            QuerySections.Clear();
            foreach (var section in HelpQASections)
            {
                // A section whose name contains the query is shown whole. For example, the query
                // "pay" keeps every question under "Payments", while a section named "Account" is
                // reduced to just the questions whose text or answer contains "pay". A blank query
                // matches every question, so all sections come back.
                if (string.IsNullOrEmpty(QueryString) == false && section.Name.ToLower().Contains(QueryString.ToLower()))
                {
                    QuerySections.Add(section);
                    continue;
                }

                var finds = section.Items.Where((qa) => MatchQA(qa)).ToList();
                if (finds.Count > 0)
                    QuerySections.Add(new SectionViewModel<QAViewModel>(finds, section.SectionName));
            }
            RaisePropertyChanged(() => QuerySections);

            // Started without waiting on it, so filtering stays immediate and only the analytics
            // report is delayed.
            SelvaVan.Core.Extensions.TaskExtensions.RunConcurrent(DelayTheSearch(QueryString));
        }

        CancellationTokenSource _searchCancelTokenSource = null;
        /// <summary>
        /// Debounces search reporting: each call cancels the previous two-second wait, so only a
        /// query left unchanged for two seconds is sent, and blank or whitespace-only queries are
        /// never sent.
        /// </summary>
        async Task DelayTheSearch(string query)
        {
            try
            {
                _searchCancelTokenSource?.Cancel();
                _searchCancelTokenSource = new CancellationTokenSource();
                await Task.Delay(2000, _searchCancelTokenSource.Token);
                if (string.IsNullOrWhiteSpace(query) == false)
                    _analyticsService.SendEvent(Constants.AnalyticsKeys.HelpCategory, Constants.AnalyticsKeys.SearchHelpCenterAction, query);
            }
            catch (OperationCanceledException){}//eaten
        }

        /// <summary>
        /// Case-insensitive substring match of the query against the question text q and the answer
        /// a; a blank query matches everything.
        /// </summary>
        bool MatchQA(QAViewModel hst)
        {
            if (string.IsNullOrWhiteSpace(QueryString))
                return true;

            var sq = QueryString.ToLower();

            if (hst.Question.q.ToLower().Contains(sq))
                return true;

            if (hst.Question.a.ToLower().Contains(sq))
                return true;

            return false;
        }

        public class QAViewModel : NameValueRowViewModel
        {
            public HelpQuestion Question;
            public string Title;
            /// <summary>
            /// The row is labelled with the question text; Title is filled in separately by
            /// Initialize with the section name.
            /// </summary>
            public QAViewModel(HelpQuestion question) : base(question.q)
            {
                Question = question;
            }
        }

        #region Dispose
        /// <summary>
        /// Cancels the help load and any pending search report, so neither continues after
        /// disposal.
        /// </summary>
        public override void Dispose()
        {
            if (_moreCancelTokenSource != null)
            {
                _moreCancelTokenSource.Cancel();
                _moreCancelTokenSource = null;
            }

            if (_searchCancelTokenSource != null)
            {
                _searchCancelTokenSource.Cancel();
                _searchCancelTokenSource = null;
            }

            base.Dispose();
        }
        #endregion

    }
}
