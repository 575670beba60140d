/*
 * Names six source and destination pairings for a transfer, numbered 0 to 5 in declaration order,
 * so reordering members changes their values.
 */
using Newtonsoft.Json;
namespace SelvaVan.Core.Models.API.Transfer.GetPendingTransfers
{
    public enum TransferSourceDestination
    {
         Accounts,                  
         ToOtherMembers,         
         AccountToACHPayee,        
         ACHPayeeToAccount,          
         AccountToLinkedAccount,     
         LinkedAccountToAccount  
    }
}
