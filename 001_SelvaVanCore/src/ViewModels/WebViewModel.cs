/*
 * Shows a web page described by WebViewParameters. Prepare copies the page's Url and Title into
 * bindable properties, and CloseCommand asks the navigation service to close this view model.
 */
using System;


using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels
{
    public class WebViewModel : LoadableViewModel, IMvxViewModel<WebViewParameters>
    {
        private string _url;

        public IMvxAsyncCommand CloseCommand
        {
            get; private set;
        }

        public string Url
        {
            get { return _url; }
            set { SetProperty(ref _url, value); }
        }

        public WebViewModel()
        {
            // Turning off concurrent executions keeps repeated taps from starting a second close
            // while the first is still being awaited.
            CloseCommand = new MvxAsyncCommand(
                async () =>
                    {
                        await _navigationService.Close(this);
                    },
                allowConcurrentExecutions: false);
        }

        public void Prepare(WebViewParameters parameter)
        {

            Url = parameter.Url;
            Title = parameter.Title;
            // Only screens with a title are reported to analytics, under a fixed prefix followed
            // by the title.
            if (!String.IsNullOrWhiteSpace(Title))
            {
                _analyticsService.SendScreenName("Legacy Web Screen: " + Title, nameof(WebViewModel));
            }
        }
    }
}
