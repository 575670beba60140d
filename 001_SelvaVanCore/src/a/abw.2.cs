/*
 * Declares the delegate type abw uses to hold a key-to-string function such as yez.
 */
namespace a
{
    internal sealed partial class abw
    {
        private delegate string StringDecoder(int key);
    }
}
