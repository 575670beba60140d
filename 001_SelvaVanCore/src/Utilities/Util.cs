/*
 * Checks text against the view model's pattern of disallowed characters, alerts the user with the
 * offending matches, and returns whether any matched together with those matches.
 */
using System.Text.RegularExpressions;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels;
using MvvmCross.Platform;
using SelvaVan.Core.Constants;
using System;

namespace SelvaVan.Core.Utilities
{
    public class Util
    {
        public static Tuple<bool, string> HasBlacklist(IBaseViewModel baseViewModel, string text)
        {
            string SpecialChars = string.Empty;
            string regularExceptionPattern = baseViewModel.NotAllowedCharacters;
            bool IsInvalid = false;
            // An empty pattern or blank text skips the check and returns false with an empty
            // string.
            if (!string.IsNullOrEmpty(regularExceptionPattern)
                && !string.IsNullOrWhiteSpace(text))
            {
                var options = RegexOptions.IgnoreCase;
                IsInvalid = Regex.IsMatch(text, regularExceptionPattern, options);
                if (!IsInvalid) return Tuple.Create(false, string.Empty);
                SpecialChars = string.Empty;
                foreach (Match specialChar in Regex.Matches(text, regularExceptionPattern, options))
                {
                    // Each match is appended with two trailing spaces unless it is already
                    // contained in the string; for example pattern [#$] on a#b$c# gives "#  $  ",
                    // trimmed to "#  $".
                    SpecialChars += (SpecialChars.Contains(specialChar.Value) ? "" : specialChar.Value + "  ");
                }
                SpecialChars = SpecialChars.Trim().TrimEnd(",".ToCharArray());

                Mvx.Resolve<IAlertService>().Alert(Strings.GeneralErrorProblemTitle, string.Concat(Strings.InvalidCharMessageContentError, SpecialChars), false);
            }
            return Tuple.Create(IsInvalid, SpecialChars);
        }
    }
}
