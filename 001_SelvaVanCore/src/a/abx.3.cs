/*
 * Declares the parameterless delegate type ConstantTable uses to hold its resource-name function,
 * qeq.
 */
namespace a
{
    internal sealed partial class abx
    {
        private delegate string ResourceNameProvider();
    }
}
