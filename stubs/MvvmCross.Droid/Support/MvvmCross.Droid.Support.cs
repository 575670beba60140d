// Stand-in for MvvmCross 5's Android support parts: MvvmCross.Droid.Support.V7.AppCompat (AppCompat activity,
// setup and presenter with fragment support), MvvmCross.Droid.Support.V4 (fragments, dialog fragments, the caching
// fragment pager adapter, the swipe-refresh layout) and MvvmCross.Droid.Support.V7.RecyclerView (recycler view,
// adapter, view holder, template selectors), plus the fused location plugin for Android.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.ExtensionMethods;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Droid.Platform;
using MvvmCross.Droid.Views;
using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Platform.Exceptions;
using MvvmCross.Platform.Platform;
using MvvmCross.Platform.WeakSubscription;
using Fragment = Android.Support.V4.App.Fragment;
using FragmentManager = Android.Support.V4.App.FragmentManager;

namespace MvvmCross.Droid.Support.V4
{
    public interface IMvxFragmentView : IMvxView, IMvxLayoutInflaterHolder
    {
        string UniqueImmutableCacheTag { get; }
    }

    public static class MvxFragmentExtensions
    {
        /// <summary>Gives the fragment its view model: the one carried by the request (or built for it) unless it has one.</summary>
        public static void OnCreate(this IMvxFragmentView fragmentView, IMvxBundle bundle, MvxViewModelRequest request = null)
        {
            if (fragmentView.ViewModel != null) return;
            if (request == null) return;
            var viewModel = MvxViewModelLoading.Load(request, bundle);
            fragmentView.ViewModel = viewModel;
            viewModel?.ViewCreated();
        }
        public static void EnsureSetupInitialized(this IMvxFragmentView fragmentView)
            => MvxAndroidSetupSingleton.EnsureSingletonAvailable(Android.App.Application.Context).EnsureInitialized();
    }

