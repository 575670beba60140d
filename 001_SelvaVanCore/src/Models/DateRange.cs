/*
 * Holds a From and To date pair; the constructor stores both without checking their order.
 */
namespace SelvaVan.Core.Models
{
    using System;

    public class DateRange
    {
        public DateTime From { get; set; }
        public DateTime To { get; set; }

        public DateRange(DateTime from, DateTime to)
        {
            From = from;
            To = to;
        }
    }
}
