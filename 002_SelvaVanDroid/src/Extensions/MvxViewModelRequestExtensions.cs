/*
 * Builds a support Fragment for an MvvmCross view model request. It finds the view type registered
 * for the request's view model and forms a Java class name from that type. It then instantiates
 * the fragment by that name, with the optional argument bundle.
 */
using Android.Content;
using Android.Support.V4.App;

using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using MvvmCross.Platform;

namespace SelvaVan.Droid.Extensions
{
    public static class MvxViewModelRequestExtensions
    {
        public static Fragment CreateFragment(this MvxViewModelRequest request, Context context, Android.OS.Bundle bundle = null)
        {
            var toCreate = Mvx.Resolve<IMvxViewsContainer>().GetViewType(request.ViewModelType);

            return Fragment.Instantiate(context, FragmentJavaName(toCreate), bundle);
        }

        public static string FragmentJavaName(this System.Type fragmentType)
            => PackageJavaName(fragmentType) + fragmentType.Name;

        /// <summary>
        /// The namespace is lower-cased and followed by a dot. For example, namespace
        /// SelvaVan.Droid.Fragments and type HomeFragment give
        /// selvavan.droid.fragments.HomeFragment. A type with no namespace yields just its name.
        /// </summary>
        public static string PackageJavaName(System.Type type)
        {
            var packageToLoad = type.Namespace ?? "";
            if (packageToLoad.Length > 0)
                packageToLoad = packageToLoad.ToLowerInvariant() + ".";

            return packageToLoad;
        }
    }
}