    /// <summary>A support fragment with a view model and a binding context (MvvmCross's MvxFragment).</summary>
    public class MvxFragment : Fragment, IMvxFragmentView
    {
        public MvxFragment() { BindingContext = new MvxAndroidBindingContext(Activity, this); }
        protected MvxFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { BindingContext = new MvxAndroidBindingContext(Activity, this); }
        public IMvxBindingContext BindingContext { get; set; }
        public object DataContext { get => BindingContext.DataContext; set => BindingContext.DataContext = value; }
        public virtual IMvxViewModel ViewModel { get => DataContext as IMvxViewModel; set { DataContext = value; OnViewModelSet(); } }
        protected virtual void OnViewModelSet() { }
        public virtual string UniqueImmutableCacheTag => Tag;
        LayoutInflater IMvxLayoutInflaterHolder.LayoutInflater => LayoutInflater.From(Activity ?? Android.App.Application.Context);
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            if (BindingContext is MvxAndroidBindingContext c && c.LayoutInflaterHolder == null) c.LayoutInflaterHolder = this;
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            this.EnsureSetupInitialized();
            return base.OnCreateView(inflater, container, savedInstanceState);
        }
        public override void OnResume() { base.OnResume(); ViewModel?.ViewAppearing(); ViewModel?.ViewAppeared(); }
        public override void OnPause() { ViewModel?.ViewDisappearing(); base.OnPause(); }
        public override void OnStop() { base.OnStop(); ViewModel?.ViewDisappeared(); }
        public override void OnDestroyView() { base.OnDestroyView(); BindingContext?.ClearAllBindings(); }
        public override void OnDestroy() { base.OnDestroy(); if (IsRemoving) ViewModel?.ViewDestroy(); MvxAndroidViewPresenter.ViewGone(ViewModel); }
    }

    public abstract class MvxFragment<TViewModel> : MvxFragment where TViewModel : class, IMvxViewModel
    {
        protected MvxFragment() { }
        protected MvxFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public new TViewModel ViewModel { get => (TViewModel)base.ViewModel; set => base.ViewModel = value; }
    }

    public class MvxDialogFragment : DialogFragment, IMvxFragmentView
    {
        public MvxDialogFragment() { BindingContext = new MvxAndroidBindingContext(Activity, this); }
        protected MvxDialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { BindingContext = new MvxAndroidBindingContext(Activity, this); }
        public IMvxBindingContext BindingContext { get; set; }
        public object DataContext { get => BindingContext.DataContext; set => BindingContext.DataContext = value; }
        public virtual IMvxViewModel ViewModel { get => DataContext as IMvxViewModel; set { DataContext = value; OnViewModelSet(); } }
        protected virtual void OnViewModelSet() { }
        public virtual string UniqueImmutableCacheTag => Tag;
        LayoutInflater IMvxLayoutInflaterHolder.LayoutInflater => LayoutInflater.From(Activity ?? Android.App.Application.Context);
        public override void OnResume() { base.OnResume(); ViewModel?.ViewAppearing(); ViewModel?.ViewAppeared(); }
        public override void OnPause() { ViewModel?.ViewDisappearing(); base.OnPause(); }
        public override void OnDestroyView() { base.OnDestroyView(); BindingContext?.ClearAllBindings(); }
        public override void OnDestroy() { base.OnDestroy(); MvxAndroidViewPresenter.ViewGone(ViewModel); }
    }

    public abstract class MvxDialogFragment<TViewModel> : MvxDialogFragment where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel { get => (TViewModel)base.ViewModel; set => base.ViewModel = value; }
    }

    public class MvxViewPagerFragmentInfo
    {
        public MvxViewPagerFragmentInfo(string title, Type fragmentType, Type viewModelType, object parameterValuesObject = null)
            : this(title, fragmentType.FullName, fragmentType, viewModelType, parameterValuesObject) { }
        public MvxViewPagerFragmentInfo(string title, string tag, Type fragmentType, Type viewModelType, object parameterValuesObject = null)
        {
            Title = title; Tag = tag; FragmentType = fragmentType; ViewModelType = viewModelType; ParameterValuesObject = parameterValuesObject;
        }
        public string Title { get; set; }
        public string Tag { get; set; }
        public Type FragmentType { get; }
        public Type ViewModelType { get; }
        public object ParameterValuesObject { get; }
    }

    /// <summary>A pager of fragments, each built for its info (fragment type and view model) and kept by tag.</summary>
    public class MvxCachingFragmentStatePagerAdapter : FragmentStatePagerAdapter
    {
        readonly Context _context;
        readonly Dictionary<string, Fragment> _fragments = new Dictionary<string, Fragment>();
        public MvxCachingFragmentStatePagerAdapter(Context context, FragmentManager fragmentManager, IEnumerable<MvxViewPagerFragmentInfo> fragmentsInfo) : base(fragmentManager)
        {
            _context = context;
            FragmentsInfo = fragmentsInfo?.ToList() ?? new List<MvxViewPagerFragmentInfo>();
        }
        protected MvxCachingFragmentStatePagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public IEnumerable<MvxViewPagerFragmentInfo> FragmentsInfo { get; }
        public override int Count => FragmentsInfo.Count();
        public override Java.Lang.ICharSequence GetPageTitleFormatted(int position) => new Java.Lang.String(FragmentsInfo.ElementAt(position).Title);
        public override Fragment GetItem(int position)
        {
            var info = FragmentsInfo.ElementAt(position);
            if (_fragments.TryGetValue(info.Tag, out var cached)) return cached;
            var fragment = (Fragment)Activator.CreateInstance(info.FragmentType);
            if (fragment is IMvxFragmentView view && view.ViewModel == null && info.ViewModelType != null)
            {
                var request = new MvxViewModelRequest(info.ViewModelType, info.ParameterValuesObject == null ? null : new MvxBundle(ToDictionary(info.ParameterValuesObject)));
                view.ViewModel = MvxViewModelLoading.Load(request, null);
            }
            _fragments[info.Tag] = fragment;
            return fragment;
        }
        static IDictionary<string, string> ToDictionary(object o)
            => o as IDictionary<string, string> ?? o.GetType().GetProperties().ToDictionary(p => p.Name, p => p.GetValue(o)?.ToString());
        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var fragment = GetItem(position);
            var info = FragmentsInfo.ElementAt(position);
            if (!fragment.IsAdded) FragmentManagerFor(container)?.BeginTransaction().Add(container.Id, fragment, info.Tag).Commit();
            return fragment;
        }
        /// <summary>
        /// In this stub, DestroyItem does nothing, so a page that scrolls out of range stays added
        /// to the fragment manager and stays in the tag cache. MvvmCross's caching adapter instead
        /// takes the fragment out of the manager and keeps its saved state so it can restore the
        /// page later.
        /// </summary>
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) { }
        FragmentManager FragmentManagerFor(ViewGroup container) => (_context as FragmentActivity)?.SupportFragmentManager;
    }

    public class MvxFragmentStatePagerAdapter : MvxCachingFragmentStatePagerAdapter
    {
        public MvxFragmentStatePagerAdapter(Context context, FragmentManager fragmentManager, IEnumerable<MvxViewPagerFragmentInfo> fragments) : base(context, fragmentManager, fragments) { }
    }

    /// <summary>A swipe-refresh layout whose pull runs RefreshCommand.</summary>
    public class MvxSwipeRefreshLayout : Android.Support.V4.Widget.SwipeRefreshLayout
    {
        public MvxSwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs) { Refresh += (s, e) => { var c = RefreshCommand; if (c?.CanExecute(null) == true) c.Execute(null); }; }
        protected MvxSwipeRefreshLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public ICommand RefreshCommand { get; set; }
    }
}

