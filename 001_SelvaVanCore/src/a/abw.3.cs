/*
 * Loads a table of strings from an embedded resource once, when Instance is first used, and
 * answers lookups by integer key. The resource name comes from yez(0), and the stream passes
 * through ace.yey before any reading.
 */
namespace a
{
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    internal sealed partial class abw
    {
        private sealed class ResourceStrings
        {
            /// <summary>
            /// Declared before Instance because static initializers run in textual order, so this
            /// must be set before the constructor uses it.
            /// </summary>
            private static readonly StringDecoder resourceName = yez;

            public static readonly ResourceStrings Instance = new ResourceStrings();

            private Dictionary<int, string> strings;

            private ResourceStrings()
            {
                MemoryStream stream = ace.yey(typeof(ResourceStrings).GetTypeInfo().Assembly.GetManifestResourceStream(resourceName(0)));
                long length = stream.Length;
                BinaryReader reader = new BinaryReader(stream);
                this.strings = new Dictionary<int, string>();
                // Each key is the string's starting stream offset plus 54, XORed with 9715. For
                // example, a string at offset 0 gets key 54 ^ 9715 = 9669. Offsets only increase,
                // so keys do not repeat.
                while (stream.Position < length)
                    this.strings.Add(((int)stream.Position + 54) ^ 9715, reader.ReadString());
            }

            public string Lookup(int key)
            {
                // An unknown key throws KeyNotFoundException.
                return this.strings[key];
            }
        }
    }
}
