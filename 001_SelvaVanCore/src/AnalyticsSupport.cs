namespace SelvaVan.Core
{
    using System;

    /// <summary>
    /// Two values returned together, e.g. the analytics name and category of a view model.
    /// </summary>
    public sealed class Pair<TFirst, TSecond>
    {
        public TFirst First { get; }
        public TSecond Second { get; }

        public Pair(TFirst first, TSecond second)
        {
            First = first;
            Second = second;
        }
    }

    /// <summary>
    /// Argument checks for constructors.
    /// </summary>
    public static class Argument
    {
        public static void IsNotNullOrWhiteSpace(string value, string paramName)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                throw new ArgumentException("Value cannot be null or white space.", paramName);
            }
        }
    }

    /// <summary>
    /// Names the view model type a view model stands for; analytics are then read from that type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class MvxViewModelAttribute : Attribute
    {
        public string ViewModelName { get; }

        public MvxViewModelAttribute(string viewModelName)
        {
            ViewModelName = viewModelName;
        }
    }

    public static class ObjectTypeExtensions
    {
        /// <summary>
        /// The runtime type of the instance.
        /// </summary>
        public static Type GetCurrentType(this object instance)
        {
            return instance.GetType();
        }
    }
}