namespace MvvmCross.Droid.Support.V7.AppCompat
{
    using MvvmCross.Droid.Support.V4;

    /// <summary>An AppCompat activity with a view model and a binding context (MvvmCross's MvxAppCompatActivity).</summary>
    public class MvxAppCompatActivity : Android.Support.V7.App.AppCompatActivity, IMvxAndroidView
    {
        protected MvxAppCompatActivity() { BindingContext = new MvxAndroidBindingContext(this, this); }
        protected MvxAppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { BindingContext = new MvxAndroidBindingContext(this, this); }
        public IMvxBindingContext BindingContext { get; set; }
        public object DataContext { get => BindingContext.DataContext; set => BindingContext.DataContext = value; }
        public IMvxViewModel ViewModel { get => DataContext as IMvxViewModel; set { DataContext = value; OnViewModelSet(); } }
        protected virtual void OnViewModelSet() { }
        public MvxViewModelRequest Request { get; set; }
        LayoutInflater IMvxLayoutInflaterHolder.LayoutInflater => LayoutInflater;
        public override void SetContentView(int layoutResId) => SetContentView(this.BindingInflate(layoutResId, null));
        protected override void OnCreate(Bundle bundle)
        {
            MvxAndroidSetupSingleton.EnsureSingletonAvailable(ApplicationContext).EnsureInitialized();
            base.OnCreate(bundle);
            Listener?.OnCreate(this, bundle);
            this.OnViewCreate(bundle);
        }
        /// <summary>Once the activity's own OnCreate has set its layout, it is shown, then the fragments waiting for it as their host.</summary>
        protected override void OnPostCreate(Bundle savedInstanceState)
        {
            base.OnPostCreate(savedInstanceState);
            if (!Mvx.TryResolve(out IMvxAndroidViewPresenter presenter)) return;
            (presenter as MvxAndroidViewPresenter)?.ViewShown(ViewModel);
            (presenter as MvxAppCompatViewPresenter)?.ShowPendingFragments(this);
        }
        protected override void OnStart() { base.OnStart(); Listener?.OnStart(this); }
        protected override void OnRestart() { base.OnRestart(); Listener?.OnRestart(this); }
        protected override void OnResume() { base.OnResume(); Listener?.OnResume(this); ViewModel?.ViewAppearing(); ViewModel?.ViewAppeared(); }
        protected override void OnPause() { ViewModel?.ViewDisappearing(); base.OnPause(); Listener?.OnPause(this); }
        protected override void OnStop() { base.OnStop(); Listener?.OnStop(this); ViewModel?.ViewDisappeared(); }
        protected override void OnDestroy() { base.OnDestroy(); Listener?.OnDestroy(this); if (IsFinishing) this.OnViewDestroy(); }
        protected override void OnNewIntent(Intent intent) { base.OnNewIntent(intent); Listener?.OnViewNewIntent(this); }
        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            if (Mvx.TryResolve(out IMvxSavedStateConverter c)) c.Write(outState, this.CreateSaveStateBundle());
        }
        static IMvxAndroidActivityLifetimeListener Listener => Mvx.TryResolve(out IMvxAndroidActivityLifetimeListener l) ? l : null;
    }

    public class MvxAppCompatActivity<TViewModel> : MvxAppCompatActivity where TViewModel : class, IMvxViewModel
    {
        protected MvxAppCompatActivity() { }
        protected MvxAppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public new TViewModel ViewModel { get => (TViewModel)base.ViewModel; set => base.ViewModel = value; }
    }

    public abstract class MvxSplashScreenAppCompatActivity : MvxAppCompatActivity, MvvmCross.Platform.Droid.Views.IMvxAndroidSplashScreenActivity
    {
        readonly int _resourceId;
        protected MvxSplashScreenAppCompatActivity(int resourceId = 0) { _resourceId = resourceId; }
        protected override void OnCreate(Bundle bundle)
        {
            var setup = MvxAndroidSetupSingleton.EnsureSingletonAvailable(ApplicationContext);
            base.OnCreate(bundle);
            if (_resourceId != 0) SetContentView(_resourceId);
            setup.InitializeFromSplashScreen(this);
        }
        public virtual void InitializationComplete() => TriggerFirstNavigate();
        protected virtual void TriggerFirstNavigate() => Mvx.Resolve<IMvxAppStart>().Start();
    }

    public abstract class MvxAppCompatSetup : MvxAndroidSetup
    {
        protected MvxAppCompatSetup(Context applicationContext) : base(applicationContext) { }
        protected override IMvxAndroidViewPresenter CreateViewPresenter() => new MvxAppCompatViewPresenter(AndroidViewAssemblies);
        protected override IEnumerable<Assembly> GetViewAssemblies() => base.GetViewAssemblies().Concat(new[] { typeof(MvxAppCompatActivity).Assembly, typeof(Android.Support.V7.Widget.RecyclerView).Assembly }).Distinct();
    }

    /// <summary>The AppCompat presenter: activities as the Android presenter, plus fragments, dialog fragments and nested fragments.</summary>
    public class MvxAppCompatViewPresenter : MvxAndroidViewPresenter
    {
        readonly List<(MvxFragmentPresentationAttribute attribute, MvxViewModelRequest request)> _pendingFragments = new List<(MvxFragmentPresentationAttribute, MvxViewModelRequest)>();

        public MvxAppCompatViewPresenter(IEnumerable<Assembly> androidViewAssemblies) : base(androidViewAssemblies)
        {
            if (Mvx.TryResolve(out IMvxAndroidActivityLifetimeListener _)) { }
        }

        protected new Android.Support.V7.App.AppCompatActivity CurrentActivity => base.CurrentActivity as Android.Support.V7.App.AppCompatActivity;
        protected FragmentManager CurrentFragmentManager => CurrentActivity?.SupportFragmentManager;

        public override void RegisterAttributeTypes()
        {
            base.RegisterAttributeTypes();
            AttributeTypesToActionsDictionary.Add(typeof(MvxFragmentPresentationAttribute), new MvxPresentationAttributeAction
            {
                ShowAction = (view, attribute, request) => ShowFragment(view, (MvxFragmentPresentationAttribute)attribute, request),
                CloseAction = (viewModel, attribute) => CloseFragment(viewModel, (MvxFragmentPresentationAttribute)attribute)
            });
            AttributeTypesToActionsDictionary.Add(typeof(MvxDialogFragmentPresentationAttribute), new MvxPresentationAttributeAction
            {
                ShowAction = (view, attribute, request) => ShowDialogFragment(view, (MvxDialogFragmentPresentationAttribute)attribute, request),
                CloseAction = (viewModel, attribute) => CloseFragmentDialog(viewModel, (MvxDialogFragmentPresentationAttribute)attribute)
            });
        }

        protected override MvxBasePresentationAttribute CreateDefaultPresentationAttribute(Type viewType, Type viewModelType)
        {
            if (typeof(Fragment).IsAssignableFrom(viewType)) return new MvxFragmentPresentationAttribute { ViewType = viewType, ViewModelType = viewModelType };
            return base.CreateDefaultPresentationAttribute(viewType, viewModelType);
        }

        /// <summary>Shows the fragment in its host: at once when the host activity is on top, else after showing the host.</summary>
        protected virtual void ShowFragment(Type view, MvxFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
            if (attribute.FragmentHostViewType != null) { ShowNestedFragment(view, attribute, request); return; }
            var current = CurrentActivity;
            if (attribute.ActivityHostViewModelType != null && !(current is IMvxView v && v.ViewModel?.GetType() == attribute.ActivityHostViewModelType))
            {
                lock (_pendingFragments) _pendingFragments.Add((attribute, request));
                Show(MvxViewModelRequest.GetDefaultRequest(attribute.ActivityHostViewModelType));
                return;
            }
            if (current == null) throw new MvxException("Cannot show fragment {0}: no activity", view.Name);
            PerformShowFragmentTransaction(current.SupportFragmentManager, attribute, request);
        }

        /// <summary>Shows fragments waiting for this host activity (the host calls it once it is created).</summary>
        public virtual void ShowPendingFragments(Activity host)
        {
            List<(MvxFragmentPresentationAttribute attribute, MvxViewModelRequest request)> ready;
            lock (_pendingFragments)
            {
                ready = _pendingFragments.Where(p => host is IMvxView v && v.ViewModel?.GetType() == p.attribute.ActivityHostViewModelType).ToList();
                foreach (var r in ready) _pendingFragments.Remove(r);
            }
            foreach (var r in ready) PerformShowFragmentTransaction(((FragmentActivity)host).SupportFragmentManager, r.attribute, r.request);
        }

        protected virtual void ShowNestedFragment(Type view, MvxFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
            var host = GetFragmentByViewType(attribute.FragmentHostViewType);
            if (host == null) throw new NullReferenceException("Fragment host not found when trying to show View " + view.Name + " as Nested Fragment");
            PerformShowFragmentTransaction(host.ChildFragmentManager, attribute, request);
        }

        protected virtual void PerformShowFragmentTransaction(FragmentManager fragmentManager, MvxFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
            var tag = attribute.Tag ?? attribute.ViewType.FullName;
            var fragment = (attribute.IsCacheableFragment ? fragmentManager.FindFragmentByTag(tag) : null) ?? CreateFragment(attribute, request);
            if (fragment is IMvxFragmentView view && view.ViewModel == null) view.ViewModel = MvxViewModelLoading.Load(request, null);
            var transaction = fragmentManager.BeginTransaction();
            if (attribute.EnterAnimation != int.MinValue && attribute.ExitAnimation != int.MinValue)
                transaction.SetCustomAnimations(attribute.EnterAnimation, attribute.ExitAnimation);
            if (attribute.AddToBackStack) transaction.AddToBackStack(tag);
            transaction.Replace(attribute.FragmentContentId, fragment, tag);
            transaction.RunOnCommit(new Java.Lang.Runnable(() => { if (fragment.IsAdded && fragment.View?.Parent != null) ViewShown((fragment as IMvxFragmentView)?.ViewModel); }));
            transaction.CommitAllowingStateLoss();
        }

        protected virtual Fragment CreateFragment(MvxFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
            var fragment = (Fragment)Activator.CreateInstance(attribute.ViewType);
            var bundle = new Bundle();
            if (Mvx.CanResolve<IMvxJsonConverter>() && Mvx.TryResolve(out MvvmCross.Core.ViewModels.IMvxNavigationSerializer serializer))
                bundle.PutString("__mvxViewModelRequest", serializer.Serializer.SerializeObject(new MvxViewModelRequest(request.ViewModelType) { ParameterValues = request.ParameterValues, PresentationValues = request.PresentationValues }));
            fragment.Arguments = bundle;
            if (fragment is IMvxFragmentView view && request is MvxViewModelInstanceRequest ir) view.ViewModel = ir.ViewModelInstance;
            return fragment;
        }

        protected virtual void ShowDialogFragment(Type view, MvxDialogFragmentPresentationAttribute attribute, MvxViewModelRequest request)
        {
            var fragment = (DialogFragment)CreateFragment(attribute, request);
            if (fragment is IMvxFragmentView v && v.ViewModel == null) v.ViewModel = MvxViewModelLoading.Load(request, null);
            fragment.Cancelable = attribute.Cancelable;
            fragment.Show(CurrentFragmentManager, attribute.ViewType.FullName);
            if (fragment.IsAdded) ViewShown((fragment as IMvxFragmentView)?.ViewModel);
        }

        protected virtual Fragment GetFragmentByViewType(Type type)
        {
            if (type == null) return null;
            var fm = CurrentFragmentManager;
            if (fm == null) return null;
            return Find(fm, type);
        }
        static Fragment Find(FragmentManager fm, Type type)
        {
            foreach (var f in fm.Fragments)
            {
                if (f.GetType() == type) return f;
                var nested = Find(f.ChildFragmentManager, type);
                if (nested != null) return nested;
            }
            return null;
        }

        protected virtual bool CloseFragment(IMvxViewModel viewModel, MvxFragmentPresentationAttribute attribute)
        {
            var fm = attribute.FragmentHostViewType != null ? GetFragmentByViewType(attribute.FragmentHostViewType)?.ChildFragmentManager : CurrentFragmentManager;
            if (fm == null) return false;
            var fragment = fm.Fragments.FirstOrDefault(f => f is IMvxFragmentView v && v.ViewModel == viewModel);
            if (fragment == null) return false;
            if (fm.BackStackEntryCount > 0) { fm.PopBackStackImmediate(); return true; }
            fm.BeginTransaction().Remove(fragment).Commit();
            return true;
        }

        protected virtual bool CloseFragmentDialog(IMvxViewModel viewModel, MvxDialogFragmentPresentationAttribute attribute)
        {
            var fragment = CurrentFragmentManager?.Fragments.OfType<DialogFragment>().FirstOrDefault(f => f is IMvxFragmentView v && v.ViewModel == viewModel);
            fragment?.Dismiss();
            return fragment != null;
        }
    }
}

