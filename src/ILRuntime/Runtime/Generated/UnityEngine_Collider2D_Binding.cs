/*
 * Lets interpreted code call two Collider2D setters: isTrigger, which takes a bool, and offset,
 * which takes a Vector2. The two stubs differ only in how they decode the top argument slot.
 * Register must run once on the AppDomain to install both, and each stub pops the value and the
 * collider instance and pushes nothing.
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
    internal class UnityEngine_Collider2D_Binding
    {
        public static unsafe void Register(AppDomain app)
        {
            // DeclaredOnly restricts the lookup to members declared on Collider2D, so each setter
            // must be declared there rather than on a base type.
            BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            MethodBase method;
            Type[] args;
            Type type = typeof(UnityEngine.Collider2D);
            args = new Type[] { typeof(bool) };
            method = type.GetMethod("set_isTrigger", flags, null, args, null);
            app.RegisterCLRMethodRedirection(method, set_isTrigger_0);
            args = new Type[] { typeof(UnityEngine.Vector2) };
            method = type.GetMethod("set_offset", flags, null, args, null);
            app.RegisterCLRMethodRedirection(method, set_offset_1);
        }

        /// <summary>
        /// The bool is read in place as Value == 1 and its slot is not freed; only the instance
        /// slot is.
        /// </summary>
        private static unsafe StackObject* set_isTrigger_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* ret = ILIntepreter.Minus(__esp, 2);
            StackObject* ptr = ILIntepreter.Minus(__esp, 1);
            bool value = ptr->Value == 1;
            ptr = ILIntepreter.Minus(__esp, 2);
            UnityEngine.Collider2D instance = (UnityEngine.Collider2D)typeof(UnityEngine.Collider2D).CheckCLRTypes(StackObject.ToObject(ptr, domain, __mStack));
            __intp.Free(ptr);
            instance.isTrigger = value;
            return ret;
        }

        /// <summary>
        /// The Vector2 takes the object path: it is converted through ToObject and CheckCLRTypes,
        /// and its slot is freed before the instance slot beneath it.
        /// </summary>
        private static unsafe StackObject* set_offset_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* ret = ILIntepreter.Minus(__esp, 2);
            StackObject* ptr = ILIntepreter.Minus(__esp, 1);
            UnityEngine.Vector2 offset = (UnityEngine.Vector2)typeof(UnityEngine.Vector2).CheckCLRTypes(StackObject.ToObject(ptr, domain, __mStack));
            __intp.Free(ptr);
            ptr = ILIntepreter.Minus(__esp, 2);
            UnityEngine.Collider2D instance = (UnityEngine.Collider2D)typeof(UnityEngine.Collider2D).CheckCLRTypes(StackObject.ToObject(ptr, domain, __mStack));
            __intp.Free(ptr);
            instance.offset = offset;
            return ret;
        }
    }
}
