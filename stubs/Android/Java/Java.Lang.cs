// Stand-in for Xamarin.Android's Java.Lang, Java.Util, Java.IO and Java.Interop (Mono.Android.dll):
// the members the app calls, plain .NET objects with no Java VM behind them.
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IJavaObject, IDisposable
    {
        public Object() { }
        public Object(IntPtr handle, JniHandleOwnership transfer) { Handle = handle; }
        public IntPtr Handle { get; protected set; }
        public bool IsDisposed { get; private set; }
        public virtual Class Class => Class.FromType(GetType());
        public void Dispose() { if (!IsDisposed) { Dispose(true); IsDisposed = true; } GC.SuppressFinalize(this); }
        protected virtual void Dispose(bool disposing) { }
        public virtual new bool Equals(Java.Lang.Object obj) => base.Equals(obj);
        public override string ToString() => base.ToString();
        public virtual string JavaToString() => ToString();
        public T JavaCast<T>() where T : class => this as T;
        public static implicit operator Object(string value) => value == null ? null : new String(value);
        public static implicit operator Object(int value) => new Integer(value);
        public static implicit operator Object(long value) => new Long(value);
        public static implicit operator Object(bool value) => new Boolean(value);
        public static implicit operator Object(double value) => new Double(value);
        public static implicit operator Object(float value) => new Float(value);
        public static explicit operator string(Object value) => value?.ToString();
        public static explicit operator int(Object value) => ((Integer)value).IntValue();
        public static explicit operator bool(Object value) => ((Boolean)value).BooleanValue();
        public static explicit operator long(Object value) => ((Long)value).LongValue();
        public static explicit operator double(Object value) => ((Double)value).DoubleValue();
    }

    public interface ICharSequence : IJavaObject, IEnumerable<char>
    {
        char CharAt(int index);
        int Length();
        ICharSequence SubSequenceFormatted(int start, int end);
        string ToString();
    }

    public interface IRunnable : IJavaObject { void Run(); }
    public interface IComparable : IJavaObject { int CompareTo(Object another); }
    public interface ICloneable : IJavaObject { }
    public interface IIterable : IJavaObject { }

    public sealed class String : Object, ICharSequence, IEnumerable<char>
    {
        readonly string _value;
        public String() { _value = string.Empty; }
        public String(string value) { _value = value ?? string.Empty; }
        public String(char[] value) { _value = new string(value); }
        public char CharAt(int index) => _value[index];
        public int Length() => _value.Length;
        public ICharSequence SubSequenceFormatted(int start, int end) => new String(_value.Substring(start, end - start));
        public override string ToString() => _value;
        public override bool Equals(object obj) => obj is String s ? s._value == _value : obj is string t && t == _value;
        public override int GetHashCode() => _value.GetHashCode();
        public IEnumerator<char> GetEnumerator() => _value.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public static string ValueOf(object value) => value?.ToString() ?? "null";
        /// <summary>
        /// Arguments go through .NET composite formatting, so placeholders are {0}-style, while
        /// Java's String.format uses printf-style specifiers such as %s and %d.
        /// </summary>
        public static string Format(string format, params Object[] args) => string.Format(format, args);
    }

    public abstract class Number : Object
    {
        public abstract int IntValue();
        public abstract long LongValue();
        public abstract double DoubleValue();
        public virtual float FloatValue() => (float)DoubleValue();
    }

    public sealed class Integer : Number
    {
        readonly int _v;
        public Integer(int value) { _v = value; }
        public override int IntValue() => _v;
        public override long LongValue() => _v;
        public override double DoubleValue() => _v;
        public static Integer ValueOf(int value) => new Integer(value);
        public override string ToString() => _v.ToString();
        public override bool Equals(object obj) => obj is Integer i && i._v == _v;
        public override int GetHashCode() => _v;
        public const int MaxValue = int.MaxValue;
        public const int MinValue = int.MinValue;
    }

    public sealed class Long : Number
    {
        readonly long _v;
        public Long(long value) { _v = value; }
        public override int IntValue() => (int)_v;
        public override long LongValue() => _v;
        public override double DoubleValue() => _v;
        public override string ToString() => _v.ToString();
        public override bool Equals(object obj) => obj is Long i && i._v == _v;
        public override int GetHashCode() => _v.GetHashCode();
    }

    public sealed class Double : Number
    {
        readonly double _v;
        public Double(double value) { _v = value; }
        public override int IntValue() => (int)_v;
        public override long LongValue() => (long)_v;
        public override double DoubleValue() => _v;
        /// <summary>
        /// Invariant .NET formatting prints 1.0 as "1", whereas Java's Double.toString gives "1.0";
        /// Float below does the same.
        /// </summary>
        public override string ToString() => _v.ToString(System.Globalization.CultureInfo.InvariantCulture);
        public override bool Equals(object obj) => obj is Double i && i._v.Equals(_v);
        public override int GetHashCode() => _v.GetHashCode();
    }

    /// <summary>
    /// There is no Equals or GetHashCode override, so two Floats holding the same value compare by
    /// reference, unlike Java's Float.equals.
    /// </summary>
    public sealed class Float : Number
    {
        readonly float _v;
        public Float(float value) { _v = value; }
        public override int IntValue() => (int)_v;
        public override long LongValue() => (long)_v;
        public override double DoubleValue() => _v;
        public override float FloatValue() => _v;
        public override string ToString() => _v.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public sealed class Boolean : Object
    {
        readonly bool _v;
        public Boolean(bool value) { _v = value; }
        public bool BooleanValue() => _v;
        public override string ToString() => _v ? "true" : "false";
        public override bool Equals(object obj) => obj is Boolean b && b._v == _v;
        public override int GetHashCode() => _v.GetHashCode();
        public static readonly Boolean True = new Boolean(true);
        public static readonly Boolean False = new Boolean(false);
    }

    public sealed class Class : Object
    {
        Class(Type type) { Type = type; }
        public Type Type { get; }
        public static Class FromType(Type type) => new Class(type);
        public string SimpleName => Type.Name;
        public string Name => Type.FullName;
        public override bool Equals(object obj) => obj is Class c && c.Type == Type;
        public override int GetHashCode() => Type.GetHashCode();
    }

    public class Runnable : Object, IRunnable
    {
        readonly Action _action;
        public Runnable() { }
        public Runnable(Action handler) { _action = handler; }
        public virtual void Run() => _action?.Invoke();
    }

    public class Thread : Object
    {
        public Thread() { }
        public Thread(Action runnable) { _action = runnable; }
        public Thread(IRunnable runnable) { _action = runnable.Run; }
        readonly Action _action;
        public virtual void Start() => new System.Threading.Thread(() => _action?.Invoke()) { IsBackground = true }.Start();
        public static void Sleep(long millis) => System.Threading.Thread.Sleep((int)millis);
        /// <summary>
        /// Each call returns a new, empty Thread rather than the calling thread, so Start on it
        /// runs nothing.
        /// </summary>
        public static Thread CurrentThread() => new Thread();
    }

    public class Throwable : System.Exception, IJavaObject
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public Throwable(string message, System.Exception cause) : base(message, cause) { }
        public Throwable(IntPtr handle, JniHandleOwnership transfer) { Handle = handle; }
        public IntPtr Handle { get; }
        public virtual string LocalizedMessage => Message;
        public virtual Throwable Cause => InnerException as Throwable;
        public void Dispose() { }
        public virtual void PrintStackTrace() => Console.Error.WriteLine(this);
        public static Throwable FromException(System.Exception e) => e as Throwable ?? new Throwable(e.Message, e);
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
        public Exception(string message, System.Exception cause) : base(message, cause) { }
        public Exception(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
        public RuntimeException(string message, System.Exception cause) : base(message, cause) { }
    }

    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException() { }
        public IllegalStateException(string message) : base(message) { }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException() { }
        public IllegalArgumentException(string message) : base(message) { }
    }

    public class NullPointerException : RuntimeException
    {
        public NullPointerException() { }
        public NullPointerException(string message) : base(message) { }
    }

    public class SecurityException : RuntimeException
    {
        public SecurityException() { }
        public SecurityException(string message) : base(message) { }
    }

    public static class JavaSystem
    {
        public static long CurrentTimeMillis() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        /// <summary>
        /// Always null for every key, unlike Java, which returns the system property's value.
        /// </summary>
        public static string GetProperty(string key) => null;
    }

    public static class Math
    {
        public const double Pi = System.Math.PI;
        public const double PI = System.Math.PI;
        public static int Abs(int a) => System.Math.Abs(a);
        public static float Abs(float a) => System.Math.Abs(a);
        public static double Abs(double a) => System.Math.Abs(a);
        public static int Max(int a, int b) => System.Math.Max(a, b);
        public static float Max(float a, float b) => System.Math.Max(a, b);
        public static double Max(double a, double b) => System.Math.Max(a, b);
        public static int Min(int a, int b) => System.Math.Min(a, b);
        public static float Min(float a, float b) => System.Math.Min(a, b);
        public static double Min(double a, double b) => System.Math.Min(a, b);
        public static double Cos(double a) => System.Math.Cos(a);
        public static double Sin(double a) => System.Math.Sin(a);
        public static double Acos(double a) => System.Math.Acos(a);
        public static double Atan2(double y, double x) => System.Math.Atan2(y, x);
        public static double Sqrt(double a) => System.Math.Sqrt(a);
        /// <summary>
        /// The arguments are squared directly, so large inputs can overflow to infinity, while
        /// Java's hypot avoids intermediate overflow.
        /// </summary>
        public static double Hypot(double x, double y) => System.Math.Sqrt(x * x + y * y);
        public static double Pow(double a, double b) => System.Math.Pow(a, b);
        public static long Round(double a) => (long)System.Math.Floor(a + 0.5);
        public static int Round(float a) => (int)System.Math.Floor(a + 0.5f);
        public static double Floor(double a) => System.Math.Floor(a);
    }
}

