/*
 * Registers ILRuntime redirections for ResourcesHelper. Load<T> is closed over GameObject after a
 * scan of generic definitions by name, and the parameterless LoadVideoTexture is found by exact
 * signature. Each handler takes its arguments from the interpreter stack, calls the static native
 * method, and pushes the returned Unity object in place of the slots it used.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class ETModel_ResourcesHelper_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(ETModel.ResourcesHelper);

            Dictionary<string, List<MethodInfo>> genericMethods = new Dictionary<string, List<MethodInfo>>();
            List<MethodInfo> methodList = null;
            foreach (MethodInfo info in type.GetMethods())
            {
                if (info.IsGenericMethodDefinition)
                {
                    if (!genericMethods.TryGetValue(info.Name, out methodList))
                    {
                        methodList = new List<MethodInfo>();
                        genericMethods[info.Name] = methodList;
                    }
                    methodList.Add(info);
                }
            }
            // Only Load<GameObject> is redirected; Load with any other type argument gets no
            // handler here.
            args = new Type[] { typeof(UnityEngine.GameObject) };
            if (genericMethods.TryGetValue("Load", out methodList))
            {
                foreach (MethodInfo info in methodList)
                {
                    // Matches the type argument, a GameObject return type and one string
                    // parameter. The first match is closed and registered, and the search stops.
                    if (ILRuntime.Runtime.Extensions.MatchGenericParameters(info, args, typeof(UnityEngine.GameObject), new Type[] { typeof(string) }))
                    {
                        method = info.MakeGenericMethod(args);
                        app.RegisterCLRMethodRedirection(method, Load_0);
                        break;
                    }
                }
            }
            args = new Type[] { };
            method = type.GetMethod("LoadVideoTexture", flag, null, args, null);
            // LoadVideoTexture is looked up with an empty parameter list, which matches its
            // parameterless declaration.
            app.RegisterCLRMethodRedirection(method, LoadVideoTexture_1);
        }

        static StackObject* Load_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // This is a static call with one argument, so the path slot is both the top slot and
            // the slot the result is written to.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            StackObject* ptr = ILIntepreter.Minus(__esp, 1);
            string path = (string)ILRuntime.CLR.Utils.Extensions.CheckCLRTypes(typeof(string), StackObject.ToObject(ptr, __domain, __mStack));
            __intp.Free(ptr);

            // The returned asset is pushed as it is; Resources.Load gives null when nothing exists
            // at the path.
            UnityEngine.GameObject result = ETModel.ResourcesHelper.Load<UnityEngine.GameObject>(path);
            return ILIntepreter.PushObject(__ret, __mStack, result, false);
        }

        static StackObject* LoadVideoTexture_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            // There are no arguments, so the RenderTexture is pushed at the current top.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            UnityEngine.RenderTexture result = ETModel.ResourcesHelper.LoadVideoTexture();
            return ILIntepreter.PushObject(__ret, __mStack, result, false);
        }
    }
}
