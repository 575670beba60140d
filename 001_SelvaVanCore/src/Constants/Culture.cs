/*
 * Provides one shared en-US CultureInfo, created once on first access.
 */
using System.Globalization;

namespace SelvaVan.Core.Constants
{
	public static class Culture
	{
		public static readonly CultureInfo USEnglish;
		static Culture()
		{
			USEnglish = new CultureInfo("en-US");
		}
	}
}
