/*
 * Gives a new BundleDownloader an empty queue of pending bundle names and empty sets for
 * downloaded and failed ones when it wakes.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.Networking;

namespace ETModel
{
    [ObjectSystem]
    public class BundleDownloaderAwakeSystem : AwakeSystem<BundleDownloader>
    {
        public override void Awake(BundleDownloader self)
        {
            self.bundles = new Queue<string>();
            self.downloadedBundles = new HashSet<string>();
            self.downloadedErrors = new HashSet<string>();
        }
    }
}
