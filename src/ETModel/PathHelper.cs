/*
 * Returns a WWWCache folder path under Application.persistentDataPath, recomputed on each read; it
 * does not create the folder.
 */
using System.IO;
using UnityEngine;

namespace ETModel
{
    public static class PathHelper
    {
        /// <summary>
        /// Where downloads are cached.
        /// </summary>
        public static string WWWCachePath
        {
            get
            {
                return Path.Combine(Application.persistentDataPath, "WWWCache");
            }
        }
    }
}
