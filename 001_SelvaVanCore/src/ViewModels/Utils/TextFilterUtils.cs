/*
 * Treats allowedCharacters as a regular expression matched anywhere in value, ignoring case; a
 * blank pattern lets any value pass.
 */
using System.Text.RegularExpressions;

namespace SelvaVan.Core.ViewModels.Utils
{
    public static class TextFilterUtils
    {
        public static bool HasValidCharacters(string value, string allowedCharacters)
        {
            return !string.IsNullOrWhiteSpace(allowedCharacters) ? Regex.IsMatch(value, allowedCharacters, RegexOptions.IgnoreCase) : true;
        }
    }
}