namespace Java.Util
{
    public enum CalendarField { Era = 0, Year = 1, Month = 2, WeekOfYear = 3, WeekOfMonth = 4, Date = 5, DayOfMonth = 5, DayOfYear = 6, DayOfWeek = 7, HourOfDay = 11, Hour = 10, Minute = 12, Second = 13, Millisecond = 14 }

    public class Calendar : Java.Lang.Object
    {
        DateTime _value = DateTime.Now;
        public static Calendar Instance => new Calendar();
        /// <summary>
        /// The locale is ignored, while Java uses it for week rules such as the first day of the
        /// week.
        /// </summary>
        public static Calendar GetInstance(Locale locale) => new Calendar();
        public virtual int Get(CalendarField field)
        {
            switch (field)
            {
                case CalendarField.Year: return _value.Year;
                case CalendarField.Month: return _value.Month - 1;
                case CalendarField.DayOfMonth: return _value.Day;
                case CalendarField.DayOfYear: return _value.DayOfYear;
                case CalendarField.DayOfWeek: return (int)_value.DayOfWeek + 1;
                case CalendarField.HourOfDay: return _value.Hour;
                case CalendarField.Hour: return _value.Hour % 12;
                case CalendarField.Minute: return _value.Minute;
                case CalendarField.Second: return _value.Second;
                case CalendarField.Millisecond: return _value.Millisecond;
                // Era, WeekOfYear and WeekOfMonth fall through to 0 here, while Java computes
                // them.
                default: return 0;
            }
        }
        /// <summary>
        /// Fields without a case (Era, the week fields, DayOfYear, DayOfWeek and Hour) are silently
        /// ignored. Month is applied at once through AddMonths, which clamps the day, so Jan 31 set
        /// to 1 gives Feb 28 or 29, where lenient Java rolls over into March.
        /// </summary>
        public virtual void Set(CalendarField field, int value)
        {
            switch (field)
            {
                case CalendarField.Year: _value = _value.AddYears(value - _value.Year); break;
                case CalendarField.Month: _value = _value.AddMonths(value - (_value.Month - 1)); break;
                case CalendarField.DayOfMonth: _value = _value.AddDays(value - _value.Day); break;
                case CalendarField.HourOfDay: _value = _value.AddHours(value - _value.Hour); break;
                case CalendarField.Minute: _value = _value.AddMinutes(value - _value.Minute); break;
                case CalendarField.Second: _value = _value.AddSeconds(value - _value.Second); break;
                case CalendarField.Millisecond: _value = _value.AddMilliseconds(value - _value.Millisecond); break;
            }
        }
        /// <summary>
        /// Milliseconds reset to 0, and an out-of-range month or day throws
        /// ArgumentOutOfRangeException, whereas lenient Java keeps milliseconds and rolls the date
        /// over.
        /// </summary>
        public virtual void Set(int year, int month, int day) { _value = new DateTime(year, month + 1, day, _value.Hour, _value.Minute, _value.Second); }
        public virtual void Add(CalendarField field, int amount)
        {
            // Millisecond, Era, WeekOfYear and WeekOfMonth are ignored here, unlike Java, which
            // adds to them.
            switch (field)
            {
                case CalendarField.Year: _value = _value.AddYears(amount); break;
                case CalendarField.Month: _value = _value.AddMonths(amount); break;
                case CalendarField.DayOfMonth: case CalendarField.DayOfYear: case CalendarField.DayOfWeek: _value = _value.AddDays(amount); break;
                case CalendarField.HourOfDay: case CalendarField.Hour: _value = _value.AddHours(amount); break;
                case CalendarField.Minute: _value = _value.AddMinutes(amount); break;
                case CalendarField.Second: _value = _value.AddSeconds(amount); break;
            }
        }
        public virtual long TimeInMillis
        {
            get => new DateTimeOffset(_value).ToUnixTimeMilliseconds();
            set => _value = DateTimeOffset.FromUnixTimeMilliseconds(value).LocalDateTime;
        }
        /// <summary>
        /// Only DayOfMonth gets a true maximum; any other field returns its current value instead
        /// of Java's largest possible one.
        /// </summary>
        public virtual int GetActualMaximum(CalendarField field) => field == CalendarField.DayOfMonth ? DateTime.DaysInMonth(_value.Year, _value.Month) : Get(field);
        /// <summary>
        /// Fixed at Sunday (1) whatever the locale, while Java derives it from the locale.
        /// </summary>
        public virtual int FirstDayOfWeek => 1;
    }

