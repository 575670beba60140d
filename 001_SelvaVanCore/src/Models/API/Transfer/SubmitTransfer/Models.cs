/*
 * Transfer submission with full source and destination account records, amount, memo and date; a
 * converter fixes the text form of the date.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using SelvaVan.Core.Models.API.Transfer.SubmitTransfer;
using System;
using System.Globalization;
using SelvaVan.Core.Models.API.Transfer.Accounts;

namespace SelvaVan.Core.Models.API.Transfer.SubmitTransfer
{
    public class Request : BaseAPIRequest
    {
        public TransferAccountInfo SourceAccount;
        public TransferAccountInfo DestinationAccount;
        public decimal Amount;
        public string Memo;

        [JsonConverter(typeof (MonthDayYearDateConverter))]
        public DateTime TransferDate;

        public string SubAccountId;
        public bool IsPriorYear;
    }

    public class MonthDayYearDateConverter : IsoDateTimeConverter
    {
        public MonthDayYearDateConverter()
        {
            // Month, day and four-digit year separated by slashes, in the invariant culture so the
            // text doesn't change with the device's culture.
            DateTimeFormat = "MM/dd/yyyy";
            Culture = CultureInfo.InvariantCulture;
        }
    }
}
