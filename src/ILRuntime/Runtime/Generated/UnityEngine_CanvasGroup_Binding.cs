using System;
using System.Reflection;
using AppDomain = ILRuntime.Runtime.Enviorment.AppDomain;

namespace ILRuntime.Runtime.Generated
{
    internal partial class UnityEngine_CanvasGroup_Binding
    {
        /// <summary>
        /// Binds the alpha setter by its accessor name and exact float parameter, so scripts
        /// writing alpha reach the stub directly.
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
    }
}
