/*
 * Registers ILRuntime redirections for ResourcesComponent, so interpreted code calls its members
 * through handlers that take arguments off the interpreter stack and invoke the native object
 * directly. Register looks up the Instance getter, LoadBundle, GetAsset and UnloadBundle by exact
 * signature. It then scans the generic method definitions to close GetGlobalAssets over AudioClip
 * only. Each handler reads arguments from the top slot downward, frees each object slot after
 * converting it, and calls the method on the instance held in the lowest slot. Any result is
 * pushed where that lowest slot was.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class ETModel_ResourcesComponent_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(ETModel.ResourcesComponent);
            args = new Type[] { };
            // The static property getter is found under its compiled accessor name, get_Instance,
            // with no parameters.
            method = type.GetMethod("get_Instance", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_Instance_0);
            args = new Type[] { typeof(string) };
            method = type.GetMethod("LoadBundle", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadBundle_1);
            args = new Type[] { typeof(string), typeof(string) };
            method = type.GetMethod("GetAsset", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetAsset_2);
            args = new Type[] { typeof(string) };
            method = type.GetMethod("UnloadBundle", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, UnloadBundle_3);

            // Open generic definitions are grouped by name, so that a definition can be matched
            // and then closed with MakeGenericMethod below.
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
            // Only the AudioClip instantiation is redirected; this method registers no handler for
            // GetGlobalAssets with any other type argument.
            args = new Type[] { typeof(UnityEngine.AudioClip) };
            if (genericMethods.TryGetValue("GetGlobalAssets", out methodList))
            {
                foreach (MethodInfo info in methodList)
                {
                    // MatchGenericParameters checks the definition against the type argument, an
                    // AudioClip return type and a single string parameter. The first match is
                    // closed and registered, and then the loop stops.
                    if (ILRuntime.Runtime.Extensions.MatchGenericParameters(info, args, typeof(UnityEngine.AudioClip), new Type[] { typeof(string) }))
                    {
                        method = info.MakeGenericMethod(args);
                        app.RegisterCLRMethodRedirection(method, GetGlobalAssets_4);
                        break;
                    }
                }
            }
        }

        static StackObject* get_Instance_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            // A static getter takes no stack arguments, so the result goes where the stack top
            // already is.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            ETModel.ResourcesComponent result = ETModel.ResourcesComponent.Instance;
            object resultObject = result;
            // An adaptor that wraps an interpreted object is unwrapped, so the script side
            // receives its ILInstance instead of the adaptor.
            if (resultObject is CrossBindingAdaptorType)
            {
                return ILIntepreter.PushObject(__ret, __mStack, ((CrossBindingAdaptorType)resultObject).ILInstance, false);
            }
            return ILIntepreter.PushObject(__ret, __mStack, result, false);
        }

        static StackObject* LoadBundle_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Two slots are used: the instance, which was pushed first, and then bundleName.
            // Because the call returns nothing, the stack ends at __ret.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            StackObject* ptr = ILIntepreter.Minus(__esp, 1);
            // CheckCLRTypes converts the stack value to the CLR string type before the cast.
            string bundleName = (string)ILRuntime.CLR.Utils.Extensions.CheckCLRTypes(typeof(string), StackObject.ToObject(ptr, __domain, __mStack));
            // Free releases the slot's hold on the managed object once its value has been
            // extracted.
            __intp.Free(ptr);

            ptr = ILIntepreter.Minus(__esp, 2);
            ETModel.ResourcesComponent instance = (ETModel.ResourcesComponent)ILRuntime.CLR.Utils.Extensions.CheckCLRTypes(typeof(ETModel.ResourcesComponent), StackObject.ToObject(ptr, __domain, __mStack));
            __intp.Free(ptr);

            instance.LoadBundle(bundleName);
            return __ret;
        }

        static StackObject* GetAsset_2(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Three slots hold instance, bundleName and prefab. Prefab is on top because it was
            // pushed last, and the returned object replaces the instance slot.
            StackObject* __ret = ILIntepreter.Minus(__esp, 3);

            StackObject* ptr = ILIntepreter.Minus(__esp, 1);
            string prefab = (string)ILRuntime.CLR.Utils.Extensions.CheckCLRTypes(typeof(string), StackObject.ToObject(ptr, __domain, __mStack));
            __intp.Free(ptr);

            ptr = ILIntepreter.Minus(__esp, 2);
            string bundleName = (string)ILRuntime.CLR.Utils.Extensions.CheckCLRTypes(typeof(string), StackObject.ToObject(ptr, __domain, __mStack));
            __intp.Free(ptr);

            ptr = ILIntepreter.Minus(__esp, 3);
            ETModel.ResourcesComponent instance = (ETModel.ResourcesComponent)ILRuntime.CLR.Utils.Extensions.CheckCLRTypes(typeof(ETModel.ResourcesComponent), StackObject.ToObject(ptr, __domain, __mStack));
            __intp.Free(ptr);

            UnityEngine.Object result = instance.GetAsset(bundleName, prefab);
            // The result is pushed at __ret, and the returned pointer marks the new stack top.
            return ILIntepreter.PushObject(__ret, __mStack, result, false);
        }

        static StackObject* UnloadBundle_3(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Same layout as LoadBundle_1: the instance is below, bundleName is on top, and
            // nothing is returned.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            StackObject* ptr = ILIntepreter.Minus(__esp, 1);
            string bundleName = (string)ILRuntime.CLR.Utils.Extensions.CheckCLRTypes(typeof(string), StackObject.ToObject(ptr, __domain, __mStack));
            __intp.Free(ptr);

            ptr = ILIntepreter.Minus(__esp, 2);
            ETModel.ResourcesComponent instance = (ETModel.ResourcesComponent)ILRuntime.CLR.Utils.Extensions.CheckCLRTypes(typeof(ETModel.ResourcesComponent), StackObject.ToObject(ptr, __domain, __mStack));
            __intp.Free(ptr);

            instance.UnloadBundle(bundleName);
            return __ret;
        }

        static StackObject* GetGlobalAssets_4(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Handles only GetGlobalAssets<AudioClip>, the single instantiation registered above.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            StackObject* ptr = ILIntepreter.Minus(__esp, 1);
            string prefab = (string)ILRuntime.CLR.Utils.Extensions.CheckCLRTypes(typeof(string), StackObject.ToObject(ptr, __domain, __mStack));
            __intp.Free(ptr);

            ptr = ILIntepreter.Minus(__esp, 2);
            ETModel.ResourcesComponent instance = (ETModel.ResourcesComponent)ILRuntime.CLR.Utils.Extensions.CheckCLRTypes(typeof(ETModel.ResourcesComponent), StackObject.ToObject(ptr, __domain, __mStack));
            __intp.Free(ptr);

            // The native generic is called with AudioClip fixed, so the cast inside
            // GetGlobalAssets throws if the asset stored under prefab is of another type.
            UnityEngine.AudioClip result = instance.GetGlobalAssets<UnityEngine.AudioClip>(prefab);
            return ILIntepreter.PushObject(__ret, __mStack, result, false);
        }
    }
}
