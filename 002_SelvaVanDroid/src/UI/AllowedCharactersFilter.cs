/*
 * An Android input filter that builds a regex from the constructor's pattern on each call. An
 * inserted chunk is kept if the regex matches anywhere in it, and is replaced with an empty string
 * otherwise, which drops the chunk.
 */
using Android.Text;
using Java.Lang;
using System.Text.RegularExpressions;

namespace SelvaVan.Droid.UI
{
	public class AllowedCharactersFilter : Object, IInputFilter
	{
		private readonly string _AllowedCharacters;

		public AllowedCharactersFilter(string allowedCharacters)
		{
			_AllowedCharacters = allowedCharacters;
		}

		public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
		{
			Regex reg = new Regex(_AllowedCharacters);

			if (source.Equals(string.Empty))
			{
				return source;
			}

			// Any single match passes the whole chunk unless the pattern is anchored. For "[0-9]",
			// pasting "a1" is accepted in full.
			if (reg.Matches(source.ToString()).Count > 0)
			{
				return source;
			}

			return new Java.Lang.String(string.Empty);
		}
	}
}
