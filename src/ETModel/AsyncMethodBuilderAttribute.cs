namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// The compiler finds the builder of an awaitable return type through this attribute, which
    /// net48 lacks.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = false)]
    internal sealed class AsyncMethodBuilderAttribute : Attribute
    {
        public AsyncMethodBuilderAttribute(Type builderType)
        {
        }
    }
}
