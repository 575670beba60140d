// Stand-in for Xamarin.Android's Android.Text, Android.Text.Style and Android.Text.Method (Mono.Android.dll):
// spannable text keeps its characters and its spans; input filters are applied by the stand-in EditText;
// Html.FromHtml strips tags and decodes entities (URLs of <a> tags become URLSpans).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Java.Lang;

namespace Android.Text
{
    [Flags]
    public enum SpanTypes
    {
        InclusiveExclusive = 17, InclusiveInclusive = 18, ExclusiveExclusive = 33, ExclusiveInclusive = 34,
        Paragraph = 51, Composing = 256, Intermediate = 512, MarkMark = 17, MarkPoint = 18, PointMark = 33, PointPoint = 34,
        Priority = 16711680, User = -16777216
    }

    [Flags]
    public enum InputTypes
    {
        Null = 0, ClassText = 1, ClassNumber = 2, ClassPhone = 3, ClassDatetime = 4,
        TextFlagCapCharacters = 4096, TextFlagCapWords = 8192, TextFlagCapSentences = 16384, TextFlagAutoCorrect = 32768,
        TextFlagAutoComplete = 65536, TextFlagMultiLine = 131072, TextFlagImeMultiLine = 262144, TextFlagNoSuggestions = 524288,
        TextVariationUri = 16, TextVariationEmailAddress = 32, TextVariationEmailSubject = 48, TextVariationShortMessage = 64,
        TextVariationLongMessage = 80, TextVariationPersonName = 96, TextVariationPostalAddress = 112, TextVariationPassword = 128,
        TextVariationVisiblePassword = 144, TextVariationWebEditText = 160, TextVariationFilter = 176, TextVariationPhonetic = 192,
        NumberFlagSigned = 4096, NumberFlagDecimal = 8192, NumberVariationNormal = 0, NumberVariationPassword = 16,
        DatetimeVariationNormal = 0, DatetimeVariationDate = 16, DatetimeVariationTime = 32,
        MaskClass = 15, MaskFlags = 16773120, MaskVariation = 4080
    }

    public enum TextUtilsTruncateAt { Start = 0, Middle = 1, End = 2, Marquee = 3 }
    public enum FromHtmlOptions { ModeLegacy = 0, ModeCompact = 63 }
    public enum Layout_Alignment { AlignNormal = 0, AlignOpposite = 1, AlignCenter = 2 }

    public interface ISpanned : ICharSequence
    {
        Java.Lang.Object[] GetSpans(int start, int end, Java.Lang.Class type);
        int GetSpanStart(Java.Lang.Object tag);
        int GetSpanEnd(Java.Lang.Object tag);
        SpanTypes GetSpanFlags(Java.Lang.Object tag);
        int NextSpanTransition(int start, int limit, Java.Lang.Class type);
    }

