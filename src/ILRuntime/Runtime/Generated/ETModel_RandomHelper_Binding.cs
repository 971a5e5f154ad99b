/*
 * Registers an ILRuntime redirection so that interpreted calls to RandomHelper.Random(int, int)
 * run a handler. The handler reads both ints straight off the interpreter stack and calls the
 * native method.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class ETModel_RandomHelper_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(ETModel.RandomHelper);
            args = new Type[] { typeof(int), typeof(int) };
            method = type.GetMethod("Random", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Random_0);
        }

        static StackObject* Random_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            // Arguments sit in push order, so max is the top slot and min is the one below. The
            // result overwrites min's slot, which becomes the new top at __ret + 1.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            int max = ILIntepreter.Minus(__esp, 1)->Value;
            int min = ILIntepreter.Minus(__esp, 2)->Value;

            int result = ETModel.RandomHelper.Random(min, max);

            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result;
            return __ret + 1;
        }
    }
}
