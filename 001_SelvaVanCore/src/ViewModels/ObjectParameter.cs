/*
 * Carries a value as JSON text: Of or the typed constructor serializes it once, and Object parses
 * that text again on every read.
 */
using Newtonsoft.Json;

namespace SelvaVan.Core.ViewModels
{
    public static class ObjectParameter
    {
        public static ObjectParameter<TObject> Of<TObject>(TObject obj)
        {
            return new ObjectParameter<TObject>(obj);
        }
    }

    public sealed class ObjectParameter<TObject>
    {
        public string JSON { get; set; }

        /// <summary>
        /// Each read builds a fresh instance from JSON, so edits to a returned object are not kept.
        /// </summary>
        public TObject Object => JsonConvert.DeserializeObject<TObject>(JSON);

        public ObjectParameter(TObject obj)
        {
            JSON = JsonConvert.SerializeObject(obj);
        }
        public ObjectParameter()
        {
            JSON = "";
        }

    }
}
