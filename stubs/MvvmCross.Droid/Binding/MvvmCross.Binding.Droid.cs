// Stand-in for MvvmCross 5's Android binding parts (MvvmCross.Binding.Droid: BindingContext, Target, Views,
// ResourceHelpers): the Android binding context (layouts are not compiled here, so BindingInflate gives the
// stand-in's empty inflated layout and adds no XML bindings), the Android target binding base, the default
// target names and bindings of Android views, and the Mvx list/image views.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Binders;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platform;
using MvvmCross.Platform.UI;

namespace MvvmCross.Binding.Droid.BindingContext
{
    public interface IMvxLayoutInflaterHolder
    {
        LayoutInflater LayoutInflater { get; }
    }

    public interface IMvxAndroidBindingContext : IMvxBindingContext, IMvxLayoutInflaterHolder
    {
        IMvxLayoutInflaterHolder LayoutInflaterHolder { get; set; }
        View BindingInflate(int resourceId, ViewGroup viewGroup);
        View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot);
    }

    public class MvxAndroidBindingContext : MvxBindingContext, IMvxAndroidBindingContext
    {
        readonly Context _droidContext;
        public MvxAndroidBindingContext(Context droidContext, IMvxLayoutInflaterHolder layoutInflaterHolder, object source = null) : base(source)
        {
            _droidContext = droidContext;
            LayoutInflaterHolder = layoutInflaterHolder;
        }
        public IMvxLayoutInflaterHolder LayoutInflaterHolder { get; set; }
        public LayoutInflater LayoutInflater => LayoutInflaterHolder?.LayoutInflater ?? LayoutInflater.From(_droidContext);
        public virtual View BindingInflate(int resourceId, ViewGroup viewGroup) => BindingInflate(resourceId, viewGroup, viewGroup != null);
        public virtual View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot)
        {
            using (MvxAndroidBindingContextHelpers.Push(this))
                return LayoutInflater.Inflate(resourceId, viewGroup, attachToRoot);
        }
    }

    /// <summary>The binding context of the layout being inflated (custom views read it in their constructors).</summary>
    public static class MvxAndroidBindingContextHelpers
    {
        static MvxAndroidBindingContextHelpers()
        {
            Android.Content.Res.AppResources.ViewInflated += (view, attrs) =>
            {
                var text = attrs?.GetAttributeValue(null, "MvxBind");
                var context = Current();
                if (string.IsNullOrWhiteSpace(text) || context == null) return;
                foreach (var description in MvxBindingDescriptionParser.Parse(text))
                {
                    var binding = MvxFullBinding.Create(view, description);
                    if (binding == null) continue;
                    binding.DataContext = context.DataContext;
                    context.RegisterBinding(view, binding);
                }
            };
        }

        [ThreadStatic] static Stack<IMvxAndroidBindingContext> _stack;
        public static IMvxAndroidBindingContext Current() => _stack != null && _stack.Count > 0 ? _stack.Peek() : null;
        public static IDisposable Push(IMvxAndroidBindingContext context)
        {
            (_stack ??= new Stack<IMvxAndroidBindingContext>()).Push(context);
            return new Pop();
        }
        sealed class Pop : IDisposable { public void Dispose() { if (_stack != null && _stack.Count > 0) _stack.Pop(); } }
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup)
            => ((IMvxAndroidBindingContext)owner.BindingContext).BindingInflate(resourceId, viewGroup);
        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup, bool attachToRoot)
            => ((IMvxAndroidBindingContext)owner.BindingContext).BindingInflate(resourceId, viewGroup, attachToRoot);
    }
}

