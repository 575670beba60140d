/*
 * Converts HTML text into an Android spanned string.
 */
using Android.Text;

namespace SelvaVan.Droid.Services
{
    public interface IHtmlTextCache
    {
        ISpanned FromHtml(string text);
    }
}
