/*
 * Registers ILRuntime redirections for three static SDKManager methods, each looked up by exact
 * signature: SendGameRecord, which takes a string, and the parameterless QuitUnity and GoReport.
 * The handlers forward interpreted calls to the native static methods. None of them returns a
 * value, so each leaves the stack top at the first slot its arguments used.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class ETModel_SDKManager_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits lookup to members declared on SDKManager itself, and Public
            // leaves out methods that are not public.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(ETModel.SDKManager);
            args = new Type[] { typeof(string) };
            method = type.GetMethod("SendGameRecord", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, SendGameRecord_0);
            args = new Type[] { };
            method = type.GetMethod("QuitUnity", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, QuitUnity_1);
            args = new Type[] { };
            method = type.GetMethod("GoReport", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GoReport_2);
        }

        static StackObject* SendGameRecord_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // One string argument: its slot is read, converted and freed, and after the call the
            // stack top returns to that slot.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            StackObject* ptr = ILIntepreter.Minus(__esp, 1);
            string record = (string)ILRuntime.CLR.Utils.Extensions.CheckCLRTypes(typeof(string), StackObject.ToObject(ptr, __domain, __mStack));
            __intp.Free(ptr);

            ETModel.SDKManager.SendGameRecord(record);
            return __ret;
        }

        static StackObject* QuitUnity_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            // With no arguments and a void call, the stack pointer comes back unchanged.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            ETModel.SDKManager.QuitUnity();
            return __ret;
        }

        static StackObject* GoReport_2(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            // Same pattern as QuitUnity_1.
            ETModel.SDKManager.GoReport();
            return __ret;
        }
    }
}