    public interface ISpannable : ISpanned
    {
        void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags);
        void RemoveSpan(Java.Lang.Object what);
    }

    public interface IEditable : ISpannable
    {
        IEditable Append(ICharSequence text);
        IEditable Insert(int where, ICharSequence text);
        IEditable Replace(int st, int en, ICharSequence text);
        IEditable Delete(int st, int en);
        void Clear();
        void ClearSpans();
        IInputFilter[] GetFilters();
        void SetFilters(IInputFilter[] filters);
    }

    public static class SpannedExtensions
    {
        public static T[] GetSpans<T>(this ISpanned text, int start, int end) where T : Java.Lang.Object
            => text.GetSpans(start, end, Java.Lang.Class.FromType(typeof(T))).Cast<T>().ToArray();
        public static IEditable Append(this IEditable e, string text) => e.Append(new Java.Lang.String(text));
        public static IEditable Insert(this IEditable e, int where, string text) => e.Insert(where, new Java.Lang.String(text));
        public static IEditable Replace(this IEditable e, int st, int en, string text) => e.Replace(st, en, new Java.Lang.String(text));
    }

    /// <summary>Text with spans; the base of SpannableString and SpannableStringBuilder.</summary>
    public abstract class SpannableStringInternal : Java.Lang.Object, ISpannable
    {
        protected StringBuilder Text = new StringBuilder();
        protected readonly List<Span> Spans = new List<Span>();
        protected class Span { public Java.Lang.Object What; public int Start, End; public SpanTypes Flags; }

        protected SpannableStringInternal(string text) { Text.Append(text ?? string.Empty); }
        protected SpannableStringInternal(ICharSequence text)
        {
            Text.Append(text?.ToString() ?? string.Empty);
            if (text is SpannableStringInternal s) foreach (var sp in s.Spans) Spans.Add(new Span { What = sp.What, Start = sp.Start, End = sp.End, Flags = sp.Flags });
        }
        public char CharAt(int index) => Text[index];
        public int Length() => Text.Length;
        public ICharSequence SubSequenceFormatted(int start, int end)
        {
            var r = new SpannableString(Text.ToString(start, end - start));
            foreach (var sp in Spans)
            {
                int s = System.Math.Max(sp.Start, start), e = System.Math.Min(sp.End, end);
                if (s <= e && !(s == e && sp.Start != sp.End)) r.SetSpan(sp.What, s - start, e - start, sp.Flags);
            }
            return r;
        }
        public override string ToString() => Text.ToString();
        public IEnumerator<char> GetEnumerator() => Text.ToString().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            // Throws System.IndexOutOfRangeException for any bad range, where Android throws
            // IndexOutOfBoundsException.
            if (start < 0 || end > Text.Length || start > end) throw new IndexOutOfRangeException($"setSpan ({start} ... {end}) ends beyond length {Text.Length}");
            Spans.RemoveAll(s => ReferenceEquals(s.What, what));
            Spans.Add(new Span { What = what, Start = start, End = end, Flags = flags });
        }
        public void RemoveSpan(Java.Lang.Object what) => Spans.RemoveAll(s => ReferenceEquals(s.What, what));
        /// <summary>
        /// Includes spans that only touch the range at its start or end; Android leaves those out
        /// when both the span and the range are non-empty.
        /// </summary>
        public Java.Lang.Object[] GetSpans(int start, int end, Java.Lang.Class type)
            => Spans.Where(s => (type == null || type.Type.IsInstanceOfType(s.What)) && s.Start <= end && s.End >= start).Select(s => s.What).ToArray();
        public int GetSpanStart(Java.Lang.Object tag) => Spans.FirstOrDefault(s => ReferenceEquals(s.What, tag))?.Start ?? -1;
        public int GetSpanEnd(Java.Lang.Object tag) => Spans.FirstOrDefault(s => ReferenceEquals(s.What, tag))?.End ?? -1;
        public SpanTypes GetSpanFlags(Java.Lang.Object tag) => Spans.FirstOrDefault(s => ReferenceEquals(s.What, tag))?.Flags ?? 0;
        public int NextSpanTransition(int start, int limit, Java.Lang.Class type)
        {
            int next = limit;
            foreach (var s in Spans)
            {
                if (type != null && !type.Type.IsInstanceOfType(s.What)) continue;
                if (s.Start > start && s.Start < next) next = s.Start;
                if (s.End > start && s.End < next) next = s.End;
            }
            return next;
        }
    }

    public class SpannableString : SpannableStringInternal
    {
        public SpannableString(string source) : base(source) { }
        public SpannableString(ICharSequence source) : base(source) { }
        public static SpannableString ValueOf(ICharSequence source) => source as SpannableString ?? new SpannableString(source);
    }

    /// <summary>
    /// Accepts SetSpan and RemoveSpan here, though Android's SpannedString is immutable.
    /// </summary>
    public class SpannedString : SpannableStringInternal
    {
        public SpannedString(ICharSequence source) : base(source) { }
        public SpannedString(string source) : base(source) { }
    }

    public class SpannableStringBuilder : SpannableStringInternal, IEditable
    {
        IInputFilter[] _filters = new IInputFilter[0];
        public SpannableStringBuilder() : base(string.Empty) { }
        public SpannableStringBuilder(string text) : base(text) { }
        public SpannableStringBuilder(ICharSequence text) : base(text) { }
        public IEditable Append(ICharSequence text) => Replace(Text.Length, Text.Length, text);
        public SpannableStringBuilder Append(string text) { Replace(Text.Length, Text.Length, new Java.Lang.String(text)); return this; }
        public SpannableStringBuilder Append(char c) => Append(c.ToString());
        public SpannableStringBuilder Append(ICharSequence text, Java.Lang.Object what, SpanTypes flags)
        {
            int start = Text.Length;
            Append(text);
            SetSpan(what, start, Text.Length, flags);
            return this;
        }
        public SpannableStringBuilder Append(string text, Java.Lang.Object what, SpanTypes flags) => Append(new Java.Lang.String(text), what, flags);
        public IEditable Insert(int where, ICharSequence text) => Replace(where, where, text);
        public IEditable Delete(int st, int en) => Replace(st, en, new Java.Lang.String(string.Empty));
        public IEditable Replace(int st, int en, ICharSequence text)
        {
            foreach (var f in _filters)
            {
                var filtered = f.FilterFormatted(text, 0, text.Length(), this, st, en);
                if (filtered != null) text = filtered;
            }
            var s = text?.ToString() ?? string.Empty;
            Text.Remove(st, en - st).Insert(st, s);
            int delta = s.Length - (en - st);
            // Span flags are not consulted: a span starting at the insertion point moves right and
            // one ending there grows, whatever its Inclusive or Exclusive flags say.
            foreach (var sp in Spans)
            {
                if (sp.Start >= en) sp.Start += delta; else if (sp.Start > st) sp.Start = st;
                if (sp.End >= en) sp.End += delta; else if (sp.End > st) sp.End = st + s.Length;
            }
            if (text is SpannableStringInternal src && !ReferenceEquals(src, this))
                foreach (var o in src.GetSpans(0, src.Length(), null)) SetSpan(o, st + src.GetSpanStart(o), st + src.GetSpanEnd(o), src.GetSpanFlags(o));
            Changed?.Invoke(this, EventArgs.Empty);
            return this;
        }
        public void Clear() { Text.Clear(); Spans.Clear(); Changed?.Invoke(this, EventArgs.Empty); }
        public void ClearSpans() => Spans.Clear();
        public IInputFilter[] GetFilters() => _filters;
        public void SetFilters(IInputFilter[] filters) => _filters = filters ?? new IInputFilter[0];
        internal event EventHandler Changed;
    }

    public interface IInputFilter : IJavaObject
    {
        ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
    }

    public static class InputFilterExtensions
    {
        public static string Filter(this IInputFilter filter, string source, int start, int end, ISpanned dest, int dstart, int dend)
            => filter.FilterFormatted(new Java.Lang.String(source), start, end, dest, dstart, dend)?.ToString();
    }

    public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
    {
        public InputFilterLengthFilter(int max) { Max = max; }
        public int Max { get; }
        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            int keep = Max - (dest.Length() - (dend - dstart));
            if (keep <= 0) return new Java.Lang.String(string.Empty);
            // Unlike Android's LengthFilter, a cut may split a surrogate pair, since keep is not
            // stepped back off a high surrogate.
            if (keep >= end - start) return null;
            return source.SubSequenceFormatted(start, start + keep);
        }
    }

    public class InputFilterAllCaps : Java.Lang.Object, IInputFilter
    {
        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            var s = source.ToString().Substring(start, end - start);
            // Returns a plain Java.Lang.String, so spans of the source are dropped; Android's
            // AllCaps copies them when the source is spanned.
            return s.Any(char.IsLower) ? new Java.Lang.String(s.ToUpperInvariant()) : null;
        }
    }

    public interface INoCopySpan : IJavaObject { }

    public interface ITextWatcher : INoCopySpan
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(ICharSequence s, int start, int count, int after);
        void OnTextChanged(ICharSequence s, int start, int before, int count);
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after) { Text = text; Start = start; BeforeCount = before; AfterCount = after; }
        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; }
    }

    public class TextPaint : Paint
    {
        public TextPaint() { }
        public TextPaint(PaintFlags flags) : base(flags) { }
        public TextPaint(Paint p) : base(p) { }
        public int BgColor { get; set; }
        public int BaselineShift { get; set; }
        public int LinkColor { get; set; }
        public float Density { get; set; } = 1f;
        public void Set(TextPaint tp) { Color = tp.Color; TextSize = tp.TextSize; Typeface = tp.Typeface; }
    }

    public static class TextUtils
    {
        public static bool IsEmpty(string str) => string.IsNullOrEmpty(str);
        public static bool IsEmpty(ICharSequence str) => str == null || str.Length() == 0;
        public static string Join(string delimiter, IEnumerable tokens) => string.Join(delimiter, tokens.Cast<object>());
    }

    public static class Html
    {
        public const int FromHtmlModeLegacy = 0;
        public const int FromHtmlModeCompact = 63;
        static readonly Regex Anchor = new Regex("<a\\s[^>]*href\\s*=\\s*[\"']([^\"']*)[\"'][^>]*>(.*?)</a>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex Break = new Regex("<br\\s*/?>|</p>|</div>|</li>", RegexOptions.IgnoreCase);
        static readonly Regex Tag = new Regex("<[^>]+>");

        /// <summary>Drops the tags, turns line and paragraph ends into newlines, decodes entities, keeps links as URLSpans.</summary>
        public static ISpanned FromHtml(string source) => FromHtml(source, FromHtmlOptions.ModeLegacy);
        /// <summary>
        /// The flags are ignored, and tags such as &lt;b&gt; or &lt;i&gt; give no StyleSpan, unlike
        /// Android's Html, which styles them; only links keep a span.
        /// </summary>
        public static ISpanned FromHtml(string source, FromHtmlOptions flags)
        {
            var result = new SpannableStringBuilder();
            if (string.IsNullOrEmpty(source)) return result;
            int pos = 0;
            foreach (Match m in Anchor.Matches(source))
            {
                result.Append(Plain(source.Substring(pos, m.Index - pos)));
                int start = result.Length();
                result.Append(Plain(m.Groups[2].Value));
                result.SetSpan(new Android.Text.Style.URLSpan(System.Net.WebUtility.HtmlDecode(m.Groups[1].Value)), start, result.Length(), SpanTypes.ExclusiveExclusive);
                pos = m.Index + m.Length;
            }
            result.Append(Plain(source.Substring(pos)));
            return result;
        }
        public static ISpanned FromHtml(string source, int flags) => FromHtml(source, (FromHtmlOptions)flags);
        static string Plain(string html)
        {
            var s = Break.Replace(html, "\n");
            s = Tag.Replace(s, string.Empty);
            s = Regex.Replace(s, "[ \\t\\r\\n]+(?![^\\n]*$)", m => m.Value.Contains('\n') ? "\n" : " ");
            return System.Net.WebUtility.HtmlDecode(s);
        }
    }

    public class StaticLayout : Java.Lang.Object
    {
        /// <summary>
        /// Alignment, spacing and padding arguments are ignored, so Height never reflects
        /// spacingmult, spacingadd or includepad.
        /// </summary>
        public StaticLayout(ICharSequence source, TextPaint paint, int width, Layout_Alignment align, float spacingmult, float spacingadd, bool includepad)
        { Text = source; Paint = paint; Width = width; }
        public ICharSequence Text { get; }
        public TextPaint Paint { get; }
        public int Width { get; }
        /// <summary>
        /// Estimates lines as measured text width over layout width, with no word wrap or newlines:
        /// 250 in a width of 100 gives 3, and a width of 0 gives 1.
        /// </summary>
        public int LineCount => Width <= 0 ? 1 : System.Math.Max(1, (int)System.Math.Ceiling(Paint.MeasureText(Text.ToString()) / Width));
        public int Height => (int)(LineCount * (Paint.Descent() - Paint.Ascent()));
        public void Draw(Canvas canvas) { }
    }

    public static class Selection
    {
        /// <summary>
        /// Does nothing here; on Android it sets the selection spans on the text.
        /// </summary>
        public static void SetSelection(ISpannable text, int index) { }
    }
}

