/*
 * Rejects an edit whose inserted text fails IsAsciiCompatible by replacing it with an empty
 * string. Returning null keeps the edit unchanged.
 */
using System.Runtime.CompilerServices;
using Android.Text;
using SelvaVan.Core.Extensions;
using Java.Lang;

namespace SelvaVan.Droid
{
	public class EmojiFilter : Java.Lang.Object, IInputFilter
	{
		public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
		{
			if (!source.ToString().IsAsciiCompatible())
			{
				return new String(string.Empty);
			}

			return null;
		}
	}
}
