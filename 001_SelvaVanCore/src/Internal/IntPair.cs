/*
 * Holds two integers as a mutable value type whose fields default to zero.
 */
namespace SelvaVan.Core.Internal
{
    internal struct IntPair
    {
        public int First;
        public int Second;
    }
}
