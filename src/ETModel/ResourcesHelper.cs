/*
 * Thin wrappers over Resources.Load: Load<T> loads any type by path, and LoadVideoTexture loads
 * one fixed RenderTexture path.
 */
using UnityEngine;
using Object = UnityEngine.Object;

namespace ETModel
{
	public static  class ResourcesHelper
	{
		public static T Load<T>(string path) where T : Object
		{
            return Resources.Load<T>(path);
        }

        #region test
        public static RenderTexture LoadVideoTexture()
        {
            return Resources.Load<RenderTexture>("Test/Videos/testRenderTexture");
        }
        #endregion
    }
}
