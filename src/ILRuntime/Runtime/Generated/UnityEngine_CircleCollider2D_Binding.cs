using System;
using System.Reflection;
using AppDomain = ILRuntime.Runtime.Enviorment.AppDomain;

namespace ILRuntime.Runtime.Generated
{
    internal partial class UnityEngine_CircleCollider2D_Binding
    {
        /// <summary>
        /// radius is declared on CircleCollider2D itself, so the DeclaredOnly lookup finds its
        /// setter here.
        /// </summary>
        public static unsafe void Register(AppDomain app)
        {
            BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            MethodBase method;
            Type[] args;
            Type type = typeof(UnityEngine.CircleCollider2D);
            args = new Type[] { typeof(float) };
            method = type.GetMethod("set_radius", flags, null, args, null);
            app.RegisterCLRMethodRedirection(method, set_radius_0);
        }
    }
}
