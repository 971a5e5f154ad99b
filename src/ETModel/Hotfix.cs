using System;
using ILRuntime.Runtime.Generated;

namespace ETModel
{
    /// <summary>
    /// The script layer's side: the ILRuntime domain it runs in, with this layer's bindings.
    /// </summary>
    public sealed class Hotfix
    {
        public ILRuntime.Runtime.Enviorment.AppDomain AppDomain { get; private set; }

        public Action OnApplicationQuit;

        public void CreateAppDomain()
        {
            this.AppDomain = new ILRuntime.Runtime.Enviorment.AppDomain();
            CLRBindings.Initialize(this.AppDomain);
        }
    }
}
