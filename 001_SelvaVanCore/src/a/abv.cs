/*
 * Computes a 32-bit hash of a string by XOR-and-multiply over its characters, taking the start
 * index, stride, seed and multiplier from abx's constant table.
 */
namespace a
{
    internal sealed class abv
    {
        internal static uint hql(string value)
        {
            uint hash = default(uint);
            int index = default(int);
            // A null string skips the loop and returns zero.
            if (value != null)
            {
                index = abx.yey(0);
                hash = (uint)abx.yey(126);
                for (; index < value.Length; index += abx.yey(4))
                {
                    hash = (value[index] ^ hash) * (uint)abx.yey(127);
                }
            }
            return hash;
        }
    }
}
