// Stand-in for ILRuntime's binding API: a CLR adaptor that wraps a script-defined instance.
namespace ILRuntime.Runtime.Enviorment
{
    public interface CrossBindingAdaptorType
    {
        object ILInstance { get; }
    }
}