namespace MvvmCross.Binding.Droid.BindingContext
{
    /// <summary>Reads MvxBind text ("Text Name; Click Save, Mode=OneWay; Visibility Busy, Converter=Visibility, ConverterParameter=x").</summary>
    public static class MvxBindingDescriptionParser
    {
        public static IEnumerable<MvxBindingDescription> Parse(string text)
        {
            foreach (var clause in text.Split(';').Select(c => c.Trim()).Where(c => c.Length > 0))
            {
                // Clauses and options are split at every semicolon and comma, with no regard for
                // quotes. A ConverterParameter or FallbackValue that holds either character is
                // therefore cut short. MvvmCross's own binding parser reads a quoted value whole.
                var parts = clause.Split(',').Select(p => p.Trim()).ToList();
                var head = parts[0].Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                var description = new MvxBindingDescription { TargetName = head[0], SourcePath = head.Length > 1 ? head[1].Trim() : string.Empty };
                string converter = null; object parameter = null;
                foreach (var option in parts.Skip(1))
                {
                    var kv = option.Split(new[] { '=' }, 2);
                    if (kv.Length < 2) continue;
                    var value = kv[1].Trim().Trim('\'', '"');
                    switch (kv[0].Trim())
                    {
                        case "Converter": converter = value; break;
                        case "ConverterParameter": parameter = value; break;
                        case "FallbackValue": description.FallbackValue = value; break;
                        case "Mode": description.Mode = (MvxBindingMode)Enum.Parse(typeof(MvxBindingMode), value, true); break;
                    }
                }
                if (converter != null)
                {
                    Mvx.TryResolve(out IMvxValueConverterLookup lookup);
                    description.Converter = lookup?.Find(converter);
                    description.ConverterParameter = parameter;
                }
                yield return description;
            }
        }
    }
}

namespace MvvmCross.Binding.Droid.Target
{
    public abstract class MvxAndroidTargetBinding : MvxConvertingTargetBinding
    {
        protected MvxAndroidTargetBinding(object target) : base(target) { }
    }

    public abstract class MvxAndroidTargetBinding<TTarget, TValue> : MvxAndroidTargetBinding where TTarget : class
    {
        protected MvxAndroidTargetBinding(TTarget target) : base(target) { }
        protected new TTarget Target => (TTarget)base.Target;
        public override Type TargetType => typeof(TValue);
        protected sealed override void SetValueImpl(object target, object value) => SetValueImpl((TTarget)target, (TValue)value);
        protected abstract void SetValueImpl(TTarget target, TValue value);
    }

    /// <summary>Visibility of a view from an MvxVisibility or a bool ("Visibility"/"Visible"; "Hidden" inverts).</summary>
    public class MvxViewVisibleBinding : MvxAndroidTargetBinding
    {
        readonly bool _inverted;
        public MvxViewVisibleBinding(object target, bool inverted = false) : base(target) { _inverted = inverted; }
        public override Type TargetType => typeof(object);
        protected override void SetValueImpl(object target, object value)
        {
            var view = (View)target;
            bool visible;
            switch (value)
            {
                case MvxVisibility v: view.Visibility = v == MvxVisibility.Visible ? ViewStates.Visible : v == MvxVisibility.Hidden ? ViewStates.Invisible : ViewStates.Gone; return;
                case ViewStates s: view.Visibility = s; return;
                case bool b: visible = b; break;
                case null: visible = false; break;
                default: visible = true; break;
            }
            if (_inverted) visible = !visible;
            view.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
        }
    }