namespace Android.Text.Style
{
    public abstract class CharacterStyle : Java.Lang.Object
    {
        public abstract void UpdateDrawState(TextPaint tp);
        public virtual CharacterStyle Underlying => this;
        /// <summary>
        /// Returns the same span; Android wraps it in a passthrough object so one span can be
        /// applied at several places.
        /// </summary>
        public static CharacterStyle Wrap(CharacterStyle cs) => cs;
    }

    public abstract class MetricAffectingSpan : CharacterStyle
    {
        public abstract void UpdateMeasureState(TextPaint p);
    }

    public class RelativeSizeSpan : MetricAffectingSpan
    {
        public RelativeSizeSpan(float proportion) { SizeChange = proportion; }
        public float SizeChange { get; }
        public override void UpdateDrawState(TextPaint ds) => ds.TextSize *= SizeChange;
        public override void UpdateMeasureState(TextPaint ds) => ds.TextSize *= SizeChange;
    }

    public class AbsoluteSizeSpan : MetricAffectingSpan
    {
        public AbsoluteSizeSpan(int size) { Size = size; }
        public AbsoluteSizeSpan(int size, bool dip) { Size = size; Dip = dip; }
        public int Size { get; }
        public bool Dip { get; }
        /// <summary>
        /// The Dip flag is ignored: a size of 10 with Dip set stays 10 here, where Android
        /// multiplies by density, giving 20 at density 2.
        /// </summary>
        public override void UpdateDrawState(TextPaint ds) => ds.TextSize = Size;
        public override void UpdateMeasureState(TextPaint ds) => ds.TextSize = Size;
    }

