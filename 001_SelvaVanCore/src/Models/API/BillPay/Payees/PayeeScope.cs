namespace SelvaVan.Core.Models.API.BillPay.Payees
{
    /// <summary>
    /// Whether a payee is shared by all users or added by this one.
    /// </summary>
    public enum PayeeScope
    {
        // Legacy notes: AddPayeeToList code is scope = Global || scope = User
        GLOBAL = 0,
        USER = 1,
        NOTSET = 10
    }
}