    /// <summary>Text of a TextView, two-way through AfterTextChanged.</summary>
    public class MvxTextViewTextTargetBinding : MvxAndroidTargetBinding
    {
        bool _subscribed;
        public MvxTextViewTextTargetBinding(TextView target) : base(target) { }
        public override Type TargetType => typeof(string);
        public override MvxBindingMode DefaultMode => Target is EditText ? MvxBindingMode.TwoWay : MvxBindingMode.OneWay;
        protected override void SetValueImpl(object target, object value)
        {
            var tv = (TextView)target;
            var text = value?.ToString() ?? string.Empty;
            if (tv.Text != text) tv.Text = text;
        }
        public override void SubscribeToEvents()
        {
            if (Target is TextView tv && !_subscribed) { tv.AfterTextChanged += OnAfterTextChanged; _subscribed = true; }
        }
        void OnAfterTextChanged(object sender, Android.Text.AfterTextChangedEventArgs e) => FireValueChanged(((TextView)Target)?.Text);
        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && _subscribed && Target is TextView tv) { tv.AfterTextChanged -= OnAfterTextChanged; _subscribed = false; }
            base.Dispose(isDisposing);
        }
    }

    /// <summary>Checked state of a CompoundButton, two-way through CheckedChange.</summary>
    public class MvxCompoundButtonCheckedTargetBinding : MvxAndroidTargetBinding
    {
        bool _subscribed;
        public MvxCompoundButtonCheckedTargetBinding(CompoundButton target) : base(target) { }
        public override Type TargetType => typeof(bool);
        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;
        protected override void SetValueImpl(object target, object value) => ((CompoundButton)target).Checked = value is bool b && b;
        public override void SubscribeToEvents()
        {
            if (Target is CompoundButton cb && !_subscribed) { cb.CheckedChange += OnChecked; _subscribed = true; }
        }
        void OnChecked(object sender, CompoundButton.CheckedChangeEventArgs e) => FireValueChanged(e.IsChecked);
        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && _subscribed && Target is CompoundButton cb) { cb.CheckedChange -= OnChecked; _subscribed = false; }
            base.Dispose(isDisposing);
        }
    }

    /// <summary>Progress of a SeekBar, two-way through ProgressChanged.</summary>
    public class MvxSeekBarProgressTargetBinding : MvxAndroidTargetBinding
    {
        bool _subscribed;
        public MvxSeekBarProgressTargetBinding(SeekBar target) : base(target) { }
        public override Type TargetType => typeof(int);
        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;
        protected override void SetValueImpl(object target, object value) => ((SeekBar)target).Progress = value is int i ? i : 0;
        public override void SubscribeToEvents()
        {
            if (Target is SeekBar sb && !_subscribed) { sb.ProgressChanged += OnProgress; _subscribed = true; }
        }
        void OnProgress(object sender, SeekBar.ProgressChangedEventArgs e) => FireValueChanged(e.Progress);
        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && _subscribed && Target is SeekBar sb) { sb.ProgressChanged -= OnProgress; _subscribed = false; }
            base.Dispose(isDisposing);
        }
    }

    /// <summary>Long click of a view running a command.</summary>
    public class MvxViewLongClickBinding : MvxAndroidTargetBinding
    {
        ICommand _command;
        public MvxViewLongClickBinding(View view) : base(view) { view.LongClick += OnLongClick; }
        public override Type TargetType => typeof(ICommand);
        protected override void SetValueImpl(object target, object value) => _command = value as ICommand;
        void OnLongClick(object sender, View.LongClickEventArgs e) { if (_command?.CanExecute(null) == true) { _command.Execute(null); e.Handled = true; } }
        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && Target is View v) v.LongClick -= OnLongClick;
            base.Dispose(isDisposing);
        }
    }

    /// <summary>Click of a view running a command; the view is enabled as the command may run.</summary>
    public class MvxViewClickBinding : MvxAndroidTargetBinding
    {
        ICommand _command;
        public MvxViewClickBinding(View view) : base(view) { view.Click += OnClick; }
        public override Type TargetType => typeof(ICommand);
        protected override void SetValueImpl(object target, object value)
        {
            if (_command != null) _command.CanExecuteChanged -= OnCanExecuteChanged;
            _command = value as ICommand;
            if (_command != null) { _command.CanExecuteChanged += OnCanExecuteChanged; OnCanExecuteChanged(null, EventArgs.Empty); }
        }
        void OnCanExecuteChanged(object sender, EventArgs e) { if (Target is View v && _command != null) v.Enabled = _command.CanExecute(null); }
        void OnClick(object sender, EventArgs e) { if (_command?.CanExecute(null) == true) _command.Execute(null); }
        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                if (Target is View v) v.Click -= OnClick;
                if (_command != null) _command.CanExecuteChanged -= OnCanExecuteChanged;
            }
            base.Dispose(isDisposing);
        }
    }
}

namespace MvvmCross.Binding.Droid
{
    using MvvmCross.Binding.Droid.Target;

    /// <summary>Registers the Android views' target bindings and default target names (MvvmCross's MvxAndroidBindingBuilder).</summary>
    public class MvxAndroidBindingBuilder
    {
        public virtual void DoRegistration()
        {
            var registry = new MvxTargetBindingFactoryRegistry();
            FillTargetFactories(registry);
            Mvx.RegisterSingleton<IMvxTargetBindingFactoryRegistry>(registry);

            var converters = new MvxValueConverterRegistry();
            Mvx.RegisterSingleton<IMvxValueConverterRegistry>(converters);
            Mvx.RegisterSingleton<IMvxValueConverterLookup>(converters);

            var combiners = new MvvmCross.Binding.Combiners.MvxValueCombinerRegistry();
            Mvx.RegisterSingleton<MvvmCross.Binding.Combiners.IMvxValueCombinerRegistry>(combiners);

            var names = new MvxBindingNameRegistry();
            FillDefaultBindingNames(names);
            Mvx.RegisterSingleton<IMvxBindingNameRegistry>(names);
            Mvx.RegisterSingleton<IMvxBindingNameLookup>(names);
        }