    public class SuperscriptSpan : MetricAffectingSpan
    {
        public SuperscriptSpan() { }
        public override void UpdateDrawState(TextPaint tp) => tp.BaselineShift += (int)(tp.Ascent() / 2);
        public override void UpdateMeasureState(TextPaint tp) => tp.BaselineShift += (int)(tp.Ascent() / 2);
    }

    public class SubscriptSpan : MetricAffectingSpan
    {
        public override void UpdateDrawState(TextPaint tp) => tp.BaselineShift -= (int)(tp.Ascent() / 2);
        public override void UpdateMeasureState(TextPaint tp) => tp.BaselineShift -= (int)(tp.Ascent() / 2);
    }

    public class StyleSpan : MetricAffectingSpan
    {
        public StyleSpan(TypefaceStyle style) { Style = style; }
        public TypefaceStyle Style { get; }
        public override void UpdateDrawState(TextPaint ds) => ds.Typeface = Typeface.Create(ds.Typeface, Style);
        public override void UpdateMeasureState(TextPaint paint) => paint.Typeface = Typeface.Create(paint.Typeface, Style);
    }

    public class TypefaceSpan : MetricAffectingSpan
    {
        public TypefaceSpan(string family) { Family = family; }
        public string Family { get; }
        /// <summary>
        /// Always sets a normal style, dropping any bold or italic already on the paint, which
        /// Android's TypefaceSpan keeps.
        /// </summary>
        public override void UpdateDrawState(TextPaint ds) => ds.Typeface = Typeface.Create(Family, TypefaceStyle.Normal);
        public override void UpdateMeasureState(TextPaint paint) => paint.Typeface = Typeface.Create(Family, TypefaceStyle.Normal);
    }

