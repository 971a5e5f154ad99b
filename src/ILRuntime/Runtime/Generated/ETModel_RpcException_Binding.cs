/*
 * Registers an ILRuntime redirection for the RpcException(int, string) constructor. Interpreted
 * code that creates this exception then builds the native object through Ctor_0 and receives it on
 * the stack.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class ETModel_RpcException_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(ETModel.RpcException);
            args = new Type[] { typeof(int), typeof(string) };
            method = type.GetConstructor(flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Ctor_0);
        }

        static StackObject* Ctor_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The constructor's two arguments fill the slots, and the new exception replaces
            // error's slot, which is the lower of the two.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            StackObject* ptr = ILIntepreter.Minus(__esp, 1);
            string message = (string)ILRuntime.CLR.Utils.Extensions.CheckCLRTypes(typeof(string), StackObject.ToObject(ptr, __domain, __mStack));
            __intp.Free(ptr);

            ptr = ILIntepreter.Minus(__esp, 2);
            // error is an int stored inline in the slot, so it is read from Value and needs no
            // Free, unlike the string above.
            int error = ptr->Value;

            ETModel.RpcException result = new ETModel.RpcException(error, message);
            return ILIntepreter.PushObject(__ret, __mStack, result, false);
        }
    }
}
