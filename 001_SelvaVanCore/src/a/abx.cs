/*
 * Typed accessors into ConstantTable's arrays, plus an entry point that rebuilds an array from
 * bytes. The first accessor call loads the whole table from the embedded resource.
 */
namespace a
{
    using System;
    internal sealed partial class abx
    {
        /// <summary>
        /// abv.hql reads indexes 0, 4, 126 and 127, so Ints must hold at least 128 entries. An
        /// index out of range throws IndexOutOfRangeException.
        /// </summary>
        public static int yey(int index)
        {
            return ConstantTable.Instance.Ints[index];
        }

        public static long yez(int index)
        {
            return ConstantTable.Instance.Longs[index];
        }

        public static float qep(int index)
        {
            return ConstantTable.Instance.Singles[index];
        }

        public static double xje(int index)
        {
            return ConstantTable.Instance.Doubles[index];
        }

        public static System.Array xjf(byte[] data)
        {
            // The stream returned by ace.yey is disposed once ReadArray returns.
            using (System.IO.MemoryStream stream = ace.yey(new System.IO.MemoryStream(data)))
                return ConstantTable.ReadArray(stream);
        }

        public static string qeq()
        {
            char[] chars = "8,3\u000C5".ToCharArray();
            int index = chars.Length;
            // Each character is XORed with 126, from last to first. The result names
            // ConstantTable's resource.
            while ((index = index - 1) >= 0)
                chars[index] = (char)(chars[index] ^ 126);
            return new string(chars);
        }
    }
}
