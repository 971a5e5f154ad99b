// Stand-in for ILRuntime's binding API: the helpers the bindings use to convert arguments and match generic methods.
using System;
using System.Linq;
using System.Reflection;

namespace ILRuntime.CLR.Utils
{
    public static class Extensions
    {
        /// <summary>
        /// Converts a value read off the stack to the parameter type: an Integer slot carries bools
        /// (1 is true) and enums as well as ints.
        /// </summary>
        public static object CheckCLRTypes(this Type pt, object obj)
        {
            if (obj is int i)
            {
                if (pt == typeof(bool))
                {
                    return i == 1;
                }
                if (pt.IsEnum)
                {
                    return Enum.ToObject(pt, i);
                }
            }
            return obj;
        }
    }
}

namespace ILRuntime.Runtime
{
    public static class Extensions
    {
        public static bool MatchGenericParameters(MethodInfo m, Type[] genericArguments, Type returnType, params Type[] parameters)
        {
            if (!m.IsGenericMethodDefinition || m.GetGenericArguments().Length != genericArguments.Length)
            {
                return false;
            }
            MethodInfo closed;
            try
            {
                closed = m.MakeGenericMethod(genericArguments);
            }
            catch (ArgumentException)
            {
                // The arguments break the method's constraints.
                return false;
            }
            return closed.ReturnType == returnType && closed.GetParameters().Select(p => p.ParameterType).SequenceEqual(parameters);
        }
    }
}
