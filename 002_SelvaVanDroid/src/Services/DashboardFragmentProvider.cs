/*
 * Keeps one fragment per concrete fragment type so dashboard code can look up the live instance by
 * type. Registering replaces any earlier fragment of the same type. Unregistering keeps the key
 * but stores null, so Provide returns null both for types never registered and for unregistered
 * ones.
 */
using MvvmCross.Droid.Support.V7.AppCompat;
using System;
using System.Collections.Generic;
using Android.Support.V4.App;

namespace SelvaVan.Droid.Services
{
    public class DashboardFragmentProvider : IDashboardFragmentProvider
    {
        private IDictionary<Type, Fragment> _dashboardFragmentLookup = new Dictionary<Type, Fragment>();

        public Fragment Provide(Type toProvide)
        {
            if (!_dashboardFragmentLookup.ContainsKey(toProvide))
            {
                return null;
            }
            return _dashboardFragmentLookup[toProvide];
        }

        public void Register(Fragment item)
        {
            _dashboardFragmentLookup[item.GetType()] = item;
        }

        public void Unregister(Fragment item)
        {
            _dashboardFragmentLookup[item.GetType()] = null;
        }
    }
}
