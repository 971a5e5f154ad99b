/*
 * Awake systems that initialize a WWWInfo from a URL plus either a texture or raw bytes.
 */
using UnityEngine;

namespace ETModel
{
    [ObjectSystem]
    public class WWWInfoTexture2DAwakeSystem : AwakeSystem<WWWInfo, string, Texture2D>
    {
        /// <summary>
        /// Entries built through this system start as in progress (Begin) with one reference.
        /// </summary>
        public override void Awake(WWWInfo self, string url, Texture2D texture2D)
        {
            self.State = WWWInfo.StateType.Begin;
            self.Texture = texture2D;
            self.Url = url;
            self.RefCount = 1;
        }
    }

    [ObjectSystem]
    public class WWWInfoBytesAwakeSystem : AwakeSystem<WWWInfo, string, byte[]>
    {
        /// <summary>
        /// Same setup as the texture variant, but stores bytes that the AudioClip getter can decode
        /// later.
        /// </summary>
        public override void Awake(WWWInfo self, string url, byte[] bytes)
        {
            self.State = WWWInfo.StateType.Begin;
            self.Bytes = bytes;
            self.Url = url;
            self.RefCount = 1;
        }
    }
}
