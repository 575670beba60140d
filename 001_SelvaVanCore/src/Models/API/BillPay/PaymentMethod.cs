namespace SelvaVan.Core.Models.API.BillPay
{
    /// <summary>
    /// How a bill is paid; NOTSET is 10, apart from the real methods.
    /// </summary>
    public enum PaymentMethod
    {
        //Legacy notes: Wasnt able to find a desktop mapping
        ELECTRONIC = 0,
        CHECK = 1,
        EXPEDITED = 2,
        NOTSET = 10
    }
}