    public class ForegroundColorSpan : CharacterStyle
    {
        public ForegroundColorSpan(Color color) { ForegroundColor = color; }
        public ForegroundColorSpan(int color) { ForegroundColor = new Color(color); }
        public Color ForegroundColor { get; }
        public override void UpdateDrawState(TextPaint ds) => ds.Color = ForegroundColor;
    }

    public class BackgroundColorSpan : CharacterStyle
    {
        public BackgroundColorSpan(Color color) { BackgroundColor = color; }
        public Color BackgroundColor { get; }
        public override void UpdateDrawState(TextPaint ds) => ds.BgColor = BackgroundColor;
    }

    public class UnderlineSpan : CharacterStyle
    {
        public override void UpdateDrawState(TextPaint ds) => ds.UnderlineText = true;
    }

    public abstract class ClickableSpan : CharacterStyle
    {
        public abstract void OnClick(View widget);
        public override void UpdateDrawState(TextPaint ds) { ds.Color = new Color(ds.LinkColor); ds.UnderlineText = true; }
    }

    public class URLSpan : ClickableSpan
    {
        public URLSpan(string url) { URL = url; }
        public virtual string URL { get; }
        public override void OnClick(View widget)
        {
            var intent = new Android.Content.Intent(Android.Content.Intent.ActionView, Android.Net.Uri.Parse(URL));
            widget.Context.StartActivity(intent);
        }
    }

