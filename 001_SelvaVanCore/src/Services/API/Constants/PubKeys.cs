/*
 * Exposes one shared, fixed list of seven key strings for other code to read.
 */
using System.Collections.Generic;

namespace SelvaVan.Core.Services.API.Constants
{
    public static class PubKeys
    {
        /// <summary>
        /// readonly only stops the field being replaced; the backing array rejects Add or Remove
        /// but still lets an entry be overwritten.
        /// </summary>
        public static readonly IList<string> ValidKeys = new[]
        {
            "CC1164780D310BF7F5876FA0529DC876",
            "CAEBB839127B1E4F5B861B532DF87D8D",
            "2FD149285F1E1214D04C461815B59EC1",
            "AA1F09F375D69C56D5896CCFB9A646E8",
            "DADA28FA88D9D3FE2718169162FF8EA8",
            "PUBLIC_KEY_HASH_6",
            "PUBLIC_KEY_HASH_7",
        };
    }
}
