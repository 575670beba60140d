// Stand-in for the Android resource system (what aapt compiles and Resources/LayoutInflater read on a device):
// the app's own resource files (Resources/values/*.xml, Resources/layout/*.xml) are read as they are, their
// ids being the constants of the app's generated Resource class. Views are created from layouts (by class name,
// with their ids and layout sizes); nothing is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Util;
using Android.Views;

namespace Android.Content.Res
{
    public static class AppResources
    {
        static readonly object Lock = new object();
        static bool _loaded;
        static readonly Dictionary<string, Dictionary<string, int>> _idsByKind = new Dictionary<string, Dictionary<string, int>>();
        static readonly Dictionary<int, (string kind, string name)> _namesById = new Dictionary<int, (string, string)>();
        static Dictionary<string, Type> _viewTypes;

        /// <summary>Raised for each view built from a layout, with the attributes it was given (MvvmCross reads its MvxBind there).</summary>
        public static event Action<View, IAttributeSet> ViewInflated;

        /// <summary>Directories holding the app's Resources folders (default: Resources next to the program).</summary>
        public static readonly List<string> Directories = new List<string> { Path.Combine(AppContext.BaseDirectory, "Resources") };

        static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        public static void EnsureLoaded()
        {
            lock (Lock)
            {
                if (_loaded) return;
                _loaded = true;
                foreach (var resource in ResourceClasses())
                    foreach (var nested in resource.GetNestedTypes())
                    {
                        var kind = nested.Name.ToLowerInvariant();
                        if (!_idsByKind.TryGetValue(kind, out var map)) _idsByKind[kind] = map = new Dictionary<string, int>();
                        foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                        {
                            var id = (int)f.GetValue(null);
                            map[f.Name] = id;
                            _namesById[id] = (kind, f.Name);
                            lock (Resources.Names) Resources.Names[id] = f.Name;
                        }
                    }
                LoadValues();
            }
        }

        static IEnumerable<Type> ResourceClasses()
            => AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && a != typeof(AppResources).Assembly)
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
                .Where(t => t.Name == "Resource" && t.IsClass && t.GetNestedType("Id") != null);

        static IEnumerable<string> ResourceFiles(string folder)
            => Directories.Select(d => Path.Combine(d, folder)).Where(Directory.Exists).SelectMany(d => Directory.GetFiles(d, "*.xml"));

        public static int IdOf(string kind, string name)
        {
            EnsureLoaded();
            return _idsByKind.TryGetValue(kind, out var map) && map.TryGetValue(name, out var id) ? id : 0;
        }

        public static string NameOf(int id, out string kind)
        {
            EnsureLoaded();
            if (_namesById.TryGetValue(id, out var e)) { kind = e.kind; return e.name; }
            kind = null; return null;
        }

        /// <summary>Reads values/*.xml (strings, bools, integers, colors, dimens) into Resources.Values under their ids.</summary>
        static void LoadValues()
        {
            foreach (var file in ResourceFiles("values"))
            {
                XDocument doc;
                try { doc = XDocument.Load(file); } catch (System.Xml.XmlException) { continue; }
                foreach (var e in doc.Root?.Elements() ?? Enumerable.Empty<XElement>())
                {
                    var name = (string)e.Attribute("name");
                    if (name == null) continue;
                    object value = null; string kind = e.Name.LocalName;
                    switch (kind)
                    {
                        case "string": value = Unescape(e.Value); break;
                        case "bool": value = string.Equals(e.Value.Trim(), "true", StringComparison.OrdinalIgnoreCase); kind = "boolean"; break;
                        case "integer": if (int.TryParse(e.Value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var i)) value = i; break;
                        case "color": if (TryColor(e.Value.Trim(), out var c)) value = c; break;
                        case "dimen": if (TryDimen(e.Value.Trim(), out var d)) value = d; kind = "dimension"; break;
                        case "string-array": value = e.Elements("item").Select(x => Unescape(x.Value)).ToArray(); kind = "array"; break;
                    }
                    if (value == null) continue;
                    var id = IdOf(kind, name);
                    if (id != 0) lock (Resources.Values) Resources.Values[id] = value;
                }
            }
        }