    public class ImageSpan : Java.Lang.Object
    {
        public ImageSpan(Android.Graphics.Drawables.Drawable d) { Drawable = d; }
        /// <summary>
        /// Both arguments are ignored and Drawable stays null; Android loads the resource as the
        /// drawable.
        /// </summary>
        public ImageSpan(Android.Content.Context context, int resourceId) { }
        public Android.Graphics.Drawables.Drawable Drawable { get; }
    }
}

namespace Android.Text.Method
{
    public interface IMovementMethod : IJavaObject { }
    public interface ITransformationMethod : IJavaObject { ICharSequence GetTransformationFormatted(ICharSequence source, View view); }
    public interface IKeyListener : IJavaObject { InputTypes InputType { get; } }

    public class BaseMovementMethod : Java.Lang.Object, IMovementMethod { }
    public class ScrollingMovementMethod : BaseMovementMethod { public static IMovementMethod Instance { get; } = new ScrollingMovementMethod(); }
    public class LinkMovementMethod : ScrollingMovementMethod { public static new IMovementMethod Instance { get; } = new LinkMovementMethod(); }

    public class PasswordTransformationMethod : Java.Lang.Object, ITransformationMethod
    {
        public static PasswordTransformationMethod Instance { get; } = new PasswordTransformationMethod();
        public ICharSequence GetTransformationFormatted(ICharSequence source, View view) => new Java.Lang.String(new string('\u2022', source?.Length() ?? 0));
    }
    public class HideReturnsTransformationMethod : Java.Lang.Object, ITransformationMethod
    {
        public static HideReturnsTransformationMethod Instance { get; } = new HideReturnsTransformationMethod();
        /// <summary>
        /// Returns the text unchanged; Android's version shows each carriage return as an invisible
        /// character.
        /// </summary>
        public ICharSequence GetTransformationFormatted(ICharSequence source, View view) => source;
    }
    /// <summary>
    /// Inherits the pass-through above, so newlines are not turned into spaces as in Android's
    /// SingleLineTransformationMethod.
    /// </summary>
    public class SingleLineTransformationMethod : HideReturnsTransformationMethod { }

    public class NumberKeyListener : Java.Lang.Object, IKeyListener, IInputFilter
    {
        protected virtual char[] GetAcceptedChars() => "0123456789".ToCharArray();
        public virtual InputTypes InputType => InputTypes.ClassNumber;
        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            var accepted = GetAcceptedChars();
            var s = source.ToString().Substring(start, end - start);
            var f = new string(s.Where(c => Array.IndexOf(accepted, c) >= 0).ToArray());
            return f == s ? null : new Java.Lang.String(f);
        }
    }
    public class DigitsKeyListener : NumberKeyListener
    {
        readonly string _accepted;
        DigitsKeyListener(string accepted) { _accepted = accepted; }
        public DigitsKeyListener() : this("0123456789") { }
        public static DigitsKeyListener GetInstance(string accepted) => new DigitsKeyListener(accepted);
        /// <summary>
        /// Only the set of characters is checked here: Android's signed and decimal listener also
        /// allows a sign only at the start and a single point, and reports NumberFlagSigned or
        /// NumberFlagDecimal in InputType, which stays ClassNumber here.
        /// </summary>
        public static DigitsKeyListener GetInstance(bool sign, bool @decimal) => new DigitsKeyListener("0123456789" + (sign ? "-+" : "") + (@decimal ? "." : ""));
        protected override char[] GetAcceptedChars() => _accepted.ToCharArray();
    }
}