        protected virtual void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<View>("Visibility", v => new MvxViewVisibleBinding(v));
            registry.RegisterCustomBindingFactory<View>("Visible", v => new MvxViewVisibleBinding(v));
            registry.RegisterCustomBindingFactory<View>("Hidden", v => new MvxViewVisibleBinding(v, true));
            registry.RegisterCustomBindingFactory<View>("Click", v => new MvxViewClickBinding(v));
            registry.RegisterCustomBindingFactory<View>("LongClick", v => new MvxViewLongClickBinding(v));
            registry.RegisterCustomBindingFactory<TextView>("Text", v => new MvxTextViewTextTargetBinding(v));
            registry.RegisterCustomBindingFactory<CompoundButton>("Checked", v => new MvxCompoundButtonCheckedTargetBinding(v));
            registry.RegisterCustomBindingFactory<SeekBar>("Progress", v => new MvxSeekBarProgressTargetBinding(v));
        }

        protected virtual void FillDefaultBindingNames(IMvxBindingNameRegistry registry)
        {
            registry.AddOrOverwrite(typeof(View), "Click");
            registry.AddOrOverwrite(typeof(TextView), "Text");
            registry.AddOrOverwrite(typeof(Button), "Click");
            registry.AddOrOverwrite(typeof(CompoundButton), "Checked");
            registry.AddOrOverwrite(typeof(SeekBar), "Progress");
            registry.AddOrOverwrite(typeof(ImageView), "ImageBitmap");
            registry.AddOrOverwrite(typeof(MvvmCross.Binding.Droid.Views.MvxListView), "ItemsSource");
        }
    }
}

namespace MvvmCross.Binding.Droid.Views
{
    public static class MvxAttributeHelpers
    {
        /// <summary>Reads MvxItemTemplate (as "@layout/..." or a number) from the view's attributes; 0 when absent.</summary>
        public static int ReadListItemTemplateId(Context context, IAttributeSet attrs) => ReadTemplate(attrs, "MvxItemTemplate");
        static int ReadTemplate(IAttributeSet attrs, string name)
        {
            if (attrs == null) return 0;
            var v = attrs.GetAttributeValue(null, name);
            if (v == null) return 0;
            if (int.TryParse(v.TrimStart('@'), out var id)) return id;
            var entry = v.Substring(v.LastIndexOf('/') + 1);
            return Android.Content.Res.Resources.System.GetIdentifier(entry, "layout", null);
        }
    }

