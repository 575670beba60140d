using MvvmCross.Platform;

namespace SelvaVan.Core.Services
{
    /// <summary>
    /// One comes first, so default(AccessLevel) is One, not Unknown or None. An unset field therefore
    /// reads as level One.
    /// </summary>
    public enum AccessLevel
    {
        One,
        Two,
        Three,
        Unknown,
        None,
        Anonymous,
        Session,
        RefreshTokenRetrieved,
        Locked,
        NOTU,
        NoLongerAuthenticated,
        NoAccess,
        TokenCacheValid,
        Active,
        Full,
        Bank,
        DeviceNonPrimary,
        VerifiedCustomer,
        Customer,
        Inactive,
        Authenticated,
        Limited,
        Elevated,
        NONE = None
    }
}
