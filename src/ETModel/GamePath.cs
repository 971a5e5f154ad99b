/*
 * Singleton that builds a bundle location by joining Application.streamingAssetsPath and the
 * bundle name with Path.Combine. An absolute bundle name replaces the base path.
 */
using System.IO;
using UnityEngine;

namespace ETModel
{
    public class GamePath
    {
        public static GamePath Instance { get; } = new GamePath();

        /// <summary>
        /// Bundles ship in StreamingAssets.
        /// </summary>
        public string GetURLPath(string bundleName)
        {
            return Path.Combine(Application.streamingAssetsPath, bundleName);
        }
    }
}
