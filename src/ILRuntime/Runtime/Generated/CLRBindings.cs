/*
 * Passes one ILRuntime AppDomain to the Register method of each generated binding class, for a
 * fixed list of model and UnityEngine types. Initialize must run before interpreted code calls
 * those types, so that their calls go through the registered bindings. A type left out of this
 * list gets no binding.
 */
namespace ILRuntime.Runtime.Generated
{
    public class CLRBindings
    {
        public static void Initialize(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            ETModel_AppHelper_Binding.Register(app);
            ETModel_AppTypeHelper_Binding.Register(app);
            ETModel_RandomHelper_Binding.Register(app);
            ETModel_ResourcesComponent_Binding.Register(app);
            ETModel_ResourcesHelper_Binding.Register(app);
            ETModel_RpcException_Binding.Register(app);
            ETModel_SDKManager_Binding.Register(app);
            UnityEngine_AudioSource_Binding.Register(app);
            UnityEngine_Behaviour_Binding.Register(app);
            UnityEngine_BoxCollider2D_Binding.Register(app);
            UnityEngine_Camera_Binding.Register(app);
            UnityEngine_CanvasGroup_Binding.Register(app);
            UnityEngine_CircleCollider2D_Binding.Register(app);
            UnityEngine_Collider2D_Binding.Register(app);
        }
    }
}
