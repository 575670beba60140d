/*
 * Data shape for one account transaction. Transaction and expiration dates are DateTime while
 * PostDate stays a string. Amounts are split into principal, escrow, interest, fee, deposit and
 * withdrawal parts, and Pending flags a pending entry.
 */
using System;

namespace SelvaVan.Core.Models.API.Account
{
    public class TransactionInfo
    {
        public DateTime TransactionDate;
        public DateTime ExpirationDate;
        public string TransactionCode;
        public string TransactionTypeString;
        public string Description;
        public string DetailDescription;
        public string CheckNumber;
        public decimal TransactionAmount;
        public decimal Balance;
        public decimal PreviousAvailable;
        public decimal Principal;
        public decimal Escrow;
        public decimal Interest;
        public string TransactionSequenceNum;
        public decimal Fee;
        public decimal Adjustment;
        public decimal Deposit;
        public decimal Withdrawal;
        public decimal EscrowAmount;
        public decimal PaidAmount;
        public decimal EscrowBalance;
        public string PostDate;
        public string AccountId;
        public bool Pending;
    }
}
