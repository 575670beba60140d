/*
 * Exposes the resource-backed string table through yey and supplies yez, which derives a short
 * string from a key. ResourceStrings uses yez(0) as its resource name.
 */
namespace a
{
    internal sealed partial class abw
    {
        public static string yey(int key)
        {
            return ResourceStrings.Instance.Lookup(key);
        }

        public static string yez(int key)
        {
            char[] chars = "ØîøýÊ".ToCharArray();
            int index = chars.Length;
            // Each character is XORed with 136 and with the key, working from the last character
            // to the first.
            while ((index = index - 1) >= 0)
                chars[index] = (char)(chars[index] ^ 136 ^ key);
            return new string(chars);
        }
    }
}
