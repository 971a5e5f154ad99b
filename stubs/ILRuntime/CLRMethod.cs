// Stand-in for ILRuntime's binding API: the interpreter's handle on a bound CLR method.
namespace ILRuntime.CLR.Method
{
    public class CLRMethod
    {
    }
}
