/*
 * Holds one URL's load state and results, shared by every load of that URL in WWWComponent. It
 * keeps the raw bytes or texture, the error text, a reference count and the pending callbacks, and
 * builds the sprite and audio clip lazily from them.
 */
using System;
using UnityEngine;

namespace ETModel
{
    public class WWWInfo : Entity
    {
        public string Url;
        public int RefCount = 0;
        /// <summary>
        /// Takes a StateType value. New entries start in Begin, which makes other loaders of the
        /// URL wait.
        /// </summary>
        public int State = StateType.Begin;

        public string Error;     //存储错误信息
        public byte[] Bytes;     //存储二进制
        public Action<WWWInfo> CallBack;  //加载完成的回调
        public Texture2D Texture;    //贴图
        private Sprite sprite;   //精灵
        public AudioClip audioClip;  //音频

        /// <summary>
        /// The .png, .bytes and .audioclip values match the suffixes LoadFromWeb switches on; .mp4
        /// has no case there.
        /// </summary>
        public static class AssetType
        {
            public const string Texture = ".png";
            public const string Bytes = ".bytes";
            public const string AudioClip = ".audioclip";  //只提供回调，不可复用
            public const string Video = ".mp4";  //不可复用
        }

        public static class StateType
        {
            public const int Begin = 1;    //开始下载
            public const int Finish = 2;   //下载结束
            public const int Error = 3;    //下载错误
        }

        public AudioClip AudioClip
        {
            get
            {
                // On first read the clip is decoded from Bytes as mono 12000 Hz samples and
                // cached, so later reads skip decoding.
                if (audioClip == null)
                {
                    if (Bytes == null)
                        return null;
                    Log.Debug($"Read Bytes Length:{Bytes.Length}");
                    float[] samples = Bytes.ToFloats();
                    Log.Debug($"Read Floats Length:{samples.Length}");
                    audioClip = AudioClip.Create("AudioClip", samples.Length, 1, 12000, false);
                    audioClip.SetData(samples, 0);
                }
                return audioClip;
            }
        }
        

        public Sprite Sprite
        {
            get
            {
                if (sprite == null)
                {
                    if (Texture == null)
                        return null;
                    // The sprite covers the whole texture. Pivot Vector2.one is the top-right
                    // corner in Unity's normalized pivot space.
                    sprite = Sprite.Create(Texture, new Rect(0, 0, Texture.width, Texture.height), Vector2.one);
                }
                return sprite;
            }
        }

        public override void Dispose()
        {
            if (IsDisposed)
                return;
            base.Dispose();

            State = StateType.Begin;
            this.Texture = null;
            this.sprite = null;
            this.Bytes = null;
            this.Error = null;
            this.audioClip = null;
            this.RefCount = 0;
            this.CallBack = null;
            this.Url = "";
        }
    }
}