namespace MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates
{
    public interface IMvxTemplateSelector
    {
        int GetItemViewType(object forItemObject);
        int GetItemLayoutId(int fromViewType);
    }

    public abstract class MvxTemplateSelector<TItem> : IMvxTemplateSelector where TItem : class
    {
        public int GetItemViewType(object forItemObject) => SelectItemViewType(forItemObject as TItem);
        public abstract int GetItemLayoutId(int fromViewType);
        protected abstract int SelectItemViewType(TItem forItemObject);
    }

    public class MvxDefaultTemplateSelector : IMvxTemplateSelector
    {
        public MvxDefaultTemplateSelector() { }
        public MvxDefaultTemplateSelector(int itemTemplateId) { ItemTemplateId = itemTemplateId; }
        public int ItemTemplateId { get; set; }
        public int GetItemViewType(object forItemObject) => ItemTemplateId;
        public int GetItemLayoutId(int fromViewType) => ItemTemplateId;
    }
}

namespace MvvmCross.Droid.Support.V7.RecyclerView.AttributeHelpers
{
    using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;

    public static class MvxRecyclerViewAttributeExtensions
    {
        /// <summary>The template selector named by the MvxTemplateSelector attribute (a type name), else a default selector for MvxItemTemplate.</summary>
        public static IMvxTemplateSelector BuildItemTemplateSelector(this Context context, IAttributeSet attrs)
        {
            var name = attrs?.GetAttributeValue(null, "MvxTemplateSelector");
            var templateId = MvvmCross.Binding.Droid.Views.MvxAttributeHelpers.ReadListItemTemplateId(context, attrs);
            if (!string.IsNullOrEmpty(name))
            {
                var type = Type.GetType(name) ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name, false)).FirstOrDefault(t => t != null);
                if (type == null) throw new MvxException("Can't build template selector based on type name {0}", name);
                return (IMvxTemplateSelector)Activator.CreateInstance(type);
            }
            return new MvxDefaultTemplateSelector(templateId);
        }
    }
}