    public class Locale : Java.Lang.Object
    {
        public Locale(string language) { Language = language; }
        public Locale(string language, string country) { Language = language; Country = country; }
        public string Language { get; }
        public string Country { get; } = "";
        public static Locale Default => new Locale(System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName);
        public static readonly Locale Us = new Locale("en", "US");
        public static readonly Locale English = new Locale("en");
        public override string ToString() => string.IsNullOrEmpty(Country) ? Language : Language + "_" + Country;
    }

    public class Date : Java.Lang.Object
    {
        public Date() { Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
        public Date(long time) { Time = time; }
        public long Time { get; set; }
    }

    public class ArrayList : Java.Lang.Object, IList
    {
        readonly List<object> _items = new List<object>();
        public ArrayList() { }
        public ArrayList(int capacity) { }
        public ArrayList(System.Collections.ICollection items) { foreach (var i in items) _items.Add(i); }
        public object this[int index] { get => _items[index]; set => _items[index] = value; }
        public bool IsFixedSize => false;
        public bool IsReadOnly => false;
        public int Count => _items.Count;
        public bool IsSynchronized => false;
        public object SyncRoot => this;
        public int Add(object value) { _items.Add(value); return _items.Count - 1; }
        public void Clear() => _items.Clear();
        public bool Contains(object value) => _items.Contains(value);
        public void CopyTo(Array array, int index) => ((System.Collections.ICollection)_items).CopyTo(array, index);
        public IEnumerator GetEnumerator() => _items.GetEnumerator();
        public int IndexOf(object value) => _items.IndexOf(value);
        public void Insert(int index, object value) => _items.Insert(index, value);
        public void Remove(object value) => _items.Remove(value);
        public void RemoveAt(int index) => _items.RemoveAt(index);
        public int Size() => _items.Count;
        public object Get(int index) => _items[index];
        public IIterator Iterator() => new ListIterator(_items);
        sealed class ListIterator : Java.Lang.Object, IIterator
        {
            readonly List<object> _items; int _next;
            public ListIterator(List<object> items) { _items = items; }
            public bool HasNext => _next < _items.Count;
            /// <summary>
            /// Elements that are neither Java objects nor .NET strings come back as null, and
            /// reading past the end throws ArgumentOutOfRangeException instead of Java's
            /// NoSuchElementException.
            /// </summary>
            public Java.Lang.Object Next() { var o = _items[_next++]; return o as Java.Lang.Object ?? (o is string s ? new Java.Lang.String(s) : null); }
            public void Remove() => _items.RemoveAt(--_next);
        }
    }

