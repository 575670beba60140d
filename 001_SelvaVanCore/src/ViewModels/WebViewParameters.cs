/*
 * Holds the url and title that a web view is opened with; both stay writable after construction.
 */
namespace SelvaVan.Core.ViewModels
{
    public class WebViewParameters
    {
        public WebViewParameters(string url, string title)
        {
            Url = url;
            Title = title;
        }

        public string Url { get; set; }

        public string Title { get; set; }
    }
}