namespace MvvmCross.Droid.Support.V7.RecyclerView
{
    using MvvmCross.Droid.Support.V7.RecyclerView.AttributeHelpers;
    using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;
    using RecyclerViewWidget = Android.Support.V7.Widget.RecyclerView;

    public interface IMvxRecyclerAdapter
    {
        bool ReloadOnAllItemsSourceSets { get; set; }
        IEnumerable ItemsSource { get; set; }
        int ItemCount { get; }
        IMvxTemplateSelector ItemTemplateSelector { get; set; }
        ICommand ItemClick { get; set; }
        ICommand ItemLongClick { get; set; }
        object GetItem(int position);
        void NotifyDataSetChanged();
        void NotifyDataSetChanged(NotifyCollectionChangedEventArgs e);
    }

    public interface IMvxRecyclerViewHolder : IMvxBindingContextOwner
    {
        object DataContext { get; set; }
        ICommand Click { get; set; }
        ICommand LongClick { get; set; }
        void OnAttachedToWindow();
        void OnDetachedFromWindow();
        void OnViewRecycled();
        int Id { get; set; }
    }

    /// <summary>A view holder whose binding context follows its item; clicks on the item view run Click/LongClick with the item.</summary>
    public class MvxRecyclerViewHolder : RecyclerViewWidget.ViewHolder, IMvxRecyclerViewHolder
    {
        ICommand _click, _longClick;
        bool _clickSubscribed, _longClickSubscribed;
        public MvxRecyclerViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView) { BindingContext = context; }
        public MvxRecyclerViewHolder(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership) { }
        public IMvxBindingContext BindingContext { get; set; }
        public object DataContext { get => BindingContext.DataContext; set => BindingContext.DataContext = value; }
        public int Id { get; set; }
        public ICommand Click
        {
            get => _click;
            set { _click = value; if (_click != null && !_clickSubscribed) { ItemView.Click += OnItemViewClick; _clickSubscribed = true; } }
        }
        public ICommand LongClick
        {
            get => _longClick;
            set { _longClick = value; if (_longClick != null && !_longClickSubscribed) { ItemView.LongClick += OnItemViewLongClick; _longClickSubscribed = true; } }
        }
        protected virtual void OnItemViewClick(object sender, EventArgs e) { if (_click?.CanExecute(DataContext) == true) _click.Execute(DataContext); }
        protected virtual void OnItemViewLongClick(object sender, View.LongClickEventArgs e) { if (_longClick?.CanExecute(DataContext) == true) { _longClick.Execute(DataContext); e.Handled = true; } }
        public virtual void OnAttachedToWindow() { }
        public virtual void OnDetachedFromWindow() { }
        public virtual void OnViewRecycled() { DataContext = null; }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_clickSubscribed) ItemView.Click -= OnItemViewClick;
                if (_longClickSubscribed) ItemView.LongClick -= OnItemViewLongClick;
                BindingContext?.ClearAllBindings();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>A recycler adapter over an items source, one view holder per item bound to it, its template chosen by the selector.</summary>
    public class MvxRecyclerAdapter : RecyclerViewWidget.Adapter, IMvxRecyclerAdapter
    {
        readonly IMvxAndroidBindingContext _bindingContext;
        IEnumerable _itemsSource;
        IDisposable _subscription;
        IMvxTemplateSelector _itemTemplateSelector;
        public MvxRecyclerAdapter() : this(MvxAndroidBindingContextHelpers.Current()) { }
        public MvxRecyclerAdapter(IMvxAndroidBindingContext bindingContext) { _bindingContext = bindingContext; }
        public MvxRecyclerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        protected IMvxAndroidBindingContext BindingContext => _bindingContext;
        public bool ReloadOnAllItemsSourceSets { get; set; }
        public ICommand ItemClick { get; set; }
        public ICommand ItemLongClick { get; set; }
        [MvvmCross.Binding.Attributes.MvxSetToNullAfterBinding]
        public virtual IEnumerable ItemsSource { get => _itemsSource; set => SetItemsSource(value); }
        public virtual IMvxTemplateSelector ItemTemplateSelector
        {
            get => _itemTemplateSelector;
            set { if (_itemTemplateSelector == value) return; _itemTemplateSelector = value; if (_itemsSource != null) NotifyDataSetChanged(); }
        }
        public override int ItemCount => _itemsSource.Count();
        public virtual object GetItem(int position) => _itemsSource.ElementAt(position);
        public override int GetItemViewType(int position) => ItemTemplateSelector.GetItemViewType(GetItem(position));
        public override RecyclerViewWidget.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemBindingContext = new MvxAndroidBindingContext(parent.Context, _bindingContext?.LayoutInflaterHolder);
            return new MvxRecyclerViewHolder(InflateViewForHolder(parent, viewType, itemBindingContext), itemBindingContext) { Click = ItemClick, LongClick = ItemLongClick };
        }
        protected virtual View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext)
            => bindingContext.BindingInflate(ItemTemplateSelector.GetItemLayoutId(viewType), parent, false);
        public override void OnBindViewHolder(RecyclerViewWidget.ViewHolder holder, int position) => ((IMvxRecyclerViewHolder)holder).DataContext = GetItem(position);
        public override void OnViewAttachedToWindow(Java.Lang.Object holder) { base.OnViewAttachedToWindow(holder); ((IMvxRecyclerViewHolder)holder).OnAttachedToWindow(); }
        public override void OnViewDetachedFromWindow(Java.Lang.Object holder) { base.OnViewDetachedFromWindow(holder); ((IMvxRecyclerViewHolder)holder).OnDetachedFromWindow(); }
        public override void OnViewRecycled(Java.Lang.Object holder) { base.OnViewRecycled(holder); ((IMvxRecyclerViewHolder)holder).OnViewRecycled(); }
        protected virtual void SetItemsSource(IEnumerable value)
        {
            if (ReferenceEquals(_itemsSource, value) && !ReloadOnAllItemsSourceSets) return;
            _subscription?.Dispose();
            _subscription = null;
            _itemsSource = value;
            if (_itemsSource is INotifyCollectionChanged observable) _subscription = observable.WeakSubscribe(OnItemsSourceCollectionChanged);
            NotifyDataSetChanged();
        }
        protected virtual void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => NotifyDataSetChanged(e);
        public virtual void NotifyDataSetChanged(NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add: NotifyItemRangeInserted(e.NewStartingIndex, e.NewItems.Count); break;
                case NotifyCollectionChangedAction.Move: for (int i = 0; i < e.NewItems.Count; i++) NotifyItemMoved(e.OldStartingIndex + i, e.NewStartingIndex + i); break;
                case NotifyCollectionChangedAction.Replace: NotifyItemRangeChanged(e.NewStartingIndex, e.NewItems.Count); break;
                case NotifyCollectionChangedAction.Remove: NotifyItemRangeRemoved(e.OldStartingIndex, e.OldItems.Count); break;
                default: NotifyDataSetChanged(); break;
            }
        }
    }

    /// <summary>A recycler view over an MvxRecyclerAdapter (items source, template selector, item clicks).</summary>
    public class MvxRecyclerView : RecyclerViewWidget
    {
        public MvxRecyclerView(Context context, IAttributeSet attrs) : this(context, attrs, 0, new MvxRecyclerAdapter()) { }
        public MvxRecyclerView(Context context, IAttributeSet attrs, int defStyle) : this(context, attrs, defStyle, new MvxRecyclerAdapter()) { }
        public MvxRecyclerView(Context context, IAttributeSet attrs, int defStyle, IMvxRecyclerAdapter adapter) : base(context, attrs, defStyle)
        {
            if (adapter == null) return;
            if (GetLayoutManager() == null) SetLayoutManager(new Android.Support.V7.Widget.LinearLayoutManager(context));
            adapter.ItemTemplateSelector = context.BuildItemTemplateSelector(attrs);
            Adapter = adapter;
        }
        protected MvxRecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public new IMvxRecyclerAdapter Adapter
        {
            get => GetAdapter() as IMvxRecyclerAdapter;
            set
            {
                var existing = Adapter;
                if (existing == value) return;
                if (value != null && existing != null)
                {
                    value.ItemsSource = existing.ItemsSource;
                    value.ItemTemplateSelector = existing.ItemTemplateSelector;
                    value.ItemClick = existing.ItemClick;
                    value.ItemLongClick = existing.ItemLongClick;
                    SwapAdapter((RecyclerViewWidget.Adapter)value, false);
                }
                else SetAdapter((RecyclerViewWidget.Adapter)value);
                if (existing != null) existing.ItemsSource = null;
            }
        }
        [MvvmCross.Binding.Attributes.MvxSetToNullAfterBinding]
        public IEnumerable ItemsSource { get => Adapter?.ItemsSource; set { if (Adapter != null) Adapter.ItemsSource = value; } }
        public int ItemTemplateId
        {
            get => (ItemTemplateSelector as MvxDefaultTemplateSelector)?.ItemTemplateId ?? throw new InvalidOperationException("If you don't want to use single item-template RecyclerView Adapter you can't change it's IMvxTemplateSelector to anything other than MvxDefaultTemplateSelector");
            set
            {
                if (!(ItemTemplateSelector is MvxDefaultTemplateSelector s)) throw new InvalidOperationException("If you don't want to use single item-template RecyclerView Adapter you can't change it's IMvxTemplateSelector to anything other than MvxDefaultTemplateSelector");
                s.ItemTemplateId = value;
                Adapter?.NotifyDataSetChanged();
            }
        }
        public IMvxTemplateSelector ItemTemplateSelector { get => Adapter?.ItemTemplateSelector; set { if (Adapter != null) Adapter.ItemTemplateSelector = value; } }
        public ICommand ItemClick { get => Adapter?.ItemClick; set { if (Adapter != null) Adapter.ItemClick = value; } }
        public ICommand ItemLongClick { get => Adapter?.ItemLongClick; set { if (Adapter != null) Adapter.ItemLongClick = value; } }
    }
}