    public interface IList<T> : System.Collections.Generic.IList<T> { }
    public interface ICollection : IJavaObject { }
    public interface IIterator : IJavaObject { bool HasNext { get; } Java.Lang.Object Next(); void Remove(); }
    public interface IMap : IJavaObject { }
    public interface IEventListener : IJavaObject { }

    public class UUID : Java.Lang.Object
    {
        readonly Guid _g;
        UUID(Guid g) { _g = g; }
        public override string ToString() => _g.ToString();
    }

    public class Random : Java.Lang.Object
    {
        readonly System.Random _r = new System.Random();
        public virtual int NextInt(int bound) => _r.Next(bound);
    }

    /// <summary>
    /// Cancel is empty here, unlike Java's, which discards the timer's scheduled tasks.
    /// </summary>
    public class Timer : Java.Lang.Object { public void Cancel() { } }
}

namespace Java.Util.Concurrent
{
    public enum TimeUnit { Nanoseconds, Microseconds, Milliseconds, Seconds, Minutes, Hours, Days }
}

namespace Java.IO
{
    public class IOException : Java.Lang.Exception
    {
        public IOException() { }
        public IOException(string message) : base(message) { }
    }
    public class UnsupportedEncodingException : IOException
    {
        public UnsupportedEncodingException() { }
        public UnsupportedEncodingException(string message) : base(message) { }
    }
    public class FileNotFoundException : IOException
    {
        public FileNotFoundException() { }
        public FileNotFoundException(string message) : base(message) { }
    }
    public interface ISerializable : IJavaObject { }
    public interface ICloseable : IJavaObject { void Close(); }

