/*
 * Lets interpreted code call two Camera members: the instance method ScreenToWorldPoint and the
 * static main getter. Both return values, which the stubs push back onto the interpreter stack
 * with PushObject.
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
    internal class UnityEngine_Camera_Binding
    {
        public static unsafe void Register(AppDomain app)
        {
            BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            MethodBase method;
            Type[] args;
            Type type = typeof(UnityEngine.Camera);
            args = new Type[] { typeof(UnityEngine.Vector3) };
            method = type.GetMethod("ScreenToWorldPoint", flags, null, args, null);
            app.RegisterCLRMethodRedirection(method, ScreenToWorldPoint_0);
            args = new Type[0];
            method = type.GetMethod("get_main", flags, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_main_1);
        }

        /// <summary>
        /// Consumes the Vector3 on top and the camera below it. The Vector3 result is pushed
        /// starting at ret, the camera's old slot, and the pointer PushObject returns becomes the
        /// new top.
        /// </summary>
        private static unsafe StackObject* ScreenToWorldPoint_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* ret = ILIntepreter.Minus(__esp, 2);
            StackObject* ptr = ILIntepreter.Minus(__esp, 1);
            UnityEngine.Vector3 position = (UnityEngine.Vector3)typeof(UnityEngine.Vector3).CheckCLRTypes(StackObject.ToObject(ptr, domain, __mStack));
            __intp.Free(ptr);
            ptr = ILIntepreter.Minus(__esp, 2);
            UnityEngine.Camera instance = (UnityEngine.Camera)typeof(UnityEngine.Camera).CheckCLRTypes(StackObject.ToObject(ptr, domain, __mStack));
            __intp.Free(ptr);
            UnityEngine.Vector3 result = instance.ScreenToWorldPoint(position);
            return ILIntepreter.PushObject(ret, __mStack, result, false);
        }

        /// <summary>
        /// Static getter with no arguments, so nothing is popped and the main camera, which may be
        /// null, is pushed at the current top.
        /// </summary>
        private static unsafe StackObject* get_main_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            // Subtracting zero leaves the stack pointer unchanged; ret only names the push
            // position.
            StackObject* ret = ILIntepreter.Minus(__esp, 0);
            UnityEngine.Camera result = UnityEngine.Camera.main;
            return ILIntepreter.PushObject(ret, __mStack, result, false);
        }
    }
}