    public class MvxAdapter : BaseAdapter
    {
        readonly Context _context;
        IEnumerable _itemsSource;
        public MvxAdapter(Context context) { _context = context; }
        public int ItemTemplateId { get; set; }
        public virtual IEnumerable ItemsSource
        {
            get => _itemsSource;
            set
            {
                // Every set re-subscribes and refreshes the list, even when the same collection is
                // set again. MvvmCross's adapter returns early on a repeat set of the same
                // collection unless ReloadOnAllItemsSourceSets is on.
                if (_itemsSource is INotifyCollectionChanged old) old.CollectionChanged -= OnCollectionChanged;
                _itemsSource = value;
                if (_itemsSource is INotifyCollectionChanged now) now.CollectionChanged += OnCollectionChanged;
                NotifyDataSetChanged();
            }
        }
        void OnCollectionChanged(object s, NotifyCollectionChangedEventArgs e) => NotifyDataSetChanged();
        public override int Count => MvvmCross.Binding.ExtensionMethods.MvxEnumerableExtensions.Count(_itemsSource);
        public virtual object GetRawItem(int position) => MvvmCross.Binding.ExtensionMethods.MvxEnumerableExtensions.ElementAt(_itemsSource, position);
        /// <summary>
        /// An item that is not a Java object gives null here. MvvmCross's MvxAdapter wraps each raw
        /// item in a Java container instead.
        /// </summary>
        public override Java.Lang.Object GetItem(int position) => GetRawItem(position) as Java.Lang.Object;
        public override long GetItemId(int position) => position;
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A new row view is built on every call and convertView is ignored, so rows are never
            // recycled. MvvmCross's MvxAdapter reuses a convertView that is already a list item
            // view.
            var view = new MvxListItemView(_context, ItemTemplateId) { DataContext = GetRawItem(position) };
            return view;
        }
    }

    /// <summary>A list row: its binding context's DataContext is the row's item.</summary>
    public class MvxListItemView : FrameLayout, IMvxBindingContextOwner
    {
        public MvxListItemView(Context context, int templateId) : base(context)
        {
            BindingContext = new MvvmCross.Binding.Droid.BindingContext.MvxAndroidBindingContext(context, null);
            TemplateId = templateId;
            if (templateId != 0) ((MvvmCross.Binding.Droid.BindingContext.IMvxAndroidBindingContext)BindingContext).BindingInflate(templateId, this, true);
        }
        public int TemplateId { get; }
        public IMvxBindingContext BindingContext { get; set; }
        public object DataContext { get => BindingContext.DataContext; set => BindingContext.DataContext = value; }
    }

    public class MvxListView : ListView
    {
        public MvxListView(Context context, IAttributeSet attrs) : this(context, attrs, new MvxAdapter(context)) { }
        public MvxListView(Context context, IAttributeSet attrs, MvxAdapter adapter) : base(context, attrs)
        {
            adapter.ItemTemplateId = MvxAttributeHelpers.ReadListItemTemplateId(context, attrs);
            Adapter = adapter;
            ItemClick += (s, e) => Execute(ItemClickCommand, e.Position);
            ItemLongClick += (s, e) => Execute(ItemLongClickCommand, e.Position);
        }
        protected MvxListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        void Execute(ICommand command, int position)
        {
            var item = (Adapter as MvxAdapter)?.GetRawItem(position);
            if (command?.CanExecute(item) == true) command.Execute(item);
        }
        public new MvxAdapter Adapter { get => base.Adapter as MvxAdapter; set => base.Adapter = value; }
        [MvvmCross.Binding.Attributes.MvxSetToNullAfterBinding]
        public IEnumerable ItemsSource { get => Adapter?.ItemsSource; set { if (Adapter != null) Adapter.ItemsSource = value; } }
        public int ItemTemplateId { get => Adapter?.ItemTemplateId ?? 0; set { if (Adapter != null) Adapter.ItemTemplateId = value; } }
        public ICommand ItemClickCommand { get; set; }
        public ICommand ItemLongClickCommand { get; set; }
    }

    public class MvxExpandableListView : ExpandableListView
    {
        public MvxExpandableListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected MvxExpandableListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>
        /// This only stores the collection: no adapter shows its groups or children. In MvvmCross,
        /// the view hands ItemsSource to an expandable list adapter.
        /// </summary>
        public IEnumerable ItemsSource { get; set; }
    }

    /// <summary>
    /// This view has no ImageUrl or other image-loading members. MvvmCross's MvxImageView loads its
    /// image from a bound path.
    /// </summary>
    public class MvxImageView : ImageView
    {
        public MvxImageView(Context context) : base(context) { }
        public MvxImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected MvxImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class MvxLinearLayout : LinearLayout
    {
        public MvxLinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// This only stores the collection, and no child views are added for its items. In
        /// MvvmCross, the layout builds one child per item from its item template.
        /// </summary>
        public IEnumerable ItemsSource { get; set; }
    }

    public class MvxFrameControl : FrameLayout, IMvxBindingContextOwner
    {
        public MvxFrameControl(Context context, IAttributeSet attrs) : base(context, attrs) { BindingContext = new MvvmCross.Binding.Droid.BindingContext.MvxAndroidBindingContext(context, null); }
        /// <summary>
        /// templateId is dropped, so nothing is inflated into the frame. MvvmCross's
        /// MvxFrameControl inflates that layout as its content.
        /// </summary>
        public MvxFrameControl(int templateId, Context context, IAttributeSet attrs) : this(context, attrs) { }
        protected MvxFrameControl(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public IMvxBindingContext BindingContext { get; set; }
        public object DataContext { get => BindingContext.DataContext; set => BindingContext.DataContext = value; }
    }
}
