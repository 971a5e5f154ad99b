/*
 * Redirects interpreted calls of ETModel.AppTypeHelper.Is to a native stub that compares two
 * AppType values; Register has to run on the domain before interpreted code calls Is.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class ETModel_AppTypeHelper_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            MethodBase method;
            Type[] args;
            Type type = typeof(ETModel.AppTypeHelper);
            args = new Type[]{typeof(ETModel.AppType), typeof(ETModel.AppType)};
            method = type.GetMethod("Is", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Is_0);
        }


        static StackObject* Is_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // With two arguments, the result overwrites the first argument's slot at esp minus
            // two, so the call pops two slots and pushes one.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            // Arguments come off in reverse: esp minus one holds the last parameter, type, and esp
            // minus two holds baseType; each slot is freed once read.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            ETModel.AppType @type = (ETModel.AppType)typeof(ETModel.AppType).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            ETModel.AppType @baseType = (ETModel.AppType)typeof(ETModel.AppType).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // The real call keeps the declared order, baseType first; its bool is stored as
            // Integer 1 or 0.
            var result_of_this_method = ETModel.AppTypeHelper.Is(@baseType, @type);

            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }
    }
}
