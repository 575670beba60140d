using SelvaVan.Core.Models.API.CardManagement;
using Newtonsoft.Json;
using System;

namespace SelvaVan.Core.Converters
{
    public class CardTypeStringConverter : JsonConverter
    {
        public override bool CanRead { get { return true; } }
        public override bool CanWrite { get { return false; } }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            => throw new NotSupportedException();

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            switch (reader.TokenType)
            {
                case JsonToken.String:
                    string s = reader.Value as string;

                    switch (s)
                    {
                        // The JSON strings are matched against the model type names, so renaming
                        // those classes changes which values match.
                        case "VisaDebitCardInfo":
                            return CardInfoType.VisaDebitCard;
                        case "MasterCardDebitCardInfo":
                            return CardInfoType.MasterCardDebitCard;
                        default:
                            // A card kind the card-management screens test (Debit, Credit, ATM) is read
                            // by its name; any other string, including an empty one, maps to
                            // VisaCreditCard. Only tokens that are not strings give Unknown.
                            return Enum.TryParse(s, out CardInfoType kind) ? kind : CardInfoType.VisaCreditCard;
                    }
            }

            return CardInfoType.Unknown;
        }

        /// <summary>
        /// Declared only for string members; the converter returns a CardInfoType rather than a
        /// string.
        /// </summary>
        public override bool CanConvert(Type objectType) => objectType == typeof(string);
    }
}