        static string Unescape(string s) => s.Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\n", "\n").Trim('"');
        static bool TryColor(string s, out int color)
        {
            color = 0;
            if (!s.StartsWith("#")) return false;
            var hex = s.Substring(1);
            if (hex.Length == 3) hex = string.Concat(hex.Select(ch => new string(ch, 2)));
            if (hex.Length == 6) hex = "FF" + hex;
            if (hex.Length != 8 || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var v)) return false;
            color = unchecked((int)v);
            return true;
        }
        /// <summary>A dimension in dp (px and sp taken as given): Resources.GetDimension scales it by the density.</summary>
        static bool TryDimen(string s, out float value)
        {
            var number = new string(s.TakeWhile(ch => char.IsDigit(ch) || ch == '.' || ch == '-').ToArray());
            return float.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>Builds the view tree of a layout resource, or null when the layout file is not found.</summary>
        public static View InflateLayout(Context context, int layoutId, ViewGroup root, bool attachToRoot)
        {
            var name = NameOf(layoutId, out var kind);
            if (name == null) return null;
            // A layout whose name has an id but whose file is not found gives null here, whereas
            // Android's LayoutInflater throws Resources.NotFoundException.
            var file = ResourceFiles("layout").FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase)); // Xamarin.Android lower-cases the file names for aapt
            if (file == null) return null;
            var doc = XDocument.Load(file);
            var top = doc.Root;
            if (top.Name.LocalName == "merge")
            {
                // Only a null root throws here; Android's LayoutInflater also throws when
                // attachToRoot is false, while this stub still adds the merged children to root
                // and returns it.
                if (root == null) throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                foreach (var child in top.Elements()) Build(context, child, root);
                return root;
            }
            var view = Create(context, top);
            if (view is ViewGroup group) foreach (var child in top.Elements()) Build(context, child, group);
            // The root's layout params are generated without the element's attributes, so only
            // width and height carry over; Android passes the attributes to GenerateLayoutParams,
            // so margins, weight and gravity are kept as well.
            var lp = root != null ? root.GenerateLayoutParams(null) : null;
            if (lp != null) { lp.Width = SizeOf(top, "layout_width"); lp.Height = SizeOf(top, "layout_height"); view.LayoutParameters = lp; }
            else view.LayoutParameters = new ViewGroup.LayoutParams(SizeOf(top, "layout_width"), SizeOf(top, "layout_height"));
            if (root != null && attachToRoot) { root.AddView(view); return root; }
            return view;
        }

        static void Build(Context context, XElement element, ViewGroup parent)
        {
            switch (element.Name.LocalName)
            {
                case "include":
                    var layout = (string)element.Attribute("layout");
                    var id = layout == null ? 0 : IdOf("layout", layout.Substring(layout.LastIndexOf('/') + 1));
                    if (id == 0) return;
                    var included = InflateLayout(context, id, parent, false);
                    if (included == null) return;
                    // Of the include tag's own attributes only the id is applied here; Android
                    // also lets layout_width, layout_height and visibility on the include override
                    // those of the included layout's root.
                    var includeId = IdFrom((string)element.Attribute(AndroidNs + "id"));
                    if (includeId != 0) included.Id = includeId;
                    if (included != parent) parent.AddView(included);
                    return;
                case "requestFocus":
                    parent.RequestFocus();
                    return;
            }
            var view = Create(context, element);
            // As with the top view, only width and height reach the child's layout params, since
            // GenerateLayoutParams gets null instead of the element's attributes, unlike Android.
            var lp = parent.GenerateLayoutParams(null);
            lp.Width = SizeOf(element, "layout_width");
            lp.Height = SizeOf(element, "layout_height");
            parent.AddView(view, lp);
            if (view is ViewGroup group) foreach (var child in element.Elements()) Build(context, child, group);
        }

        static int SizeOf(XElement e, string attribute)
        {
            var v = (string)e.Attribute(AndroidNs + attribute);
            if (v == null || v == "wrap_content") return ViewGroup.LayoutParams.WrapContent;
            if (v == "match_parent" || v == "fill_parent") return ViewGroup.LayoutParams.MatchParent;
            // Every number is scaled by the density whatever its unit, so with density 2 both 10dp
            // and 10px give 20; Android uses px as given and scales sp by the font scale as well.
            return TryDimen(v, out var d) ? (int)Math.Round(d * Resources.System.DisplayMetrics.Density) : ViewGroup.LayoutParams.WrapContent;
        }

        static int IdFrom(string reference)
        {
            if (string.IsNullOrEmpty(reference)) return 0;
            var name = reference.Substring(reference.LastIndexOf('/') + 1);
            if (reference.StartsWith("@android:id/"))
            {
                var f = typeof(Android.Resource.Id).GetFields().FirstOrDefault(x => string.Equals(x.Name, name.Replace("_", ""), StringComparison.OrdinalIgnoreCase));
                return f == null ? 0 : (int)f.GetValue(null);
            }
            return IdOf("id", name);
        }

        static View Create(Context context, XElement element)
        {
            var tag = element.Name.LocalName == "view" ? (string)element.Attribute("class") : element.Name.LocalName;
            var type = ViewType(tag) ?? throw new InflateException("Binary XML file: Error inflating class " + tag);
            var attrs = new AttributeSet(element.Attributes().ToDictionary(a => a.Name.LocalName, a => a.Value));
            View view;
            var withAttrs = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
            if (withAttrs != null) view = (View)withAttrs.Invoke(new object[] { context, attrs });
            else view = (View)Activator.CreateInstance(type, context);
            var id = IdFrom((string)element.Attribute(AndroidNs + "id"));
            if (id != 0) view.Id = id;
            switch ((string)element.Attribute(AndroidNs + "visibility"))
            {
                case "gone": view.Visibility = ViewStates.Gone; break;
                case "invisible": view.Visibility = ViewStates.Invisible; break;
            }
            var text = (string)element.Attribute(AndroidNs + "text");
            if (text != null && view is Android.Widget.TextView tv)
                tv.Text = text.StartsWith("@string/") ? Resources.System.GetString(IdOf("string", text.Substring(8))) : text;
            ViewInflated?.Invoke(view, attrs);
            return view;
        }

        static Type ViewType(string tag)
        {
            lock (Lock)
            {
                if (_viewTypes == null)
                {
                    _viewTypes = new Dictionary<string, Type>(StringComparer.Ordinal);
                    var views = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                        .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
                        .Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition);
                    foreach (var t in views)
                    {
                        _viewTypes[t.FullName.Replace('+', '.')] = t;
                        if (t.Namespace != null) _viewTypes[t.Namespace.ToLowerInvariant() + "." + t.Name] = t;
                        var register = t.GetCustomAttribute<Android.Runtime.RegisterAttribute>(false)?.Name;
                        if (register != null) _viewTypes[register.Replace('/', '.')] = t;
                        if (t.Namespace == "Android.Widget" || t.Namespace == "Android.Views" || t.Namespace == "Android.Webkit")
                            if (!_viewTypes.ContainsKey(t.Name)) _viewTypes[t.Name] = t;
                        if (t.Namespace != null && t.Namespace.StartsWith("Android.Gms.")) _viewTypes["com.google." + t.Namespace.ToLowerInvariant() + "." + t.Name] = t;
                    }
                }
                return tag != null && _viewTypes.TryGetValue(tag, out var type) ? type : null;
            }
        }
    }

    public class InflateException : Java.Lang.RuntimeException { public InflateException(string message) : base(message) { } }
}
