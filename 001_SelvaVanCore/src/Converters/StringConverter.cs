/*
 * A Newtonsoft.Json converter for string properties that acts only when reading: it rewrites JSON
 * string tokens and turns other scalar tokens into text.
 */
using System;
using System.Text.RegularExpressions;
using MvvmCross.Platform.Converters;
using Newtonsoft.Json;

namespace SelvaVan.Core.Converters
{
    public class StringConverter : JsonConverter
    {
        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(value as string);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.String)
            {
                var value = reader.Value as string;
                var parentheticalPattern = @"\(([^)]*)\)";

                // Lower-cases each bracketed span, brackets included, so "Fee (ATM Withdrawal)"
                // becomes "Fee (atm withdrawal)". This runs before the "actual" check, so
                // bracketed text can trigger it.
                value = Regex.Replace(value, parentheticalPattern, m => m.Groups[0].Captures[0].Value.ToLower());

                var isActual = value.Contains("actual");

                // Text containing "actual" returns early, with only "tOrig" shortened and no HTML
                // decoding.
                if (isActual)
                {
                    value = value.Replace("tOrig", "Orig");
                    return value;
                }

                value = value.Replace("OrigTransaction", "Orig");
                value = value.Replace("ORIG TRANSACTION", "");
                // This replacement happens before HtmlDecode, so "&%*" ends up as a non-breaking
                // space character.
                value = value.Replace("&%*", "&nbsp;");

                return System.Net.WebUtility.HtmlDecode(value);
            }

            // Numbers and booleans become their ToString text; a null token stays null.
            var s = reader.Value;
            return s == null ? null : s.ToString();
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(string);
        }
    }
}
