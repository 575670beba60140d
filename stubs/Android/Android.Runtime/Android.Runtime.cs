// Stand-in for Xamarin.Android's Android.Runtime (Mono.Android.dll): the attributes and handle types the app's
// Java-bound classes carry, and the resource id manager the generated Resource designer calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Android.Runtime
{
    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2, DoNotRegister = 16 }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Interface | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) { Name = name; Signature = signature; Connector = connector; }
        public string Name { get; }
        public string Signature { get; set; }
        public string Connector { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers { get; set; }
        public bool Conditional { get; set; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    public sealed class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName) { FullName = fullName; }
        public string FullName { get; }
    }

    public static class ResourceIdManager
    {
        /// <summary>
        /// UpdateIdValues in this stub only sets this flag, unlike Xamarin.Android, whose version
        /// finds the application's designer through ResourceDesignerAttribute and calls its
        /// UpdateIdValues, so here the app's resource ids are never remapped.
        /// </summary>
        static bool _updated;
        /// <summary>Android calls the designer's UpdateIdValues once; here the ids are already final.</summary>
        public static void UpdateIdValues() { _updated = true; }
    }

    public class JavaList : Java.Lang.Object, IList
    {
        readonly List<object> _items = new List<object>();
        public JavaList() { }
        public JavaList(IEnumerable items) { foreach (var i in items) _items.Add(i); }
        public object this[int index] { get => _items[index]; set => _items[index] = value; }
        public bool IsFixedSize => false;
        public bool IsReadOnly => false;
        public int Count => _items.Count;
        public bool IsSynchronized => false;
        public object SyncRoot => this;
        public int Add(object value) { _items.Add(value); return _items.Count - 1; }
        public void Clear() => _items.Clear();
        public bool Contains(object value) => _items.Contains(value);
        public void CopyTo(Array array, int index) => ((ICollection)_items).CopyTo(array, index);
        public IEnumerator GetEnumerator() => _items.GetEnumerator();
        public int IndexOf(object value) => _items.IndexOf(value);
        public void Insert(int index, object value) => _items.Insert(index, value);
        public void Remove(object value) => _items.Remove(value);
        public void RemoveAt(int index) => _items.RemoveAt(index);
    }

    public class JavaList<T> : List<T>, IJavaObject
    {
        public JavaList() { }
        public JavaList(IEnumerable<T> items) : base(items) { }
        /// <summary>
        /// Handle is always zero and Dispose does nothing here, whereas the Xamarin.Android
        /// JavaList&lt;T&gt; wraps a Java ArrayList with a live JNI handle that Dispose releases;
        /// in this stub the items live only in the .NET List&lt;T&gt;.
        /// </summary>
        public IntPtr Handle => IntPtr.Zero;
        public void Dispose() { }
    }

    public class JavaDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IJavaObject
    {
        /// <summary>
        /// As with JavaList&lt;T&gt;, this gives a zero Handle and a no-op Dispose, where the real
        /// JavaDictionary wraps a Java HashMap.
        /// </summary>
        public IntPtr Handle => IntPtr.Zero;
        public void Dispose() { }
    }

    public static class Extensions
    {
        /// <summary>
        /// This stub casts with as, so an incompatible type gives null; Xamarin.Android's JavaCast
        /// checks the cast on the Java side and throws InvalidCastException.
        /// </summary>
        public static T JavaCast<T>(this IJavaObject instance) where T : class, IJavaObject => instance as T;
    }
}

namespace Android
{
    /// <summary>Stand-in for Android's Manifest permission names.</summary>
    public static class Manifest
    {
        public static class Permission
        {
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string Camera = "android.permission.CAMERA";
            public const string Internet = "android.permission.INTERNET";
            public const string UseFingerprint = "android.permission.USE_FINGERPRINT";
            public const string CallPhone = "android.permission.CALL_PHONE";
            public const string AccessNetworkState = "android.permission.ACCESS_NETWORK_STATE";
        }
    }

    /// <summary>Stand-in for the framework's own resource ids (android.R).</summary>
    public static class Resource
    {
        public static class Id
        {
            public const int Home = 16908332;
            public const int Content = 16908290;
            public const int Text1 = 16908308;
            public const int Text2 = 16908309;
            public const int Icon = 16908294;
            public const int Message = 16908299;
        }
        public static class Attribute
        {
            public const int StatePressed = 16842919;
            public const int StateFocused = 16842908;
            public const int StateSelected = 16842913;
            public const int StateEnabled = 16842910;
            public const int StateChecked = 16842912;
            public const int StateActivated = 16843518;
            public const int ColorPrimary = 16843827;
            public const int ColorAccent = 16843829;
            public const int SelectableItemBackground = 16843534;
            public const int ActionBarSize = 16843499;
            public const int TextColorPrimary = 16842806;
            public const int ListDivider = 16843284;
            public const int ButtonStyle = 16842824;
            public const int CheckboxStyle = 16842860;
            public const int EditTextStyle = 16842862;
        }
        public static class Color
        {
            public const int Transparent = 17170445;
            public const int White = 17170443;
            public const int Black = 17170444;
        }
        public static class Layout
        {
            public const int SimpleListItem1 = 17367043;
            public const int SimpleSpinnerItem = 17367048;
            public const int SimpleSpinnerDropDownItem = 17367049;
        }
        public static class Animation
        {
            public const int FadeIn = 17432576;
            public const int FadeOut = 17432577;
            public const int SlideInLeft = 17432578;
            public const int SlideOutRight = 17432579;
        }
        public static class String
        {
            public const int Ok = 17039370;
            public const int Cancel = 17039360;
            public const int Yes = 17039379;
            public const int No = 17039369;
        }
        public static class Style
        {
            public const int ThemeDeviceDefaultDialog = 16974126;
        }
        public static class Drawable
        {
            public const int IcDialogAlert = 17301543;
        }
        public static class Integer
        {
            public const int ConfigShortAnimTime = 17694720;
            public const int ConfigMediumAnimTime = 17694721;
            public const int ConfigLongAnimTime = 17694722;
        }
    }
}

namespace Android.Annotation
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class TargetApiAttribute : Attribute { public int Value { get; set; } }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class SuppressLintAttribute : Attribute { public SuppressLintAttribute(params string[] value) { } }
}
