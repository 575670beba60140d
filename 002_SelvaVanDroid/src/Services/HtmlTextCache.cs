/*
 * Memoizes HTML-to-spanned-text conversion, keyed by the raw input, and empties the whole cache
 * when the invalidation service calls Invalidate.
 */
using Android.Text;
using SelvaVan.Core.Services;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace SelvaVan.Droid.Services
{
	public class HtmlTextCache : IHtmlTextCache, IInvalidatable
	{
		private readonly IDictionary<string, ISpanned> _spanLookup;

		public HtmlTextCache(IInvalidateCacheService cacheService)
		{
			_spanLookup = new Dictionary<string, ISpanned>();

			cacheService.Register(this);
		}

		public ISpanned FromHtml(string text)
		{
			if (_spanLookup.TryGetValue(text, out var result))
			{
				return result;
			}

			// The lazy pattern removes each comment separately; without the Singleline option, a
			// comment spanning lines stays.
			var html = Regex.Replace(text, "<!--.*?-->", String.Empty);
			result = Html.FromHtml(html);
			_spanLookup[text] = result;
			return result;
		}

		public void Invalidate()
		{
			_spanLookup.Clear();
		}
	}
}
