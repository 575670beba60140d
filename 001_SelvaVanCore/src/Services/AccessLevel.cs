using MvvmCross.Platform;
using SelvaVan.Core.Util.Constants;

namespace SelvaVan.Core.Services
{
    /// <summary>
    /// Unknown comes last, so default(AccessLevel) is One, not Unknown. An unset field therefore
    /// reads as level One.
    /// </summary>
    public enum AccessLevel
    {
        One,
        Two,
        Three,
        Unknown
    }
}
