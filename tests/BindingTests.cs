/*
 * Drives game types through the hotfix AppDomain's Invoke and static-field accessors instead of
 * calling them directly, then checks the effects with ordinary C# reads. The constructor starts
 * the game first, so the domain exists before any call. Call then resolves a method by declaring
 * type, name and argument count and hands it to that domain. The tests cover the static helpers,
 * the resources component, audio, camera, canvas group and 2D colliders. The Unity objects a test
 * creates are destroyed at its end.
 */
using System;
using System.Linq;
using System.Reflection;
using ETModel;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Calls through the bindings the way the script layer does, on Game.Hotfix's AppDomain.
    /// </summary>
    public class BindingTests : GameTest
    {
        /// <summary>
        /// Read from Game.Hotfix right after StartGame. xUnit builds a new instance for each test,
        /// so every test reads the domain of the game it has just started.
        /// </summary>
        private ILRuntime.Runtime.Enviorment.AppDomain domain;

        /// <summary>
        /// StartGame must run before the domain is read. The base Dispose closes the game again
        /// when the test ends.
        /// </summary>
        public BindingTests()
        {
            this.StartGame();
            this.domain = Game.Hotfix.AppDomain;
        }

        /// <summary>
        /// Picks the single public method declared on the type itself, with the given name and
        /// argument count. The DeclaringType check skips inherited members, and properties are
        /// reached through accessor names such as get_CanStartGame. Single throws when no method or
        /// more than one overload matches. That is why the two Play overloads below are looked up
        /// with explicit parameter types.
        /// </summary>
        private object Call(Type type, string name, object instance, params object[] args)
        {
            MethodBase method = type.GetMethods().Single(m => m.DeclaringType == type && m.Name == name && m.GetParameters().Length == args.Length);
            // instance is null for static methods. The result comes back as an object, so tests
            // compare it against boxed literals with Assert.Equal.
            return this.domain.Invoke(method, instance, args);
        }

        [Fact]
        public void AppHelperThroughItsBinding()
        {
            // A progress of 1 is expected to set DownLoadEnd. LanchLogoEnd is still false, so
            // CanStartGame reads false until that field is assigned below.
            this.Call(typeof(AppHelper), "UpdateLoadingPregress", null, 1f);
            Assert.True(AppHelper.DownLoadEnd);
            // Lets the closed panel's delayed unload happen inside this test before the next
            // calls.
            this.WaitForUnload();
            Assert.Equal(false, this.Call(typeof(AppHelper), "get_CanStartGame", null));

            // The public static field is written and read through the four domain accessors in
            // pairs. Each write is checked by the other kind of read, so both write paths and both
            // read paths are used.
            FieldInfo lanchLogoEnd = typeof(AppHelper).GetField("LanchLogoEnd");
            this.domain.AssignStaticFieldFromStack(lanchLogoEnd, true);
            Assert.Equal(true, this.Call(typeof(AppHelper), "get_CanStartGame", null));
            Assert.Equal(true, this.domain.CopyStaticFieldToStack(lanchLogoEnd));
            this.domain.SetStaticFieldValue(lanchLogoEnd, false);
            Assert.Equal(false, this.domain.GetStaticFieldValue(lanchLogoEnd));

            // The same round trip for a string field, with the pairing of write and read swapped.
            FieldInfo json = typeof(AppHelper).GetField("InitGameJson");
            this.domain.AssignStaticFieldFromStack(json, "{}");
            Assert.Equal("{}", this.domain.GetStaticFieldValue(json));
            this.domain.SetStaticFieldValue(json, "[]");
            Assert.Equal("[]", this.domain.CopyStaticFieldToStack(json));
        }

        [Fact]
        public void HelpersThroughTheirBindings()
        {
            // Is is checked in both argument orders, because the expected result differs between
            // them.
            Assert.Equal(true, this.Call(typeof(AppTypeHelper), "Is", null, AppType.Client, AppType.None));
            Assert.Equal(false, this.Call(typeof(AppTypeHelper), "Is", null, AppType.None, AppType.Client));
            // Random(7, 8) has only one possible result, since the upper bound is excluded (see
            // RandomStaysInItsRange). That lets a random call be asserted exactly.
            Assert.Equal(7, this.Call(typeof(RandomHelper), "Random", null, 7, 8));
            // Constructors go through Invoke too, with a null instance, and the result is the
            // newly built exception. Its message is expected to combine the code and the text as
            // shown.
            RpcException e = (RpcException)this.domain.Invoke(typeof(RpcException).GetConstructors()[0], null, 3, "lost");
            Assert.Equal("Error: 3 Message: lost", e.Message);
            // A generic method must be closed with MakeGenericMethod before it can be invoked.
            // Here Load<GameObject> reads the prefab by its Resources path.
            MethodInfo load = typeof(ResourcesHelper).GetMethod("Load").MakeGenericMethod(typeof(GameObject));
            Assert.Equal("TipsPanel_NS", ((GameObject)this.domain.Invoke(load, null, "UI/TipsPanel_NS")).name);
            Assert.IsType<RenderTexture>(this.Call(typeof(ResourcesHelper), "LoadVideoTexture", null));

            // With the Android platform set in GameTest, each SDKManager call is expected to log
            // the currentActivity method it reaches. The asserts below look for those lines in the
            // captured console.
            this.Call(typeof(SDKManager), "SendGameRecord", null, "score");
            this.Call(typeof(SDKManager), "GoReport", null);
            this.Call(typeof(SDKManager), "QuitUnity", null);
            Assert.Contains("currentActivity.sendData(score)", this.Logged);
            Assert.Contains("currentActivity.goReport", this.Logged);
            Assert.Contains("currentActivity.finishActivity", this.Logged);
        }

        [Fact]
        public void ResourcesComponentThroughItsBinding()
        {
            // A one-entry bundle holding a two-sample wave, so clip.samples identifies the asset.
            MakeBundle("sound.unity3d", "poping.wav", Wav(1, 2));
            // The singleton is fetched through its property getter and then used as the instance
            // for the calls below.
            object resources = this.Call(typeof(ResourcesComponent), "get_Instance", null);
            Assert.Same(ResourcesComponent.Instance, resources);
            this.Call(typeof(ResourcesComponent), "LoadBundle", resources, "sound.unity3d");
            AudioClip clip = (AudioClip)this.Call(typeof(ResourcesComponent), "GetAsset", resources, "sound.unity3d", "poping");
            Assert.Equal(2, clip.samples);
            // GetGlobalAssets looks the asset up by name alone, without the bundle, and must
            // return the very same clip object.
            MethodInfo getGlobalAssets = typeof(ResourcesComponent).GetMethod("GetGlobalAssets").MakeGenericMethod(typeof(AudioClip));
            Assert.Same(clip, this.domain.Invoke(getGlobalAssets, resources, "poping"));
            // After unloading, a direct GetAsset on the same bundle returns null.
            this.Call(typeof(ResourcesComponent), "UnloadBundle", resources, "sound.unity3d");
            Assert.Null(ResourcesComponent.Instance.GetAsset("sound.unity3d", "poping"));
        }

        [Fact]
        public void AudioSourceThroughItsBinding()
        {
            // A mono clip of ten samples at 8000 Hz, not streamed.
            AudioClip clip = AudioClip.Create("clip", 10, 1, 8000, false);
            AudioSource source = new GameObject("Audio").AddComponent<AudioSource>();
            Type type = typeof(AudioSource);
            // The setters are called through their set_ accessors and then read back directly from
            // the component.
            this.Call(type, "set_clip", source, clip);
            this.Call(type, "set_volume", source, 0.25f);
            this.Call(type, "set_spatialBlend", source, 0.5f);
            this.Call(type, "set_mute", source, true);
            this.Call(type, "set_loop", source, true);
            this.Call(type, "set_playOnAwake", source, true);
            Assert.Same(clip, source.clip);
            // The five settings are compared as one array, so a single failure shows every
            // mismatch at once.
            Assert.Equal(new object[] { 0.25f, 0.5f, true, true, true }, new object[] { source.volume, source.spatialBlend, source.mute, source.loop, source.playOnAwake });

            // Play has more than one overload, so Call's Single lookup would throw. GetMethod with
            // explicit parameter types selects the overload that takes a ulong.
            this.domain.Invoke(type.GetMethod("Play", new[] { typeof(ulong) }), source, 10UL);
            Assert.Equal(true, this.Call(type, "get_isPlaying", source));
            // Pause, UnPause, Stop, the plain Play and PlayOneShot are only checked not to throw.
            this.Call(type, "Pause", source);
            this.Call(type, "UnPause", source);
            this.Call(type, "Stop", source);
            this.domain.Invoke(type.GetMethod("Play", Type.EmptyTypes), source);
            this.Call(type, "PlayOneShot", source, clip);

            // PlayClipAtPoint is static and leaves an object named "One shot audio" at the given
            // point with the given volume. The test finds it by name, checks it, then destroys it.
            this.Call(type, "PlayClipAtPoint", null, clip, new Vector3(1, 2, 3), 0.5f);
            GameObject shot = GameObject.Find("One shot audio");
            Assert.Equal(new Vector3(1, 2, 3), shot.transform.position);
            Assert.Equal(0.5f, shot.GetComponent<AudioSource>().volume);
            UnityEngine.Object.Destroy(shot);
            UnityEngine.Object.Destroy(source.gameObject);
        }

        [Fact]
        public void ComponentsThroughTheirBindings()
        {
            // All components go on one object, which is destroyed at the end.
            GameObject go = new GameObject("Bound");
            Camera camera = go.AddComponent<Camera>();
            // A newly added camera is expected to be the one returned as the main camera.
            Assert.Same(camera, this.Call(typeof(Camera), "get_main", null));
            // The direct call supplies the expected point, so this checks only that the binding
            // returns the same value.
            Assert.Equal(camera.ScreenToWorldPoint(new Vector3(640, 720, 1)), this.Call(typeof(Camera), "ScreenToWorldPoint", camera, new Vector3(640, 720, 1)));
            // set_enabled is declared on Behaviour, not Camera, and Call only matches methods
            // declared on the type it is given. The same applies to Collider2D below.
            this.Call(typeof(Behaviour), "set_enabled", camera, false);
            Assert.False(camera.enabled);

            CanvasGroup group = go.AddComponent<CanvasGroup>();
            this.Call(typeof(CanvasGroup), "set_alpha", group, 0.5f);
            Assert.Equal(0.5f, group.alpha);
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            this.Call(typeof(BoxCollider2D), "set_size", box, new Vector2(2, 3));
            this.Call(typeof(Collider2D), "set_isTrigger", box, true);
            this.Call(typeof(Collider2D), "set_offset", box, new Vector2(1, 1));
            Assert.Equal(new object[] { new Vector2(2, 3), true, new Vector2(1, 1) }, new object[] { box.size, box.isTrigger, box.offset });
            CircleCollider2D circle = go.AddComponent<CircleCollider2D>();
            this.Call(typeof(CircleCollider2D), "set_radius", circle, 1.5f);
            Assert.Equal(1.5f, circle.radius);
            UnityEngine.Object.Destroy(go);
        }
    }
}
