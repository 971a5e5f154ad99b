/*
 * Loads every asset of an AssetBundle file into memory and indexes the assets twice: by bundle
 * name in bundleDict, and by asset name alone in globalDict. LoadBundle fills both maps and then
 * unloads the bundle object while keeping the loaded assets, so GetAsset and GetGlobalAssets only
 * read the maps. UnloadBundle drops a bundle's map and unloads its assets that are not
 * GameObjects, but globalDict keeps its entries for them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Object = UnityEngine.Object;

namespace ETModel
{
	public class ResourcesComponent: Component
	{
		public static ResourcesComponent Instance { get; set; }

        private AssetBundleManifest abManifest;
        private string[] dependencies;
        private Dictionary<string, Dictionary<string, Object>> bundleDict = new Dictionary<string, Dictionary<string, Object>>();
        private Dictionary<string, Object> globalDict = new Dictionary<string, Object>();

        public void LoadBundle(string bundleName)
        {
            //load ab
            string loadName = GamePath.Instance.GetURLPath(bundleName);
            AssetBundle assetBundle = AssetBundle.LoadFromFile(loadName);

            if (bundleDict.ContainsKey(bundleName))
            {
                Log.Error("重复资源加载: " + bundleName);
                ResourcesComponent.Instance.UnloadBundle(bundleName);
            }

            //reload ab object
            Object[] objs = assetBundle.LoadAllAssets();
            Dictionary<string, Object> assetDict = new Dictionary<string, Object>();
            for (int i = 0; i < objs.Length; i++)
            {
                Object item = objs[i];
                assetDict[item.name] = item;
                // Assets with the same name overwrite earlier ones, and in globalDict a later
                // bundle replaces a name from any earlier bundle.
                globalDict[item.name] = item;
            }
            bundleDict[bundleName] = assetDict;
            // Unload(false) frees the bundle but keeps the loaded asset objects that the maps
            // refer to.
            assetBundle.Unload(false);
        }

        public Object GetAsset(string bundleName, string prefab)
        {
            Dictionary<string, Object> dict;
            if (!bundleDict.TryGetValue(bundleName, out dict))
            {
                Log.Error("没有找到资源: " + bundleName);
                return null;
            }
            Object bundleObject = null;
            if (!dict.TryGetValue(prefab, out bundleObject))
            {
                Log.Error("没有找到资源: " + prefab);
                return null;
            }
            return bundleObject;
        }

        //卸载ab包
        public void UnloadBundle(string bundleName)
        {
            Dictionary<string, Object> dict;
            if (!bundleDict.TryGetValue(bundleName, out dict))
                return;
            foreach (Object item in dict.Values)
            {
                if (!(item is GameObject))
                {
                    // GameObjects are skipped because Resources.UnloadAsset cannot unload them.
                    Resources.UnloadAsset(item);
                }
            }
            dict.Clear();
            bundleDict.Remove(bundleName);
        }

        public T GetGlobalAssets<T>(string prefab) where T : Object
        {
            Object resource;
            globalDict.TryGetValue(prefab, out resource);
            // An unknown name leaves resource null, so the cast returns null. An asset of another
            // type makes the cast throw InvalidCastException.
            return (T)resource;
        }

        public override void Dispose()
        {

        }
    }
}
