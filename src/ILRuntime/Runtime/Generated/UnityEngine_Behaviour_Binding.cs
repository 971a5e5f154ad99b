/*
 * Lets interpreted code set Behaviour.enabled through a stub. Register finds set_enabled by its
 * exact bool signature and binds set_enabled_0, which reads the bool from the top slot and the
 * instance from the slot below, frees the instance slot and assigns the value.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using AppDomain = ILRuntime.Runtime.Enviorment.AppDomain;

namespace ILRuntime.Runtime.Generated
{
    internal class UnityEngine_Behaviour_Binding
    {
        public static unsafe void Register(AppDomain app)
        {
            BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            MethodBase method;
            Type[] args;
            Type type = typeof(UnityEngine.Behaviour);
            args = new Type[] { typeof(bool) };
            method = type.GetMethod("set_enabled", flags, null, args, null);
            app.RegisterCLRMethodRedirection(method, set_enabled_0);
        }

        /// <summary>
        /// Pops two slots and pushes nothing; only a stored 1 enables the behaviour, and any other
        /// value disables it.
        /// </summary>
        private static unsafe StackObject* set_enabled_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* ret = ILIntepreter.Minus(__esp, 2);
            StackObject* ptr = ILIntepreter.Minus(__esp, 1);
            bool value = ptr->Value == 1;
            ptr = ILIntepreter.Minus(__esp, 2);
            UnityEngine.Behaviour instance = (UnityEngine.Behaviour)typeof(UnityEngine.Behaviour).CheckCLRTypes(StackObject.ToObject(ptr, domain, __mStack));
            __intp.Free(ptr);
            instance.enabled = value;
            return ret;
        }
    }
}
