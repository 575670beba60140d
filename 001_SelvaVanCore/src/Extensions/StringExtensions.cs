/*
 * String helpers for trimming, fallbacks, masking and checks; Pop is what lets
 * DateTimeExtensions.TryHardParse shorten text one character at a time.
 */
namespace SelvaVan.Core.Extensions
{
	public static class StringExtensions
    {
		public static string Pop(this string text)
		{
            if (text.Length == 0)
                return text;

            return text.Substring(0, text.Length - 1);
		}

        public static string Or(this string _this, string _that)
        {
            // Text that is only whitespace counts as missing, so the fallback is used.
            return !string.IsNullOrWhiteSpace(_this) ? _this : _that;
        }

        /// <summary>
        /// Every character but the last four becomes a star, so "123456" gives "**3456"; null, or
        /// text under four characters, comes back unchanged.
        /// </summary>
        public static string Mask(this string text)
        {
            if (text == null || text.Length < 4)
                return text;


            var stars = "";

            for (int i = 0; i < text.Length - 4; i++)
                stars += "*";

            return stars + text.Substring(text.Length - 4);
        }

		public static string LastFour(this string text)
		{
            return text.GetLast(4);
		}

        public static string GetLast(this string text, int tail_length)
        {
            // Null gives an empty string, and a tail at least as long as the text returns all of
            // it.
            if (text == null)
                return string.Empty;

            if (tail_length >= text.Length) {
                return text;
            }
            else {
                return text.Substring(text.Length - tail_length);
            }
        }

        public static bool IsValidNumber(this string text)
        {
            double result;
            return double.TryParse(text, out result);
        }

        public static bool IsAsciiCompatible(this string text)
        {
            foreach (var c in text.ToCharArray())
            {
                // Any character code of 127 or above fails, so only codes 0 to 126 pass; an empty
                // string passes.
                if ((int)c >= 127)
                    return false;
            }

            return true;
        }
	}
}
