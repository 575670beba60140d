/*
 * Account kinds numbered 0 to 2. It is separate from the API AccountType of the same name.
 */
namespace SelvaVan.Core.Models
{
    public enum AccountType
    {
        Savings = 0,
        Checking = 1,
        AldevoMember = 2
    }
}
