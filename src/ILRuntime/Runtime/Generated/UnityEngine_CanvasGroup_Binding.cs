/*
 * Routes CanvasGroup.alpha assignments from interpreted code to set_alpha_0, which Register finds
 * by its exact float signature.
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
    internal partial class UnityEngine_CanvasGroup_Binding
    {
        /// <summary>
        /// Must run once on the AppDomain before interpreted calls to the setter are routed here.
        /// </summary>
        public static unsafe void Register(AppDomain app)
        {
            BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            MethodBase method;
            Type[] args;
            Type type = typeof(UnityEngine.CanvasGroup);
            args = new Type[] { typeof(float) };
            method = type.GetMethod("set_alpha", flags, null, args, null);
            app.RegisterCLRMethodRedirection(method, set_alpha_0);
        }

        /// <summary>
        /// The float sits in the top slot as raw bits and is reinterpreted in place without being
        /// freed. The CanvasGroup instance below it is converted, freed and assigned, and returning
        /// ret pops both slots.
        /// </summary>
        private static unsafe StackObject* set_alpha_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* ret = ILIntepreter.Minus(__esp, 2);
            StackObject* ptr = ILIntepreter.Minus(__esp, 1);
            float value = *(float*)&ptr->Value;
            ptr = ILIntepreter.Minus(__esp, 2);
            UnityEngine.CanvasGroup instance = (UnityEngine.CanvasGroup)typeof(UnityEngine.CanvasGroup).CheckCLRTypes(StackObject.ToObject(ptr, domain, __mStack));
            __intp.Free(ptr);
            instance.alpha = value;
            return ret;
        }
    }
}
