/*
 * Routes BoxCollider2D.size assignments from interpreted code to set_size_0, which Register binds
 * under the exact Vector2 signature.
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
    internal class UnityEngine_BoxCollider2D_Binding
    {
        public static unsafe void Register(AppDomain app)
        {
            // DeclaredOnly means only members declared on BoxCollider2D itself are searched.
            BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            MethodBase method;
            Type[] args;
            Type type = typeof(UnityEngine.BoxCollider2D);
            args = new Type[] { typeof(UnityEngine.Vector2) };
            method = type.GetMethod("set_size", flags, null, args, null);
            app.RegisterCLRMethodRedirection(method, set_size_0);
        }

        /// <summary>
        /// Both slots hold objects: the Vector2 on top and the collider below are each turned into
        /// managed values and freed, top first, and ret on the collider slot pops both.
        /// </summary>
        private static unsafe StackObject* set_size_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* ret = ILIntepreter.Minus(__esp, 2);
            StackObject* ptr = ILIntepreter.Minus(__esp, 1);
            UnityEngine.Vector2 size = (UnityEngine.Vector2)typeof(UnityEngine.Vector2).CheckCLRTypes(StackObject.ToObject(ptr, domain, __mStack));
            __intp.Free(ptr);
            ptr = ILIntepreter.Minus(__esp, 2);
            UnityEngine.BoxCollider2D instance = (UnityEngine.BoxCollider2D)typeof(UnityEngine.BoxCollider2D).CheckCLRTypes(StackObject.ToObject(ptr, domain, __mStack));
            __intp.Free(ptr);
            instance.size = size;
            return ret;
        }
    }
}