    public class File : Java.Lang.Object
    {
        public File(string path) { AbsolutePath = System.IO.Path.GetFullPath(path); }
        public File(File dir, string name) { AbsolutePath = System.IO.Path.Combine(dir.AbsolutePath, name); }
        public string AbsolutePath { get; }
        /// <summary>
        /// Same as AbsolutePath, unlike Java's getPath, which returns the path as it was passed to
        /// the constructor.
        /// </summary>
        public string Path => AbsolutePath;
        public string Name => System.IO.Path.GetFileName(AbsolutePath);
        public bool Exists() => System.IO.File.Exists(AbsolutePath) || System.IO.Directory.Exists(AbsolutePath);
        /// <summary>
        /// Only plain files are deleted; an empty directory returns false, where Java deletes it.
        /// </summary>
        public bool Delete() { if (System.IO.File.Exists(AbsolutePath)) { System.IO.File.Delete(AbsolutePath); return true; } return false; }
        public long Length() => System.IO.File.Exists(AbsolutePath) ? new System.IO.FileInfo(AbsolutePath).Length : 0;
        public override string ToString() => AbsolutePath;
    }
}

namespace Java.Interop
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public sealed class ExportAttribute : Attribute
    {
        public ExportAttribute() { }
        public ExportAttribute(string name) { Name = name; }
        public string Name { get; }
        public Type[] Throws { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = false)]
    public sealed class ExportFieldAttribute : Attribute
    {
        public ExportFieldAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    public static class JavaObjectExtensions
    {
        /// <summary>
        /// A plain as-cast that yields null on a type mismatch, while Xamarin's JavaCast checks the
        /// Java type and throws InvalidCastException.
        /// </summary>
        public static T JavaCast<T>(this IJavaObject instance) where T : class, IJavaObject => instance as T;
    }
}

namespace Java.Net
{
    public class URL : Java.Lang.Object
    {
        /// <summary>
        /// The spec is stored unparsed, while Java's URL constructor throws MalformedURLException
        /// for an invalid spec.
        /// </summary>
        public URL(string spec) { Spec = spec; }
        public string Spec { get; }
        public override string ToString() => Spec;
    }
}