namespace MvvmCross.Plugins.Location.Fused.Droid
{
    using MvvmCross.Plugins.Location;

    /// <summary>The fused location plugin for Android: registers a location watcher over the device's location manager.</summary>
    public class Plugin : MvvmCross.Platform.Plugins.IMvxPlugin
    {
        public void Load() => Mvx.RegisterSingleton<IMvxLocationWatcher>(() => new MvxAndroidFusedLocationWatcher());
    }

    public class MvxAndroidFusedLocationWatcher : Java.Lang.Object, IMvxLocationWatcher, Android.Locations.ILocationListener
    {
        Android.Locations.LocationManager _manager;
        Action<MvxGeoLocation> _success;
        Action<MvxLocationError> _error;
        public bool Started { get; private set; }
        public MvxGeoLocation CurrentLocation { get; private set; }
        public MvxGeoLocation LastSeenLocation { get; private set; }
        public event EventHandler<MvxValueEventArgs<MvxLocationPermission>> OnPermissionChanged;
        public void Start(MvxLocationOptions options, Action<MvxGeoLocation> success, Action<MvxLocationError> error)
        {
            if (Started) throw new MvxException("You cannot start the MvxLocation service more than once");
            _success = success; _error = error;
            var context = Android.App.Application.Context;
            var granted = context.CheckSelfPermission(Android.Manifest.Permission.AccessFineLocation) == Android.Content.PM.Permission.Granted
                || context.CheckSelfPermission(Android.Manifest.Permission.AccessCoarseLocation) == Android.Content.PM.Permission.Granted;
            OnPermissionChanged?.Invoke(this, new MvxValueEventArgs<MvxLocationPermission>(granted ? MvxLocationPermission.Granted : MvxLocationPermission.Denied));
            if (!granted) { error?.Invoke(new MvxLocationError(MvxLocationErrorCode.PermissionDenied)); return; }
            _manager = (Android.Locations.LocationManager)context.GetSystemService(Context.LocationService);
            Started = true;
            // This stub ignores the options passed to Start. It always asks the platform
            // LocationManager for GPS updates every 1000 ms with no minimum distance. MvvmCross's
            // fused plugin instead goes through the Google Play Services fused location provider
            // and takes the update interval, movement threshold and accuracy from the options.
            _manager.RequestLocationUpdates(Android.Locations.LocationManager.GpsProvider, 1000, 0, this);
        }
        public void Stop() { _manager?.RemoveUpdates(this); Started = false; }
        public void OnLocationChanged(Android.Locations.Location location)
        {
            var geo = new MvxGeoLocation { Timestamp = DateTimeOffset.FromUnixTimeMilliseconds(location.Time), Coordinates = new MvxCoordinates { Latitude = location.Latitude, Longitude = location.Longitude, Accuracy = location.Accuracy, Altitude = location.Altitude } };
            CurrentLocation = geo; LastSeenLocation = geo;
            _success?.Invoke(geo);
        }
        public void OnProviderDisabled(string provider) => _error?.Invoke(new MvxLocationError(MvxLocationErrorCode.ServiceUnavailable));
        public void OnProviderEnabled(string provider) { }
        public void OnStatusChanged(string provider, Android.Locations.Availability status, Bundle extras) { }
    }
}
