/*
 * Decimal From and To bounds; the parameterless constructor leaves both at zero, the other stores
 * them unchecked.
 */
namespace SelvaVan.Core.Models
{
    using System;

    public class Range
    {
        public decimal From { get; set; }
        public decimal To { get; set; }

        public Range()
        {
        }

        public Range(decimal from, decimal to)
        {
            From = from;
            To = to;
        }
    }
}
