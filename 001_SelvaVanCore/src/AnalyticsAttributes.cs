namespace SelvaVan.Core
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using Conditions;
    using MvvmCross.Core.ViewModels;

    /// <summary>
    /// An attribute that has name and category providing additional information for analytics purposes.
    /// </summary>
    public sealed class AnalyticsAttribute : Attribute
    {
        /// <summary>
        /// Gets the name for the screen used in analytics.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; }

        /// <summary>
        /// Gets the category for the view model used in analytics.
        /// </summary>
        /// <value>The category.</value>
        public string Category { get; }

        public AnalyticsAttribute(string name, string category = null)
        {
            Argument.IsNotNullOrWhiteSpace(name, nameof(name));

            Name = name;
            Category = category;
        }
    }

    /// <summary>
    /// Reads the analytics name and category for a view model, returning a pair of nulls when no
    /// analytics attribute is found.
    /// </summary>
    public static class AnalyticsAttributeExtensions
    {
        public static Pair<string,string> GetAnalyticsInfo(this IMvxViewModel viewModel)
        {
            var type = viewModel.GetCurrentType();

            // A view model carrying MvxViewModelAttribute is looked up by the type named there, so
            // the analytics attribute is read from that type rather than from the instance's own
            // type.
            var attribute = GetAttribute<MvxViewModelAttribute>(type);
            if (attribute != null)
            {
                type = Type.GetType(attribute.ViewModelName);
            }

            var analyticsAttribute =  GetAttribute<AnalyticsAttribute>(type);  
            if (analyticsAttribute != null)
            {
                return new Pair<string, string>(analyticsAttribute.Name, analyticsAttribute.Category);
            }

            return new Pair<string, string>(null, null);
        }

        public static IEnumerable<T> GetAttributes<T>(this Type objectType) where T : Attribute
        {
            // Passing true also returns attributes inherited from base types.
            var attributes = objectType.GetTypeInfo().GetCustomAttributes(true).ToArray();
            return attributes.Where(att => att is T).Cast<T>();
        }

        public static T GetAttribute<T>(this Type objectType) where T : Attribute
        {
            var attributes =  GetAttributes<T>(objectType);
            // When several matches exist, only the first one returned by reflection is used; none
            // gives null.
            return attributes.FirstOrDefault();
        }
    }
}
