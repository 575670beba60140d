/*
 * Bill-payment request fields: source account, payee, withdraw date, amount, memo, frequency and
 * number of payments.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace SelvaVan.Core.Models.API.BillPay.AddEditRequest
{
	public class Request : BaseAPIRequest
	{
		/// <summary>
		/// Starts as an empty string, not null.
		/// </summary>
		public string PaymentId = "";
		public string FromAccount; 
		public string ToPayeeId;	
		public DateTime WithdrawDate;
		public decimal Amount ;
		public int Id;	
		public string Memo;		
		public int Frequency;		
		public int NumberOfPayments;
	}
}
